/*
 * A hoverable suspicion slot. Entering it asks SuspicionManager to show description number index
 * at this element's anchored position for its player, and leaving hides that player's tooltip.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace GameLoop.Suspicion
{
    public class SusElem : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
    {
        [SerializeField] private int index;
        [SerializeField] private int playerId;
        [SerializeField] private SuspicionManager susManager;
        public void OnPointerEnter(PointerEventData eventData)
        {
            susManager.ShowTooltip(index, playerId,  transform.GetComponent<RectTransform>().anchoredPosition);
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            susManager.HideTooltip(playerId);
        }
    }
}
