/*
 * Per-cell sprite highlight with three states: a plain highlight (usual or winter sprite, swapped
 * on hover), a special merge or battle sprite, and none. Hover changes the sprite only while a
 * plain highlight is on; a special sprite blocks hover until EnableHighlight or DisableHighlight
 * clears it. Winter and DisableWinter only set the flag, which takes effect on the next
 * EnableHighlight or hover.
 */
using NaughtyAttributes;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Map.Locations.Grid
{
    public class Highlight : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
    {
        [SerializeField] private Sprite hover;
        [SerializeField] private Sprite usual;
        [SerializeField] private SpriteRenderer spriteRenderer;
        
        [SerializeField] private Sprite hoverWinter;
        [SerializeField] private Sprite usualWinter;
        
        [SerializeField] private Sprite mergeHighlight;
        [SerializeField] private Sprite battleHighlight;
        
        [ReadOnly]
        [SerializeField] private bool isHighlighted;
        
        [ReadOnly]
        [SerializeField] private bool isWinter;
        
        private bool isSpecialHighlight;
        
        /// <summary>
        /// Does not set isHighlighted, so on an unhighlighted cell the sprite shows while hover
        /// stays off; DisableHighlight still clears it.
        /// </summary>
        public void EnableMergeHighlight()
        {
            isSpecialHighlight = true;
            spriteRenderer.sprite = mergeHighlight;
        }
        
        public void EnableBattleHighlight()
        {
            isSpecialHighlight = true;
            spriteRenderer.sprite = battleHighlight;
        }

        public void Winter()
        {
            isWinter = true;
        }
        
        public void DisableWinter()
        {
            isWinter = false;
        }
        
        public void EnableHighlight()
        {
            spriteRenderer.sprite = isWinter ? usualWinter : usual;
            isHighlighted = true;
            isSpecialHighlight = false;
        }
        
        public void DisableHighlight()
        {
            // A null sprite leaves nothing drawn while the renderer stays enabled.
            spriteRenderer.sprite = null;
            isHighlighted = false;
            isSpecialHighlight = false;
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            if (!isHighlighted || isSpecialHighlight)
                return;
            spriteRenderer.sprite = isWinter ? hoverWinter : hover;
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            if (!isHighlighted || isSpecialHighlight)
                return;
            spriteRenderer.sprite = isWinter ? usualWinter : usual;
        }
    }
}
