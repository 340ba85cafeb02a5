/*
 * Drives the board through typed commands to check the spawn and move stages. It covers which row
 * cells light up, where a click may spawn troops and what that costs in food, and which moves are
 * refused. Each test starts a fresh game through the PlayTest base. It reads the results back
 * through Cell, Player and private fields found by reflection.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using GameLoop;
using Map.Locations.Data;
using UnityEngine;
using View.Arrow;
using Xunit;

namespace Tests
{
    public class BoardTests : PlayTest
    {
        /// <summary>
        /// Counts how often the "[lit]" marker appears in the text printed by "show".
        /// </summary>
        private static int LitCells(string shown) => Regex.Matches(shown, @"\[lit\]").Count;

        [Fact]
        public void SpawnLightsTheRowAndBringsSpawnRateTroopsFromTheGate()
        {
            var shown = Run("show");
            Assert.Equal(5, LitCells(shown));
            // Row y0 must print five cells, each empty (".") and lit, between "|" separators.
            Assert.Matches(@"y0 (\| \. \[lit\] +){5}\|", shown);
            Run("mouse 1200 300", "wait 0.1");
            var arrow = Get<ArrowRenderer>();
            var to = Camera.main.ScreenToWorldPoint(new Vector3(1200, 300, 0));
            // The arrow curve starts at the gate point (0, -3.5). Its head sits at the mouse
            // position converted to world space, with z forced to 0.
            Assert.Equal(new Vector2(0, -3.5f), ((List<Vector2>)Field(arrow, "curvePoints"))[0]);
            Assert.Equal(new Vector3(to.x, to.y, 0), ((Transform)Field(arrow, "head")).position);
            Player(0).SpawnRate = 2;
            shown = Run("click 2 0", "wait 0.1", "show");
            // With spawn rate 2, the click puts 2 troops of player 0 on (2, 0), and food drops
            // from 10 to 6. The cell shows that as -4.
            Assert.Equal((0, 2, 6), (Cell(2, 0).PlayerId, Cell(2, 0).TroopsCount, Player(0).Food));
            Assert.Contains("Cell (2, 0)/Text:  <color=#CC3333>-4</color>", shown);
            Assert.True(Logged("Gate P0: trigger OpenGates") && Logged("MoveSound: one shot steps"));
            // Once the spawn is done, no cell stays lit.
            Assert.Equal(0, LitCells(shown));
        }

        [Fact]
        public void SpawnOffTheRowOntoAnEnemyOrABarrierDoesNothing()
        {
            Place(1, 0, 1, 1);
            Cell(3, 0).Barrier = BarrierType.Wood;
            // Clicks off row y0 at (2, 1) and (2, 5), onto the enemy at (1, 0) and onto the
            // barrier at (3, 0). None of them may change an owner or the food.
            Run("click 2 1", "click 2 5", "click 1 0", "click 3 0");
            Assert.Equal((-1, -1, 1, -1), (Cell(2, 1).PlayerId, Cell(2, 5).PlayerId, Cell(1, 0).PlayerId, Cell(3, 0).PlayerId));
            Assert.Equal(10, Player(0).Food);
            // Of two clicks on the row, only the first spawns: (4, 0) stays empty once (0, 0) has
            // been taken.
            Run("click 0 0", "click 4 0");
            Assert.Equal((0, -1), (Cell(0, 0).PlayerId, Cell(4, 0).PlayerId));
        }

        [Fact]
        public void MoveStepsTheWholePickedStackToANeighbourThenGoesOn()
        {
            // Spawning at (2, 0) and then waiting half a second brings the game into the move
            // stage.
            Run("click 2 0", "wait 0.5");
            Place(3, 1, 0, 2);
            Assert.Contains("P0x1 [lit]", Run("show"));
            // Picks the single troop at (2, 0) and moves it onto the friendly stack of 2 at (3,
            // 1), which gives 3 and empties the source.
            Run("click 2 0", "click 3 1");
            Assert.Equal((-1, 0, 3), (Cell(2, 0).PlayerId, Cell(3, 1).PlayerId, Cell(3, 1).TroopsCount));
            // Two step sounds are expected: one from the spawn and one from the move.
            Assert.Equal(2, Log.Count(l => l.Contains("MoveSound: one shot steps")));
            Assert.Equal(GameStage.Move, Stage);
            // The stage stays Move right after the step. It only passes to player 1's Spawn stage
            // after a further wait.
            Run("wait 0.5");
            Assert.Equal((1, GameStage.Spawn), (Current, Stage));
        }

        [Fact]
        public void MoveTwoAwayIntoAnEnemyOrABarrierIsRefused()
        {
            Run("click 2 0", "wait 0.5");
            Place(1, 1, 1, 1);
            Cell(3, 1).Barrier = BarrierType.Wood;
            // Tries to pick the enemy stack at (1, 1) and move it. Then, from (2, 0), it tries (2,
            // 2) two rows up, the enemy at (1, 1) and the barrier at (3, 1).
            Run("click 1 1", "click 1 2", "click 2 0", "click 2 2", "click 1 1", "click 3 1");
            Assert.Equal((0, 1, -1), (Cell(2, 0).PlayerId, Cell(1, 1).PlayerId, Cell(1, 2).PlayerId));
            Assert.Equal((-1, -1), (Cell(2, 2).PlayerId, Cell(3, 1).PlayerId));
            // The pick on (2, 0) is still held after the refused clicks, so a plain neighbour
            // click moves the stack.
            Run("click 2 1");
            Assert.Equal((-1, 0), (Cell(2, 0).PlayerId, Cell(2, 1).PlayerId));
        }
    }
}
