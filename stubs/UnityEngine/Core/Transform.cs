// Stand-in for Unity's Transform and RectTransform (UnityEngine); plain C#, no engine.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    // World values are translation only: the parent's rotation and scale don't compose.
    public class Transform : Component, IEnumerable
    {
        [System.NonSerialized] internal Transform parentTransform;
        internal readonly List<Transform> children = new();

        public Vector3 localPosition { get; set; }

        public Quaternion localRotation { get; set; } = Quaternion.identity;

        public Vector3 localScale { get; set; } = Vector3.one;

        public Vector3 position
        {
            get => parentTransform ? parentTransform.position + localPosition : localPosition;
            set => localPosition = parentTransform ? value - parentTransform.position : value;
        }

        public Quaternion rotation
        {
            get => localRotation;
            set => localRotation = value;
        }

        public Transform parent
        {
            get => parentTransform;
            set => SetParent(value);
        }

        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

        public void SetParent(Transform parent) => SetParent(parent, true);

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            for (var t = parent; t; t = t.parentTransform)
            {
                if (t == this)
                {
                    Debug.LogError($"Can't parent {name} under its own child {parent.name}");
                    return;
                }
            }
            var world = position;
            var scene = gameObject.scene;
            parentTransform?.children.Remove(this);
            parentTransform = parent;
            if (parent)
            {
                parent.children.Add(this);
            }
            else
            {
                gameObject.sceneSlot = scene;
            }
            if (worldPositionStays)
            {
                position = world;
            }
            Engine.RefreshTree(gameObject);
        }

        // Puts a RectTransform in this one's place (AddComponent<RectTransform>).
        internal RectTransform ToRect()
        {
            var rect = new RectTransform
            {
                localPosition = localPosition, localRotation = localRotation, localScale = localScale,
                gameObject = gameObject, parentTransform = parentTransform
            };
            gameObject.transform = rect;
            gameObject.components[0] = rect;
            Engine.objects.Add(rect);
            if (parentTransform)
            {
                parentTransform.children[parentTransform.children.IndexOf(this)] = rect;
            }
            rect.children.AddRange(children);
            children.ForEach(c => c.parentTransform = rect);
            life = Dead;
            return rect;
        }
    }

    public sealed class RectTransform : Transform
    {
        private static readonly Vector2 Half = new(0.5f, 0.5f);

        /// <summary>
        /// This reads and writes localPosition directly. In Unity, anchoredPosition is measured
        /// from the anchor reference point, so it equals localPosition only when that point lies on
        /// the parent's pivot.
        /// </summary>
        public Vector2 anchoredPosition
        {
            get => new(localPosition.x, localPosition.y);
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }

        public Vector2 sizeDelta { get; set; }

        public Vector2 anchorMin { get; set; } = Half;

        public Vector2 anchorMax { get; set; } = Half;

        /// <summary>
        /// Here offsetMin and offsetMax are stored values with no link to sizeDelta or the anchors.
        /// In Unity they are derived from the anchors, anchoredPosition and sizeDelta, and setting
        /// them changes those.
        /// </summary>
        public Vector2 offsetMin { get; set; }

        public Vector2 offsetMax { get; set; }

        // sizeDelta plus the parent's size over the span between the anchors.
        public Rect rect
        {
            get
            {
                var span = anchorMax - anchorMin;
                var p = parent is RectTransform r ? r.rect.size : default;
                return new Rect { size = sizeDelta + new Vector2(p.x * span.x, p.y * span.y) };
            }
        }
    }
}
