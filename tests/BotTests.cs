/*
 * Plays rounds against the bot, which is started from the main menu's versus-bots option. It
 * checks where player 1's stacks end up and what its resources become. Round plays one fixed turn
 * for player 0 and then waits long enough for the bot's turn to finish.
 */
using System.Linq;
using Map.Locations.Data;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class BotTests : GameTest
    {
        public BotTests() => Run("call MainMenu VersusBots");

        // Player 0 spawns at (0, 0) and moves up, then the bot plays its turn.
        private void Round(params string[] before)
        {
            Run(before);
            Run("click 0 0", "wait 0.5", "click 0 0", "click 0 1", "wait 3");
        }

        /// <summary>
        /// Grid positions of every cell owned by player 1, in GetGridCells order.
        /// </summary>
        private static Vector2Int[] BotStacks() =>
            Get<Map.Locations.Grid.Locations.Grid.GridManager>().GetGridCells()
                .Where(c => c.Data.PlayerId == 1).Select(c => c.gridPos).ToArray();

        [Fact]
        public void BotTakesAnActionSpawnsAndMovesTowardPlayerZero()
        {
            Round();
            // After one round the bot holds a single stack at (1, 4) and has 8 food.
            Assert.Equal(new[] { new Vector2Int(1, 4) }, BotStacks());
            Assert.Equal(8, Player(1).Food);
            // This round first plays variant 0 of player 0's action card, then the usual spawn and
            // move.
            Round("call ActionCardView#0 OnClicked", "wait 0.5", "call ActionVariantView#0 OnClicked");
            Assert.Equal(new[] { new Vector2Int(0, 3), new Vector2Int(3, 5) }, BotStacks());
            Assert.Equal(6, Player(1).Food);
            Assert.Equal(4, Player(1).Gold);
        }

        [Fact]
        public void BotStepsAroundABarrierTowardTheNearestEnemyStack()
        {
            // A bot stack of 1 at (2, 3), with barriers at (1, 2) and (1, 3) beside it. After the
            // round it must stand at (2, 2).
            Place(2, 3, 1, 1);
            Cell(1, 2).Barrier = Cell(1, 3).Barrier = BarrierType.Wood;
            Round();
            Assert.Equal(1, Cell(2, 2).PlayerId);
            Assert.Equal(-1, Cell(2, 3).PlayerId);
        }

        [Fact]
        public void BotWithNoPathStaysAndTheTurnGoesOn()
        {
            // A full row of barriers at y = 4 cuts row 5, the bot's corner row, off from the rest
            // of the board.
            for (var x = 0; x < 5; x++)
                Cell(x, 4).Barrier = BarrierType.Wood;
            Round();
            // The bot's stack stays on row 5, and the private round counter still reaches 3.
            Assert.Single(BotStacks(), p => p.y == 5);
            Assert.Equal(3, Field(Get<GameLoop.GameManager>(), "round"));
        }
    }
}
