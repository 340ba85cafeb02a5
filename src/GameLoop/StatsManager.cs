/*
 * Applies stat changes to a player's CharacterStats and refreshes that player's StatBlockView.
 * Resource stats are clamped. SUSPICION is passed on to SuspicionManager, which may call back here
 * with other stat types. MOVE, MUSHROOM, BARRIER and KILL arm a mode in MoveManager, for human
 * players only.
 */
using System;
using System.Collections.Generic;
using Actions;
using Character;
using Map.Locations.Data;
using UnityEngine;
using Utils;
using View;

namespace GameLoop
{
    public class StatsManager : Singleton<StatsManager>
    {
        [SerializeField] private List<StatBlockView> StatBlockViews;

        private CharacterManager characterManager;

        private MoveManager moveManager;

        private Suspicion.SuspicionManager suspicionManager;

        public void Start()
        {
            // Resets LeanTween's tween state before the views are first filled.
            LeanTween.reset();

            characterManager = Singleton<CharacterManager>.Instance;
            moveManager = Singleton<MoveManager>.Instance;
            suspicionManager = Singleton<Suspicion.SuspicionManager>.Instance;

            // The view index equals the player id, so StatBlockViews[i] shows player i.
            for (var i = 0; i < StatBlockViews.Count; i++)
            {
                StatBlockViews[i].UpdateStats(characterManager.GetStatsByPlayerId(i));
            }
        }

        public void UpdateStats(ActionElem actionElem, CharacterStats characterStats)
        {
            // Applies the action's stats in order, and the view refreshes after each one.
            foreach (var stat in actionElem.Elems)
            {
                UpdateStats(stat, characterStats);
            }
        }

        public void UpdateStats(StatElem stat, CharacterStats characterStats)
        {
            switch (stat.Type)
            {
                case StatType.FOOD:
                    characterStats.Food += stat.Count;
                    // Resources never go below 0: 3 food with a Count of -5 ends at 0.
                    characterStats.Food = Mathf.Max(characterStats.Food, 0);
                    break;
                case StatType.GOLD:
                    characterStats.Gold += stat.Count;
                    characterStats.Gold = Mathf.Max(characterStats.Gold, 0);
                    break;
                case StatType.TREE:
                    characterStats.Tree += stat.Count;
                    characterStats.Tree = Mathf.Max(characterStats.Tree, 0);
                    break;
                case StatType.SUSPICION:
                    characterStats.Suspicion += stat.Count;
                    characterStats.Suspicion = Mathf.Max(characterStats.Suspicion, 0);
                    // SuspicionLevel may re-enter UpdateStats for GOLD, FOOD, TREE, SPAWN_RATE or
                    // EVENT_COUNT. None of those cases calls it again, so the nesting stops after
                    // one level.
                    suspicionManager.SuspicionLevel(characterStats);
                    break;

                case StatType.SPAWN_RATE:
                    characterStats.SpawnRate += stat.Count;
                    // Floor of 1: a spawn rate of 2 with a Count of -3 ends at 1.
                    characterStats.SpawnRate = Mathf.Max(characterStats.SpawnRate, 1);
                    break;
                case StatType.EVENT_COUNT:
                    characterStats.EventCount += stat.Count;
                    characterStats.EventCount = Mathf.Max(characterStats.EventCount, 1);
                    break;
                case StatType.MOVE:
                {
                    // Bot players skip these interactive modes, but their stat view is still
                    // refreshed below.
                    if (!characterManager.IsBotPlayer(characterStats.PlayerId))
                    {
                        moveManager.EnableMoveByAction();
                    }
                    break;
                }
                
                case StatType.MUSHROOM:
                {
                    if (!characterManager.IsBotPlayer(characterStats.PlayerId))
                    {
                        moveManager.EnableBarrier(BarrierType.Mushroom);
                    }
                    break;
                }
                case StatType.BARRIER:
                {
                    if (!characterManager.IsBotPlayer(characterStats.PlayerId))
                    {
                        moveManager.EnableBarrier(BarrierType.Wood);
                    }
                    break;
                }
                
                case StatType.KILL:
                    if (!characterManager.IsBotPlayer(characterStats.PlayerId))
                    {
                        // The count becomes MoveManager's kill amount. A Count of 0 still
                        // highlights troops but leaves the kill branch in PositionClicked unarmed.
                        moveManager.EnableKill(stat.Count);
                    }
                    break;
                default:
                    // Any StatType without a case throws, so a new type needs a case here.
                    throw new ArgumentOutOfRangeException();
            }

            StatBlockViews[characterStats.PlayerId].UpdateStats(characterStats);
        }
    }
}
