/*
 * Switches grid-cell highlights on and off for selection steps: a player's troops, empty cells,
 * any occupied cell, or the cells a troop may move to. A cell with PlayerId -1 counts as
 * unoccupied. Every method except HighlightTroops first clears all highlights, so only the latest
 * selection stays lit.
 */
using Character;
using Map.Locations.Data;
using Map.Locations.Grid.Locations.Grid;
using UnityEngine;
using Utils;

namespace GameLoop
{
    public class HighlightManager : Singleton<HighlightManager>
    {
        private GridManager gridManager;

        private void Start()
        {
            gridManager = Singleton<GridManager>.Instance;
        }

        /// <summary>
        /// Adds highlights on top of any already on. With forKill, the battle highlight is used
        /// instead of the normal one.
        /// </summary>
        public void HighlightTroops(CharacterStats stats, bool forKill = false)
        {
            var list = gridManager.GetGridCells();
            foreach (var cell in list)
            {
                var data = cell.Data;
                if (data.PlayerId != stats.PlayerId) continue;
                if (forKill)
                {
                    cell.Highlight.EnableBattleHighlight();
                }
                else
                {
                    cell.Highlight.EnableHighlight();
                }
            }
        }

        public void ClearHighlight()
        {
            var list = gridManager.GetGridCells();
            foreach (var cell in list)
            {
                cell.Highlight.DisableHighlight();
            }
        }

        public void HighlightEmpty()
        {
            ClearHighlight();

            var list = gridManager.GetGridCells();
            foreach (var cell in list)
            {
                var data = cell.Data;
                // A cell counts as empty only when no player holds it and it has no barrier.
                if (data.PlayerId != -1 || data.Barrier != BarrierType.None) continue;
                cell.Highlight.EnableHighlight();
            }
        }

        public void HighlightAnyTroops()
        {
            ClearHighlight();

            var list = gridManager.GetGridCells();
            foreach (var cell in list)
            {
                var data = cell.Data;
                if (data.PlayerId == -1) continue;
                cell.Highlight.EnableHighlight();
            }
        }

        public void HighlightAnyMovePosition(Vector2Int startPosition)
        {
            ClearHighlight();

            var list = gridManager.GetGridCells();
            // The start cell's owner decides which occupied cells are allowed, so the start cell
            // itself passes and is lit.
            var startPlayerId = gridManager.GetLocation(startPosition).PlayerId;
            foreach (var cell in list)
            {
                var data = cell.Data;
                // Any cell without a barrier that is empty or held by the same owner is lit, with
                // no limit on distance.
                if (data.Barrier != BarrierType.None) continue;
                if (data.PlayerId != -1 && data.PlayerId != startPlayerId)
                    continue;
                cell.Highlight.EnableHighlight();
            }
        }
    }
}
