/*
 * Turns grid clicks into turn actions: a normal move, a move enabled by a MOVE stat, a troop kill,
 * or a barrier placement. EnableKill, EnableBarrier, EnableMoveByAction and ShowMove each arm a
 * mode and highlight cells. PositionClicked then sends each click to the armed mode, checking kill
 * first, barrier second and moving last. A move takes two clicks; the first stores startPosition,
 * which Update uses to draw the arrow. A finished action calls Clear to reset the shared state and
 * then calls GameManager.NextStage, after Delay seconds for moves and kills and at once for
 * barriers.
 */
using System.Collections;
using System.Collections.Generic;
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
    public class MoveManager : Singleton<MoveManager>
    {
        /// <summary>
        /// Set by ShowMove and cleared only after a finished move. PositionClicked ignores move
        /// clicks while both this and isMovingByAction are false.
        /// </summary>
        public bool MoveEnabled = false;

        /// <summary>
        /// (-1, -1) marks that no stack is picked; Clear puts startPosition back to it.
        /// </summary>
        private static readonly Vector2Int Empty = new Vector2Int(-1, -1);

        [SerializeField] private Vector2Int startPosition = Empty;
        [SerializeField] private Vector2 barrierPosition;

        [SerializeField] private Vector2 mousePos;

        [SerializeField] private Camera mainCamera;

        /// <summary>
        /// Seconds that NextStageWithDelay waits after a move or kill before the next stage.
        /// </summary>
        [SerializeField] private float Delay;

        [SerializeField] private TurnTooltip turnTooltip;
        
        private GridManager gridManager;
        private ArrowRenderer arrowRenderer;
        private CharacterManager characterManager;
        private GameManager gameManager;
        private View.MoveAnimationManager moveAnimationManager;
        private HighlightManager highlightManager;

        /// <summary>
        /// Set by EnableMoveByAction. It lets the first click pick a stack owned by either player.
        /// </summary>
        public bool isMovingByAction;
        /// <summary>
        /// None means no barrier is armed. Any other value makes the next click try to place that
        /// barrier.
        /// </summary>
        private BarrierType BarrierType;

        /// <summary>
        /// Troops to remove in an armed kill. A nonzero value makes the kill mode take every click,
        /// and Clear sets it back to 0.
        /// </summary>
        private int killCount;

        /// <summary>
        /// Caches the singletons; the other methods assume Start has already run.
        /// </summary>
        private void Start()
        {
            gridManager = Singleton<GridManager>.Instance;
            arrowRenderer = Singleton<ArrowRenderer>.Instance;
            characterManager = Singleton<CharacterManager>.Instance;
            gameManager = Singleton<GameManager>.Instance;
            moveAnimationManager = Singleton<View.MoveAnimationManager>.Instance;
            highlightManager = Singleton<HighlightManager>.Instance;
        }

        /// <summary>
        /// Skips straight to the next stage when the given player has no troops on the grid;
        /// otherwise it enables moving and highlights them.
        /// </summary>
        public void ShowMove(CharacterStats stats)
        {
            var cells = gridManager.GetGridCells();

            var isMine = false;
            foreach (var cell in cells)
            {
                if (cell.Data.PlayerId == stats.PlayerId)
                {
                    isMine = true;
                    break;
                }
            }

            // A player who owns no cell has nothing to move, so the stage is skipped without
            // enabling moves. Ownership is judged by PlayerId, not by troop count.
            if (!isMine)
            {
                gameManager.NextStage();
                return;
            }

            MoveEnabled = true;

            highlightManager.HighlightTroops(stats, false);
        }

        public void EnableKill(int count)
        {
            // Same ownership scan as ShowMove, but for the current player.
            var playerId = characterManager.GetCurrentStats().PlayerId;
            var cells = gridManager.GetGridCells();

            var isTroops = false;
            foreach (var cell in cells)
            {
                if (cell.Data.PlayerId == playerId)
                {
                    isTroops = true;
                    break;
                }
            }

            if (!isTroops)
            {
                gameManager.NextStage();
                return;
            }

            killCount = count;
            highlightManager.HighlightTroops(characterManager.GetCurrentStats(), true);
            
            // The count is shown negated, as the amount being lost, and TurnTooltip formats it
            // into killText.
            turnTooltip.ShowKill(-killCount);
        }

        /// <summary>
        /// A click on an empty cell or another player's cell does nothing and leaves the kill
        /// armed.
        /// </summary>
        private void KillByAction(Vector2Int pos)
        {
            var cell = gridManager.GetCell(pos);
            if (cell.Data.PlayerId == characterManager.GetCurrentStats().PlayerId)
            {
                // With killCount 3 and 5 troops the cell ends up holding 5 - 3 = 2.
                TroopSubstraction(cell, killCount);
                cell.View.Refresh();

                Clear();

                StartCoroutine(NextStageWithDelay());
            }
        }

        private void TroopSubstraction(GridCell cell, int value)
        {
            // Clamped at zero, so 2 troops minus 3 gives 0 and the cell is cleared instead of
            // going negative.
            cell.Data.TroopsCount = Mathf.Max(0, cell.Data.TroopsCount - value);
            if (cell.Data.TroopsCount <= 0)
            {
                cell.Data.Clear();
            }
        }

        public void EnableBarrier(BarrierType barrierType)
        {
            BarrierType = barrierType;
            
            highlightManager.HighlightEmpty();
            
            turnTooltip.ShowBarrier();
        }

        private void MoveByBarrier(Vector2Int pos)
        {
            var cell = gridManager.GetCell(pos);

            // Only unowned cells take a barrier. A click on an owned cell leaves the barrier
            // armed.
            if (cell.Data.PlayerId == -1)
            {
                cell.Data.Barrier = BarrierType;
                cell.View.Refresh();
                // Resetting to None disarms the barrier branch in PositionClicked.
                BarrierType = BarrierType.None;

                Clear();

                gameManager.NextStage();
            }
        }

        public void EnableMoveByAction()
        {
            isMovingByAction = true;
            
            turnTooltip.ShowMove();

            highlightManager.HighlightAnyTroops();
        }

        /// <summary>
        /// An armed kill or barrier takes the click. Else, while moving is on, the first click
        /// picks a stack (the current player's, or any one when moving by action) and the second
        /// moves it; a target CanMove refuses changes nothing.
        /// </summary>
        public void PositionClicked(Vector2Int pos)
        {
            if (killCount != 0)
            {
                KillByAction(pos);
                return;
            }

            if (BarrierType != BarrierType.None)
            {
                MoveByBarrier(pos);
                return;
            }

            if (!MoveEnabled && !isMovingByAction)
            {
                return;
            }

            // On the first click, a stack is picked only if its cell is owned. Outside
            // move-by-action, it must also belong to the current player.
            if (startPosition == Empty)
            {
                var playerId = gridManager.GetLocation(pos).PlayerId;
                var current = characterManager.GetCurrentStats().PlayerId;
                if (playerId == -1 || (!isMovingByAction && playerId != current))
                {
                    return;
                }

                startPosition = pos;
                highlightManager.HighlightAnyMovePosition(pos);
                return;
            }

            // The stack moves for its owner, who may be the other player when moving by action.
            var owner = gridManager.GetLocation(startPosition).PlayerId;
            var stats = characterManager.GetStatsByPlayerId(owner);
            // A refused target keeps the picked stack, so the player can click another cell.
            if (!CanMove(startPosition, pos, stats))
            {
                return;
            }

            Move(startPosition, pos, stats);
            // Both flags drop only after a successful move, so each enablement allows one move.
            MoveEnabled = false;
            isMovingByAction = false;
            Clear();
        }

        /// <summary>
        /// While a stack is picked, the arrow runs from it to the pointer.
        /// </summary>
        private void Update()
        {
            if (startPosition == Empty)
            {
                return;
            }

            mousePos = mainCamera.ScreenToWorldPoint(Mouse.current.position.ReadValue());
            arrowRenderer.Draw(gridManager.GridToWorld(startPosition), mousePos);
        }

        private IEnumerator NextStageWithDelay()
        {
            yield return new WaitForSeconds(Delay);
            gameManager.NextStage();
        }

        /// <summary>
        /// Resets the arrow, kill count, picked stack, highlights and tooltip text together.
        /// BarrierType and the move flags are reset by the callers instead.
        /// </summary>
        private void Clear()
        {
            arrowRenderer.Clear();

            killCount = 0;

            startPosition = Empty;

            highlightManager.ClearHighlight();
            
            turnTooltip.Clear();
        }

        public bool CanMove(Vector2Int from, Vector2Int to, CharacterStats stats)
        {
            // Chebyshev distance: (2,3) to (3,4) gives max(1,1) = 1 and is allowed, so diagonals
            // count. (2,3) to (2,5) gives 2 and the same cell gives 0, and both are refused.
            // GridManager.CanMoveTroops must also agree.
            var delta = Mathf.Max(Mathf.Abs(from.x - to.x), Mathf.Abs(from.y - to.y));
            return gridManager.CanMoveTroops(from, to, stats.PlayerId) && delta == 1;
        }

        public void Move(Vector2Int from, Vector2Int to, CharacterStats stats)
        {
            var playerId = stats.PlayerId;
            var fromCell = gridManager.GetCell(from);
            var toCell = gridManager.GetCell(to);
            
            var fromData = fromCell.Data;
            var toData = toCell.Data;

            // Troops merge into the target, so 4 moving onto 3 leaves 7. The target takes the
            // mover's owner, whoever held it before.
            toData.TroopsCount += fromData.TroopsCount;
            toData.PlayerId = playerId;
            
            // The animation is started while the source cell still holds its troops and owner; the
            // source is cleared only afterwards.
            moveAnimationManager.Move(fromCell, toCell);
            
            fromData.Clear();

            StartCoroutine(NextStageWithDelay());
        }
    }
}
