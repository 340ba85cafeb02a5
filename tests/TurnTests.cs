/*
 * Checks turn flow: the match type set by the main menu, the start click, the order of stages in a
 * turn and which turns bring the action stage. PlayTest is the base for the board tests. It reads
 * the stage and current player, plays a turn with no action, and deals or picks action cards.
 */
using System.Collections.Generic;
using System.Linq;
using Actions.Cards;
using GameLoop;
using UnityEngine;
using View;
using Xunit;

namespace Tests
{
    public abstract class PlayTest : GameTest
    {
        /// <summary>
        /// Reads GameManager's private stage field.
        /// </summary>
        protected static GameStage Stage => (GameStage)Field(Get<GameManager>(), "stage");

        protected static int Current => Get<CharacterManager>().GetCurrentStats().PlayerId;

        // A turn with no action: spawn in the player's corner and step that stack forward.
        protected void PlayTurn()
        {
            // Player 0 plays from (0, 0) stepping up; player 1 plays from (4, 5) stepping down.
            var (x, y, dy) = Current == 0 ? (0, 0, 1) : (4, 5, -1);
            // Spawn, wait into the move stage, pick the spawned stack and step it one row, then
            // wait for the turn to pass.
            Run($"click {x} {y}", "wait 0.5", $"click {x} {y}", $"click {x} {y + dy}", "wait 0.5");
        }

        // Deals a card of that type as the first card of the action turn.
        protected static void Deal(ActionCardType type)
        {
            // Two private hops, first to ActionManager's card database and then to its card list.
            // The first card of the wanted type is dealt to the current player.
            var cards = (List<ActionCard>)Field(Field(Get<ActionManager>(), "actionCardDatabase"), "cards");
            Get<ActionCardView>().Init(cards.First(c => c.ActionCardType == type), Get<CharacterManager>().GetCurrentStats());
        }

        protected void Choose(ActionCardType type, int variant)
        {
            Deal(type);
            // Clicks card view 0, waits for its variants to show, then clicks the given variant.
            Run("call ActionCardView#0 OnClicked", "wait 0.5", $"call ActionVariantView#{variant} OnClicked");
        }
    }

    public class TurnTests : PlayTest
    {
        [Fact]
        public void MainMenuSetsTheMatchTypeAndShowsTheTutorial()
        {
            var menu = Get<MainMenu>();
            // VersusBots sets a bot match, hides the menu and shows the tutorial. HotSpot clears
            // the bot flag again.
            Run("call MainMenu VersusBots");
            Assert.True(Get<GameManager>().isBotMatch);
            Assert.False(menu.menu.activeSelf);
            Assert.True(((GameObject)Field(menu, "Tutorial")).activeSelf);
            Run("call MainMenu HotSpot");
            Assert.False(Get<GameManager>().isBotMatch);
        }

        [Fact]
        public void StartClickSwapsTheSoundThenShowsTheStartTooltips()
        {
            Run("call MainMenu HotSpot", "click StartGameOnClick");
            Assert.False(Get<StartGameOnClick>().gameObject.activeSelf);
            // The start click hides its button, stops the firecracker sound and starts the theme
            // music.
            Assert.True(Logged("Firecracker: stop") && Logged("Music: play theme"));
            // 1.5 s later the start tooltip lists food, gold and tree at 0 and triggers Mark.
            var shown = Run("wait 1.5", "show");
            foreach (var stat in new[] { "Food", "Gold", "Tree" })
                Assert.Contains($"StartTooltip/Root/{stat}: 0", shown);
            Assert.True(Logged("StartTooltip: trigger Mark"));
            // A hover while the start text shows leaves it.
            shown = Run("wait 1.2", "enter SusElem#3", "show");
            // The hover replaces the start tooltip with slot 3's own tooltip.
            Assert.DoesNotContain("StartTooltip/Root", shown);
            Assert.Contains("Tooltip P0/Root/Text: Shady deals", shown);
            // That tooltip closes by itself within 2 s.
            Assert.DoesNotContain("Tooltip P0/Root", Run("wait 2", "show"));
        }

        [Fact]
        public void TurnRunsEveryStageThenPassesToTheOtherPlayer()
        {
            // A stack for the moved one to fight, and three to merge.
            Place(1, 2, 1, 1);
            Place(3, 3, 0, 1);
            Place(4, 3, 0, 1);
            Place(4, 4, 0, 1);
            var stages = new List<GameStage> { Stage };
            // Spawn at (1, 0), step to (1, 1) next to the enemy at (1, 2), then 80 waits of 0.02 s
            // (1.6 s) for the battle and the merge to finish.
            foreach (var line in new[] { "click 1 0", "wait 0.5", "click 1 0", "click 1 1" }.Concat(Enumerable.Repeat("wait 0.02", 80)))
            {
                Run(line);
                // A stage is added only when it differs from the last one, so the list holds the
                // sequence of distinct stages.
                if (Stage != stages[^1])
                    stages.Add(Stage);
            }
            Assert.Equal(new[] { GameStage.Spawn, GameStage.Move, GameStage.Battle, GameStage.Merge, GameStage.Spawn }, stages);
            // The final Spawn stage is player 1's.
            Assert.Equal(1, Current);
            var shown = Run("show");
            Assert.Contains("Turn P1:", shown);
            Assert.DoesNotContain("Turn P0:", shown);
        }

        [Fact]
        public void ActionsComeEveryActionOnRoundTurnsOfAPlayer()
        {
            var actionTurns = new List<bool>();
            // Each pass plays one player's turn, so passes 3 and 4 are player 0's and player 1's
            // action turns.
            for (var round = 1; round <= 6; round++)
            {
                actionTurns.Add(Stage == GameStage.Action);
                if (Stage == GameStage.Action)
                    Choose(ActionCardType.LoseMoney, 0); // Pay in full: no board step
                PlayTurn();
            }
            Assert.Equal(new[] { false, false, true, true, false, false }, actionTurns);
        }
    }
}
