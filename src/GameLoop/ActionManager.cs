/*
 * Runs the action-card step of a turn. ShowActions deals as many random cards as the player's
 * EventCount into pooled card views. ShowEvents then replaces the card row with one random action
 * of the chosen card's type. OnChooseVariant applies the picked variant to the player's stats,
 * hides the screen and hands control back to GameManager through NextStage. The type-to-actions
 * lookup is built in Start, so the other methods need Start to have run first.
 */
using System.Collections.Generic;
using Actions;
using Actions.Cards;
using Character;
using Extensions;
using GameLoop;
using UnityEngine;
using Utils;
using View;

namespace GameLoop
{
    public class ActionManager : Singleton<ActionManager>
    {
        [SerializeField] private ActionCardDatabase actionCardDatabase;
        [SerializeField] private ActionDatabase actionDatabase;

        [SerializeField] private List<ActionCardView> actionCards;
        [SerializeField] private Transform actionCardsParent;
        [SerializeField] private GameObject cardBackground;
        [SerializeField] private ActionCardView actionCardViewPrefab;

        [SerializeField] private ActionView actionView;

        /// <summary>
        /// Built once in Start from the action database, and a card type with no actions has no
        /// key.
        /// </summary>
        private Dictionary<ActionCardType, List<ActionBase>> actionsByType;

        private StatsManager statsManager;
        private GameManager gameManager;

        private void Start()
        {
            statsManager = Singleton<StatsManager>.Instance;
            gameManager = Singleton<GameManager>.Instance;
            actionCardDatabase.Initialize();
            actionDatabase.Initialize();
            actionsByType = actionDatabase.GetAllByType();
        }

        public void ShowActions(CharacterStats stats)
        {
            cardBackground.SetActive(true);
            actionCardsParent.gameObject.SetActive(true);

            var actionCardCount = stats.EventCount;

            var cards = actionCardDatabase.GetRandom(actionCardCount);

            // Grows the pool and activates exactly the first cards.Count views, so each active
            // view index below matches a card index.
            PoolUtils.EnsureSize(actionCards, cards.Count, actionCardViewPrefab, actionCardsParent);

            for (var i = 0; i < cards.Count; i++)
            {
                actionCards[i].Init(cards[i], stats);
            }
        }

        public void ShowEvents(ActionCard card, CharacterStats stats)
        {
            actionCardsParent.gameObject.SetActive(false);

            // With no action of this type the method returns after hiding the cards, which leaves
            // the background up and shows no action view.
            if (!actionsByType.TryGetValue(card.ActionCardType, out var list)) return;

            actionView.gameObject.SetActive(true);
            actionView.Init(list.GetRandom(), stats);
        }

        public void OnChooseVariant(ActionElem actionElem, CharacterStats stats)
        {
            statsManager.UpdateStats(actionElem, stats);
            actionView.gameObject.SetActive(false);
            
            cardBackground.SetActive(false);
            // With WaitForNextStage set, the turn does not advance here and something else must
            // call NextStage.
            if (!actionElem.WaitForNextStage)
            {
                gameManager.NextStage();
            }
        }
    }
}
