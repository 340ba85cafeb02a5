/*
 * Merges neighbouring stacks. For each owned cell, it collects the neighbours with troops that
 * GetNeighbours returns. If there are at least two, the largest becomes the centre; the others
 * move all their troops into it with a move animation and are cleared. The stage advances after
 * Delay if any merge happened, otherwise at once.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Map.Locations.Grid;
using Map.Locations.Grid.Locations.Grid;
using UnityEngine;
using Utils;
using View;

namespace GameLoop
{
    public class TroopsMerger : Singleton<TroopsMerger>
    {
        private GridManager gridManager;
        private GameManager gameManager;

        [SerializeField] private float Delay;

        private MoveAnimationManager moveAnimationManager;

        private void Start()
        {
            gridManager = Singleton<GridManager>.Instance;
            gameManager = Singleton<GameManager>.Instance;
            moveAnimationManager = Singleton<MoveAnimationManager>.Instance;
        }

        private bool haveBattles;

        public void StartMerge()
        {
            haveBattles = false;
            foreach (var pos in gridManager.GetCells())
            {
                if (gridManager.GetLocation(pos).PlayerId != -1)
                {
                    var possiblePartners =
                        gridManager.GetNeighbours(pos, true, false).Where(n => n.Data.TroopsCount > 0).ToList();
                    if (possiblePartners.Count >= 2)
                    {
                        // With neighbours of 4, 2 and 1 troops, the stack of 4 becomes the centre
                        // and ends with 7. On a tie, OrderByDescending is stable, so the first in
                        // neighbour order wins.
                        var centerCell = possiblePartners.OrderByDescending(n => n.Data.TroopsCount).First();
                        possiblePartners.Remove(centerCell);

                        MoveAll(possiblePartners, centerCell);

                        haveBattles = true;
                    }
                }
            }

            if (haveBattles)
            {
                StartCoroutine(NextStageWithDelay());
            }
            else
            {
                gameManager.NextStage();
            }
        }

        private void MoveAll(List<GridCell> froms, GridCell to)
        {
            var sum = froms.Sum(n => n.Data.TroopsCount);
            // The sum is added before the loop, so each animation sees the centre already holding
            // the total.
            to.Data.TroopsCount += sum;

            foreach (var from in froms)
            {
                Move(from, to);
                from.Data.Clear();
            }
        }

        private void Move(GridCell from, GridCell to)
        {
            moveAnimationManager.Move(from, to);
        }

        private IEnumerator NextStageWithDelay()
        {
            yield return new WaitForSeconds(Delay);
            gameManager.NextStage();
        }
    }
}
