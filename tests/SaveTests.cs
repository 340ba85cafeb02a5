/*
 * Checks that SaveManager writes the board to a "game-field" file in the data folder. After the
 * map is reloaded, owners, troop counts, barriers and the stack view must come back. Loading with
 * no file present must leave the field as it is.
 */
using System.IO;
using Map.Locations.Data;
using Map.Locations.Grid;
using Map.Locations.Grid.Locations.Grid;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class SaveTests : GameTest
    {
        [Fact]
        public void SavedFieldComesBackOnTheMapAfterARestart()
        {
            Place(3, 1, 0, 4);
            Place(4, 5, 1, 2);
            Cell(1, 3).Barrier = BarrierType.Wood;
            // Saves, then reloads the map with the r key, so the field is empty again before
            // LoadAll runs.
            Run("call SaveManager SaveAll", "key r", "wait 0.1");
            Assert.True(File.Exists(Path.Combine(DataPath, "game-field")));
            Assert.Equal(-1, Cell(3, 1).PlayerId);
            Run("call SaveManager LoadAll");
            var cell = Get<GridManager>().GetCell(new Vector2Int(3, 1));
            Assert.Equal(4, cell.Data.TroopsCount);
            // The restored stack must also show its view, not only hold data.
            Assert.True(cell.View.CurrentView.gameObject.activeSelf);
            Assert.Equal(1, Cell(4, 5).PlayerId);
            Assert.Equal(2, Cell(4, 5).TroopsCount);
            Assert.Equal(BarrierType.Wood, Cell(1, 3).Barrier);
            // Loading must not add a second GridCell at (3, 1).
            Assert.Single(Object.FindObjectsByType<GridCell>(FindObjectsSortMode.None), c => c.gridPos == new Vector2Int(3, 1));
        }

        [Fact]
        public void LoadWithNoSaveLeavesTheField()
        {
            Place(3, 1, 0, 4);
            // With no save file, the load must print no exception and keep the placed stack.
            Assert.DoesNotContain("Exception", Run("call SaveManager LoadAll"));
            Assert.Equal(4, Cell(3, 1).TroopsCount);
        }
    }
}
