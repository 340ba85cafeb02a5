/*
 * Runs the spawn step. ShowSpawn highlights the player's candidate cells and enables clicking.
 * PositionClicked then spawns SpawnRate troops on a valid cell, charges food, animates a move from
 * the player's staging cell and advances the stage after Delay. The serialized lists spawnRow,
 * startPos, animationControllers, gridCells and highlights are all indexed by PlayerId, so each
 * needs an entry for every player id that reaches this code. While spawning is enabled, Update
 * draws an arrow from the player's start position to the pointer.
 */
using System.Collections;
using System.Collections.Generic;
using Actions;
using Animations;
using Character;
using Map.Locations.Data;
using Map.Locations.Grid;
using Map.Locations.Grid.Locations.Grid;
using UnityEngine;
using UnityEngine.InputSystem;
using Utils;
using View.Arrow;

namespace GameLoop
{
    public class SpawnManager : Singleton<SpawnManager>
    {
        [SerializeField] private Camera mainCamera;
        [SerializeField] private List<int> spawnRow;
        /// <summary>
        /// Food charged per spawned troop; the total cost is SpawnRate times this.
        /// </summary>
        [SerializeField] private int FoodForOneUnit;
        [SerializeField] private List<Vector2> startPos;
        [SerializeField] private List<AnimationController> animationControllers;
        [SerializeField] private List<GridCell> gridCells;
        [SerializeField] private float Delay;
        [SerializeField] private List<GridRow> highlights;

        private GridManager gridManager;
        private CharacterManager characterManager;
        private bool MoveEnabled;
        private ArrowRenderer arrowRenderer;
        private StatsManager statsManager;
        private GameManager gameManager;
        private View.MoveAnimationManager moveAnimationManager;

        private void Start()
        {
            gridManager = Singleton<GridManager>.Instance;
            characterManager = Singleton<CharacterManager>.Instance;
            arrowRenderer = Singleton<ArrowRenderer>.Instance;
            statsManager = Singleton<StatsManager>.Instance;
            gameManager = Singleton<GameManager>.Instance;
            moveAnimationManager = Singleton<View.MoveAnimationManager>.Instance;
        }

        public void ShowSpawn(CharacterStats stats)
        {
            MoveEnabled = true;
            // Highlights cells from the player's row list that have no barrier and are either
            // empty or already the player's.
            foreach (var pos in highlights[stats.PlayerId].cells)
            {
                var cell = gridManager.GetCell(pos);
                var data = cell.Data;
                if (data.Barrier == BarrierType.None)
                {
                    if (data.PlayerId == -1 || data.PlayerId == stats.PlayerId)
                    {
                        cell.Highlight.EnableHighlight();
                    }
                }
            }
        }

        public bool CanSpawn(CharacterStats stats, Vector2Int pos)
        {
            // A cell is valid only when GridManager.HasPath holds for it and the player, and it
            // lies in the player's spawn row.
            return gridManager.HasPath(pos, stats.PlayerId) && spawnRow[stats.PlayerId] == pos.y;
        }

        public void SpawnTroops(CharacterStats stats, Vector2Int to)
        {
            var toCell = gridManager.GetCell(to);

            // Adds onto troops already there, so spawning onto an own stack of 3 with SpawnRate 2
            // leaves 5.
            toCell.Data.TroopsCount += stats.SpawnRate;
            toCell.Data.PlayerId = stats.PlayerId;

            // With SpawnRate 2 and FoodForOneUnit 3 this charges -6 food, and StatsManager floors
            // Food at 0.
            var statElem = new StatElem()
            {
                Type = StatType.FOOD,
                Count = -stats.SpawnRate * FoodForOneUnit
            };

            statsManager.UpdateStats(statElem, stats);
            
            // In a bot match, the floating stat change is shown only on player 0's cells.
            if (gameManager.isBotMatch)
            {
                if (stats.PlayerId == 0)
                {
                    toCell.View.UpdateStat(statElem);
                }
            }
            else
            {
                toCell.View.UpdateStat(statElem);
            }

            animationControllers[stats.PlayerId]?.OpenGates();
            
            AnimateMove(stats, to);

            StartCoroutine(NextStageWithDelay());
        }

        private IEnumerator NextStageWithDelay()
        {
            yield return new WaitForSeconds(Delay);
            gameManager.NextStage();
        }

        public void AnimateMove(CharacterStats stats, Vector2Int to)
        {
            // The staging cell gets the spawned troops and owner only for the animation call and
            // is cleared right after, so it never keeps troops.
            var fromCell = gridCells[stats.PlayerId];

            fromCell.Data.TroopsCount = stats.SpawnRate;
            fromCell.Data.PlayerId = stats.PlayerId;

            var toCell = gridManager.GetCell(to);
            
            moveAnimationManager.Move(fromCell, toCell);

            fromCell.Data.Clear();
        }

        public void PositionClicked(Vector2Int pos)
        {
            if (!MoveEnabled)
            {
                return;
            }

            var stats = characterManager.GetCurrentStats();
            if (CanSpawn(stats, pos))
            {
                SpawnTroops(stats, pos);
                // SpawnTroops only starts the delay coroutine, so input is already off when the
                // next stage begins.
                Clear();
            }
        }

        private void Clear()
        {
            MoveEnabled = false;
            arrowRenderer.Clear();

            // Turns off the highlight on every grid cell, not just the cells ShowSpawn lit.
            foreach (var cell in gridManager.GetGridCells())
            {
                cell.Highlight.DisableHighlight();
            }
        }

        private void Update()
        {
            if (!MoveEnabled)
            {
                return;
            }

            var mousePos = mainCamera.ScreenToWorldPoint(Mouse.current.position.ReadValue());
            // Set to zero so the arrow lies in the 2D plane instead of at the camera's depth.
            mousePos.z = 0;

            var stats = characterManager.GetCurrentStats();

            arrowRenderer.Draw(startPos[stats.PlayerId], mousePos);
        }
    }
}
