/*
 * Resolves fights between stacks. StartBattle scans every grid cell, and an owned cell with troops
 * fights all neighbours that GetNeighbours returns with troops above zero, through ResolveBattle.
 * Cells change during the scan, so later cells see earlier results. Each lost fight costs the
 * losing player gold through OnBattleEnd. If any fight happened, the battle sound plays and
 * NextStage waits Delay seconds; otherwise the stage advances at once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Actions;
using Audio;
using Character;
using Map.Locations.Grid;
using Map.Locations.Grid.Locations.Grid;
using UnityEngine;
using Utils;

namespace GameLoop
{
    public class TroopsBattler : Singleton<TroopsBattler>
    {
        [SerializeField] private int GoldForWin;
        [SerializeField] private float Delay;
        [SerializeField] private BattleAudio battleAudio;

        private GridManager gridManager;
        private CharacterManager characterManager;
        private StatsManager statsManager;
        private GameManager gameManager;

        private void Start()
        {
            gridManager = Singleton<GridManager>.Instance;
            characterManager = Singleton<CharacterManager>.Instance;
            statsManager = Singleton<StatsManager>.Instance;
            gameManager = Singleton<GameManager>.Instance;
        }

        private bool haveBattles;

        public void StartBattle()
        {
            haveBattles = false;
            foreach (var pos in gridManager.GetCells())
            {
                var cell = gridManager.GetLocation(pos);
                if (cell.PlayerId != -1 && cell.TroopsCount != 0)
                {
                    // The only filter here is troops above zero; which neighbours count is decided
                    // by the GetNeighbours flags.
                    var possibleEnemies = gridManager.GetNeighbours(pos, false, false).Where(n => n.Data.TroopsCount > 0).ToList();
                    if (possibleEnemies.Count > 0)
                    {
                        var defender = gridManager.GetCell(pos);
                        ResolveBattle(defender, possibleEnemies);
                        haveBattles = true;
                    }
                }
            }

            if (haveBattles)
            {
                StartCoroutine(NextStageWithDelay());
                
                battleAudio.Play();
            }
            else
            {
                gameManager.NextStage();
            }
        }

        private IEnumerator NextStageWithDelay()
        {
            yield return new WaitForSeconds(Delay);
            gameManager.NextStage();
        }

        private void ResolveBattle(GridCell defender, List<GridCell> attackers)
        {
            var totalAttackerTroops = attackers.Sum(x => x.Data.TroopsCount);
            var defenderPlayerId = defender.Data.PlayerId;

            // The attacking side's player is taken from the first attacker.
            var attackPlayerId = attackers.First().Data.PlayerId;

            defender.View.Battle();
            foreach (var attacker in attackers)
            {
                attacker.View.Battle();
            }

            // The defender wins ties and larger counts. With 5 against attackers of 2 and 1, the
            // attacker's player pays 3 times GoldForWin, the defender keeps 2 and every attacker
            // is cleared. At 3 against 3 no gold changes and all stacks are removed.
            if (defender.Data.TroopsCount >= totalAttackerTroops)
            {
                if (defender.Data.TroopsCount != totalAttackerTroops)
                {
                    OnBattleEnd(attackPlayerId, -totalAttackerTroops, attackers.FirstOrDefault());
                }
                
                TroopSubstraction(defender, totalAttackerTroops);

                foreach (var attacker in attackers)
                {
                    attacker.Data.Clear();
                }
            }
            else
            {
                // Otherwise the defender's player pays for the defender's troops, and the
                // attackers take on the defender one by one. With 4 against 3 and 2, the first
                // attacker is cleared and the defender keeps 1; then the second attacker keeps 1
                // and the defender is cleared. The loop stops once the defender's count reads
                // zero.
                OnBattleEnd(defenderPlayerId, -defender.Data.TroopsCount, defender);

                foreach (var attacker in attackers)
                {
                    if (defender.Data.TroopsCount == 0)
                    {
                        return;
                    }

                    if (attacker.Data.TroopsCount >= defender.Data.TroopsCount)
                    {
                        TroopSubstraction(attacker, defender.Data.TroopsCount);
                        defender.Data.Clear();
                    }
                    else
                    {
                        TroopSubstraction(defender, attacker.Data.TroopsCount);
                        attacker.Data.Clear();
                    }
                }
            }
        }

        private void TroopSubstraction(GridCell cell, int value)
        {
            // Clamped at zero, and an emptied cell is then cleared.
            cell.Data.TroopsCount = Mathf.Max(0, cell.Data.TroopsCount - value);
            if (cell.Data.TroopsCount <= 0)
            {
                cell.Data.Clear();
            }
        }

        private void OnBattleEnd(int playerId, int difference, GridCell cell)
        {
            var stats = characterManager.GetStatsByPlayerId(playerId);

            // The difference arrives negative, so a loss of 3 troops with GoldForWin 2 gives -6
            // gold, which StatsManager floors at 0.
            var goldCount = difference * GoldForWin;
            var elem = new StatElem()
                { Type = StatType.GOLD, Count = goldCount};

            statsManager.UpdateStats(elem, stats);
            
            if (gameManager.isBotMatch)
            {
                // In a bot match the popup shows only for player 0; otherwise it shows on any
                // non-null cell.
                if (playerId == 0 && cell != null)
                {
                    cell.View.UpdateStat(elem);
                }
            }
            else
            {
                cell?.View.UpdateStat(elem);
            }
        }
    }
}
