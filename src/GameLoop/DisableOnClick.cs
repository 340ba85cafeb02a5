/*
 * Hides its own GameObject when the Unity event system delivers a pointer click to it.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace GameLoop
{
    public class DisableOnClick : MonoBehaviour, IPointerClickHandler
    {
        public void OnPointerClick(PointerEventData eventData)
        {
            gameObject.SetActive(false);
        }
    }
}
