/*
 * Reparents a UI element under another. It either keeps its pixel size, centred, or stretches it
 * to fill the parent, and keeps its scale either way.
 */
using UnityEngine;

namespace Utils
{
    public static class UIUtils
    {
        public static void SnapToParent(Component component, Component parent, bool saveSize = false)
        {
            var childRect = component.GetComponent<RectTransform>();
            var parentRect = parent.GetComponent<RectTransform>();

            // Read before SetParent, because with stretched anchors the rect size depends on the
            // parent.
            var savedSize = childRect.rect.size;
            var savedScale = childRect.localScale;

            childRect.SetParent(parentRect, false);

            if (saveSize)
            {
                // Centred anchors make sizeDelta the real pixel size, so the saved rect size comes
                // back unchanged.
                childRect.anchorMin = childRect.anchorMax = new Vector2(0.5f, 0.5f);
                childRect.sizeDelta = savedSize;
            }
            else
            {
                // Anchors at the corners and zero offsets make the child cover the parent exactly.
                childRect.anchorMin = Vector2.zero;
                childRect.anchorMax = Vector2.one;
                childRect.offsetMin = Vector2.zero;
                childRect.offsetMax = Vector2.zero;
            }
            childRect.localScale = savedScale;
        }
    }
}
