// Stand-in for Unity's Collider2D (a box) and CanvasGroup (UnityEngine); plain C#, no engine.
namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public Vector2 offset;
        public Vector2 size = Vector2.one;

        public Bounds bounds => new(transform.position + (Vector3)offset, size);
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1;
        public bool blocksRaycasts = true;
    }
}
