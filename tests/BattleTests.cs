/*
 * Plays hot-seat games from the main menu with scripted turns, to check battles, merging of own
 * stacks, the win check and winter. Place puts stacks on the map before the game starts. The turn
 * scripts spawn, select and move one stack per player. Assertions read cells, player resources,
 * the text from show and logged lines. In the rows where a player loses nothing, that player ends
 * with 10 gold.
 */
using System.Linq;
using Backgrounds;
using GameLoop;
using Map.Locations.Data;
using Xunit;

namespace Tests
{
    public class BattleTests : GameTest
    {
        // Hot seat: each player spawns at (2, home row) and moves the stack one row in.
        internal static readonly string[] P0Turn = { "click 2 0", "wait 0.5", "click 2 0", "click 2 1", "wait 1" };
        internal static readonly string[] P1Turn = { "click 2 5", "wait 0.5", "click 2 5", "click 2 4", "wait 1" };
        /// <summary>
        /// Opening starts the game and plays both first turns. Take(6) keeps the menu call and
        /// player 0's turn only.
        /// </summary>
        internal static readonly string[] Opening = new[] { "call MainMenu HotSpot" }.Concat(P0Turn).Concat(P1Turn).ToArray();

        /// <summary>
        /// Player 0 holds (4, 3) and player 1 the adjacent (4, 4). Only player 0's first turn is
        /// played, and the caller supplies its last wait so a test can look at the board during the
        /// battle or after it.
        /// </summary>
        private string Fight(int p0Troops, int p1Troops, string wait)
        {
            Place(4, 3, 0, p0Troops);
            Place(4, 4, 1, p1Troops);
            Run("call MainMenu HotSpot", "click 2 0", "wait 0.5", "click 2 0", "click 2 1", wait);
            return Run("show");
        }

        /// <summary>
        /// Clicks action card number card, waits out the scroll animation and picks the first
        /// variant.
        /// </summary>
        private void Action(int card) =>
            Run($"call ActionCardView#{card} OnClicked", "wait 0.5", "call ActionVariantView#0 OnClicked");

        [Fact]
        public void BattleShowsTheEffectPlaysASoundAndFloatsTheGoldPaid()
        {
            // At 0.45 s the battle is still shown: both cells carry the !battle mark, and (4, 4),
            // whose 1 troop lost to 3, floats the 2 gold paid. Half a second later the marks are
            // gone.
            var shown = Fight(3, 1, "wait 0.45");
            Assert.Contains("P0x2 !battle", shown);
            Assert.Contains(" . !battle", shown);
            Assert.Contains("Cell (4, 4)/Text:  <color=#CC3333>-2</color>\\u00A0<sprite name=gold>", shown);
            Assert.True(Logged("AudioSource BattleSound: one shot clash"));
            Assert.DoesNotContain("!battle ", Run("wait 0.5", "show"));
        }

        [Theory]
        [InlineData(3, 1, 2, 0, 10, 8)]
        [InlineData(1, 3, 0, 2, 8, 10)]
        [InlineData(2, 2, 0, 0, 10, 10)]
        public void DefenderHoldsFallsOrTiesAndTheLoserPaysGold(int def, int att, int defLeft, int attLeft, int gold0, int gold1)
        {
            // First row: 3 troops against 1 leave 2 at (4, 3) and none at (4, 4), and player 1
            // drops from 10 to 8 gold. The second row is the mirror case. In a 2-2 tie both cells
            // are emptied and nobody pays.
            Fight(def, att, "wait 1.5");
            Assert.Equal(defLeft, Cell(4, 3).TroopsCount);
            Assert.Equal(attLeft, Cell(4, 4).TroopsCount);
            // A cell left without troops also loses its owner and reads -1.
            Assert.Equal(defLeft > 0 ? 0 : -1, Cell(4, 3).PlayerId);
            Assert.Equal(attLeft > 0 ? 1 : -1, Cell(4, 4).PlayerId);
            Assert.Equal(gold0, Player(0).Gold);
            Assert.Equal(gold1, Player(1).Gold);
        }

        [Fact]
        public void OwnNeighbourStacksMergeIntoTheLargest()
        {
            Place(1, 2, 0, 4);
            Place(3, 2, 0, 1);
            Run(Opening.Take(6).ToArray());
            // The 1 troop from (3, 2) joins the 4 at (1, 2), making 5 there and leaving (3, 2)
            // unowned. The stack that moved to (2, 1) keeps its single troop.
            Assert.Equal(5, Cell(1, 2).TroopsCount);
            Assert.Equal(-1, Cell(3, 2).PlayerId);
            Assert.Equal(1, Cell(2, 1).TroopsCount);
        }

        [Theory]
        [InlineData(0, 0, 0, true)]
        [InlineData(3, 0, 0, false)]
        [InlineData(0, 1, 0, false)]
        [InlineData(0, 0, 1, false)]
        public void PlayerWinsOnlyWhenFoodGoldAndTreeAreAllZero(int food, int gold, int tree, bool wins)
        {
            Player(0).Food = food;
            Player(0).Gold = gold;
            Player(0).Tree = tree;
            Run(Opening.Take(6).ToArray());
            var game = Get<GameManager>();
            // The end screen appears after player 0's first turn only when all three are zero, and
            // it names player 1 as the winner.
            Assert.Equal(wins, game.endScreen.activeSelf);
            Assert.Equal(wins ? "Player 1 Wins!" : "", game.winMessage.text);
        }

        [Fact]
        public void SecondActionTurnOfPlayerZeroBringsWinterAndClearsBarriers()
        {
            Cell(4, 3).Barrier = BarrierType.Wood;
            // Field reads the private winter object so that the test can watch it switch on.
            var winter = (UnityEngine.GameObject)Field(Get<FieldManager>(), "winter");
            Run(Opening);
            Action(0);
            Run(P0Turn);
            Action(1);
            Run(P1Turn);
            // After both players' first action turns, winter is still off and the wood barrier
            // still stands.
            Assert.False(winter.activeSelf);
            Assert.Equal(BarrierType.Wood, Cell(4, 3).Barrier);
            Run(P0Turn.Concat(P1Turn).ToArray());
            Assert.True(winter.activeSelf);
            // Two more turns without actions lead into player 0's second action turn. By then
            // winter is on and every barrier, this wood one included, is gone.
            Assert.Equal(BarrierType.None, Cell(4, 3).Barrier);
            Action(0);
            Assert.Contains(". [lit winter]", Run("show"));
            Run(P0Turn);
            // During winter, show marks cells with [lit winter], and player 0's move plays the
            // snow footstep sound.
            Assert.True(Logged("one shot steps in snow"));
        }
    }
}
