/*
 * Checks the action turn by scripted input. Each test plays the two turns that have no actions,
 * then takes an action card and drives its step with click, wait, call and show commands.
 * Assertions read a cell's owner and troop count as a pair, where an owner of -1 marks a cell
 * nobody holds. They also check that the stage stays Action while a click is refused and moves to
 * Spawn once the step is done.
 */
using System.Linq;
using Actions.Cards;
using GameLoop;
using Map.Locations.Data;
using Map.Locations.Grid.Locations.Grid;
using UnityEngine;
using View;
using Xunit;
using Object = UnityEngine.Object;

namespace Tests
{
    public class ActionTests : PlayTest
    {
        // Rounds 1 and 2 have no actions: round 3 is player 0's action turn.
        private void ToActionTurn()
        {
            PlayTurn();
            PlayTurn();
        }

        [Fact]
        public void ActionTurnShowsEventCountCardsAndAppliesTheChosenVariant()
        {
            Player(0).EventCount = 3;
            ToActionTurn();
            var cards = Object.FindObjectsByType<ActionCardView>(FindObjectsSortMode.None);
            // Field reads each view's private card. Distinct checks that the three views show
            // three different cards, not one card three times.
            Assert.Equal(3, cards.Select(c => Field(c, "card")).Distinct().Count());
            Deal(ActionCardType.LoseMoney);
            Run("call ActionCardView#0 OnClicked");
            Assert.True(Logged("ActionPanel: trigger OpenScroll"));
            // The scroll is animated: right after the click the title is not in the output yet,
            // and half a second later it is.
            Assert.DoesNotContain("Tax collector", Run("show"));
            var shown = Run("wait 0.5", "show");
            Assert.Contains("ActionPanel/Title: Tax collector", shown);
            Assert.Contains("ActionPanel/Description: The king's man knocks at the gate.", shown);
            Assert.Contains("Pay in full <color=#CC3333>-6</color>\\u00A0<sprite name=gold>\n", shown);
            Assert.Contains("Bribe him <color=#CC3333>-3</color>\\u00A0<sprite name=gold> <color=#33B233>+5</color>\\u00A0<sprite name=suspicion>", shown);
            Run("call ActionVariantView#0 OnClicked");
            // The first variant costs 6 gold, so 4 left means player 0 started with 10, which
            // matches the battle tests.
            Assert.Equal(4, Player(0).Gold);
            Assert.False(Get<ActionView>().gameObject.activeSelf);
            Assert.Equal(GameStage.Spawn, Stage);
        }

        [Fact]
        public void KillStepTakesTroopsFromAClickedOwnCellThenGoesOn()
        {
            ToActionTurn();
            Choose(ActionCardType.Troops, 1); // Send the weak home: kill 1
            Assert.Contains("cells: -1 troops", Run("show"));
            // (4, 4) holds player 1's single troop and (2, 2) is empty at this point, so neither
            // click is taken: the enemy stack stays and the stage is still Action.
            Run("click 4 4", "click 2 2");
            Assert.Equal((1, 1), (Cell(4, 4).PlayerId, Cell(4, 4).TroopsCount));
            Assert.Equal(GameStage.Action, Stage);
            // Removing the only troop at player 0's (0, 1) leaves the cell with no owner and no
            // troops, and after the wait the game has gone on to Spawn.
            Run("click 0 1", "wait 0.5");
            Assert.Equal((-1, 0), (Cell(0, 1).PlayerId, Cell(0, 1).TroopsCount));
            Assert.Equal(GameStage.Spawn, Stage);
        }

        [Fact]
        public void BarrierStepPlacesItOnAClickedEmptyCellThenGoesOn()
        {
            ToActionTurn();
            Choose(ActionCardType.Barrier, 1); // Mushroom ring
            // (0, 1) is occupied by player 0's troops, so the barrier is refused there and the
            // step keeps waiting.
            Run("click 0 1");
            Assert.Equal(BarrierType.None, Cell(0, 1).Barrier);
            Assert.Equal(GameStage.Action, Stage);
            Run("click 2 2");
            Assert.Equal(BarrierType.Mushroom, Cell(2, 2).Barrier);
            // Field reads the private MushroomObject of the cell's view, so this checks that the
            // placement also shows the mushrooms.
            Assert.True(((GameObject)Field(Get<GridManager>().GetCell(new Vector2Int(2, 2)).View, "MushroomObject")).activeSelf);
            Assert.Equal(GameStage.Spawn, Stage);
            // Once the step has ended, a further click places nothing.
            Run("click 3 3");
            Assert.Equal(BarrierType.None, Cell(3, 3).Barrier);
        }

        [Fact]
        public void MoveStepMovesAnyStackOneStepThenGoesOn()
        {
            ToActionTurn();
            Choose(ActionCardType.Troops, 0); // March: move any stack
            // The stack at (4, 4) is player 1's, so the step moves any player's stack. Its single
            // troop ends on the diagonal neighbour (3, 3), still owned by player 1.
            Run("click 4 4", "click 3 3", "wait 0.5");
            Assert.Equal(-1, Cell(4, 4).PlayerId);
            Assert.Equal((1, 1), (Cell(3, 3).PlayerId, Cell(3, 3).TroopsCount));
            Assert.Equal(GameStage.Spawn, Stage);
        }
    }
}
