/*
 * Shows an action card's sprite and, when clicked, asks the shared ActionManager to show the
 * events for that card with the stored character stats. Init must run before a click can work, and
 * Start must already have fetched the manager.
 */
using Actions.Cards;
using Character;
using GameLoop;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Utils;

namespace View
{
    public class ActionCardView : MonoBehaviour
    {
        [field: SerializeField]
        private Image image;

        private CharacterStats stats;
        private ActionCard card;
        
        private ActionManager actionManager;
        
        private void Start()
        {
            actionManager = Singleton<ActionManager>.Instance;
        }

        public void Init(ActionCard actionCard, CharacterStats characterStats)
        {
            stats = characterStats;
            card = actionCard;
            image.sprite = card.Sprite;
        }

        public void OnClicked()
        {
            actionManager.ShowEvents(card, stats);
        }
    }
}
