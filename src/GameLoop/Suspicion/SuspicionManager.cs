/*
 * Tracks suspicion milestones for two players, and StatsManager calls SuspicionLevel after each
 * SUSPICION change. Each threshold the value has reached that is not yet flagged in filledByPlayer
 * gets flagged, and its effect is applied once through StatsManager; the seventh calls
 * GameManager.Lose for that player. Then the player's row of marker objects is lit up to the first
 * unflagged milestone. SusElem hover events drive the per-player tooltips through ShowTooltip and
 * HideTooltip.
 */
using System;
using System.Collections.Generic;
using Actions;
using Character;
using UnityEngine;
using Utils;

namespace GameLoop.Suspicion
{
    public class SuspicionManager : Singleton<SuspicionManager>
    {
        private StatsManager statsManager;
        private GameManager gameManager;
        

        public List<SusRow> lines;
        /// <summary>
        /// Start fills this with one list of seven one-shot flags per player, indexed by milestone.
        /// </summary>
        public List<List<bool>> filledByPlayer = new List<List<bool>>(2);

        public List<Tooltip> Tooltips;

        public List<string> descriptions;

        /// <summary>
        /// Gold granted at the first milestone. The all value is added to gold, food and tree at
        /// the fourth.
        /// </summary>
        [SerializeField] private int gold;
        [SerializeField] private int all;
        [SerializeField] private int food;

        private void Start()
        {
            statsManager = Singleton<StatsManager>.Instance;
            gameManager = Singleton<GameManager>.Instance;

            for (var i = 0; i < 2; i++)
            {
                filledByPlayer.Add(new List<bool>());
                for (var j = 0; j < 7; j++)
                {
                    filledByPlayer[i].Add(false);
                }
            }

            foreach (var tooltip in Tooltips)
            {
                // Every tooltip's Text starts as the first description.
                tooltip.Text = descriptions[0];
            }
        }

        public void SuspicionLevel(CharacterStats stats)
        {
            // Player -1 has no flag list, so it is ignored.
            if (stats.PlayerId == -1)
            {
                return;
            }

            print(stats.PlayerId);
            var filled = filledByPlayer[stats.PlayerId];
            
            // The checks are independent, so a large jump fires several at once. Going from 0 to
            // 12 sets flags 0 and 1 in one call, granting gold and +1 spawn rate.
            if (stats.Suspicion >= 5 && !filled[0])
            {
                filled[0] = true;
                statsManager.UpdateStats(new StatElem()
                {
                    Type = StatType.GOLD,
                    Count = gold
                }, stats);
            } 
            if (stats.Suspicion >= 10 && !filled[1])
            {
                filled[1] = true;

                statsManager.UpdateStats(new StatElem()
                {
                    Type = StatType.SPAWN_RATE,
                    Count = 1
                }, stats);
            } 
            if (stats.Suspicion >= 15 && !filled[2])
            {
                filled[2] = true;

                // StatsManager floors EVENT_COUNT at 1, so this cut stops there.
                statsManager.UpdateStats(new StatElem()
                {
                    Type = StatType.EVENT_COUNT,
                    Count = -1
                }, stats);
            } 
            if (stats.Suspicion >= 20 && !filled[3])
            {
                filled[3] = true;
                statsManager.UpdateStats(new StatElem()
                {
                    Type = StatType.GOLD,
                    Count = all
                }, stats);
                statsManager.UpdateStats(new StatElem()
                {
                    Type = StatType.FOOD,
                    Count = all
                }, stats);
                statsManager.UpdateStats(new StatElem()
                {
                    Type = StatType.TREE,
                    Count = all
                }, stats);
            } 
            if (stats.Suspicion >= 25 && !filled[4])
            {
                filled[4] = true;

                statsManager.UpdateStats(new StatElem()
                {
                    Type = StatType.SPAWN_RATE,
                    Count = 1
                }, stats);
            } 
            if (stats.Suspicion >= 30 && !filled[5])
            {
                filled[5] = true;

                statsManager.UpdateStats(new StatElem()
                {
                    Type = StatType.EVENT_COUNT,
                    Count = -1
                }, stats);
            } 
            if (stats.Suspicion >= 40 && !filled[6])
            {
                filled[6] = true;
                gameManager.Lose(stats.PlayerId);
            }

            // Index of the first unreached milestone. After the jump from 0 to 12 it is 2, so
            // markers 0 and 1 are active and the rest hidden. When all seven are flagged it is -1,
            // and the markers are left as they are.
            var lineIndex = filled.FindIndex(x => !x);
            if (lineIndex == -1)
            {
                return;
            }

            var lineStats = lines[stats.PlayerId];
            for (var i = 0; i < lineStats.lines.Count; i++)
            {
                lineStats.lines[i].SetActive(i < lineIndex);
            }
        }

        public void ShowTooltip(int index, int playerId, Vector2 position)
        {
            Tooltips[playerId].Show(descriptions[index], position);
        }

        public void HideTooltip(int playerId)
        {
            Tooltips[playerId].Hide();
        }

        private int testPlayerId;

        public void Test()
        {
            // Alternates between players 0 and 1 on each call. It adds 5 suspicion directly,
            // without StatsManager's floor at zero or its view refresh for SUSPICION.
            var stats = Singleton<CharacterManager>.Instance.GetStatsByPlayerId(testPlayerId);
            if (testPlayerId == 0)
            {
                testPlayerId = 1;
            }
            else
            {
                testPlayerId = 0;
            }
            
            stats.Suspicion += 5;
            SuspicionLevel(stats);
        }
    }

    [Serializable]
    public class SusRow
    {
        public List<GameObject> lines;
    }
}
