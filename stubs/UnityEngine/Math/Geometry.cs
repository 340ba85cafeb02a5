// Stand-in for Unity's Quaternion, Rect, RectInt and Bounds (UnityEngine); plain C#, no engine.
using System;

namespace UnityEngine
{
    // Kept as Euler angles in degrees (0..360); rotations are stored, not composed.
    [Serializable]
    public struct Quaternion
    {
        private Vector3 euler;

        public static Quaternion identity => default;

        public static Quaternion Euler(float x, float y, float z) => new() { euler = new(Wrap(x), Wrap(y), Wrap(z)) };
        private static float Wrap(float a) => (a % 360 + 360) % 360;
        public override string ToString() => euler.ToString();
    }

    // Only the size, which is what the game reads.
    public struct Rect
    {
        public Vector2 size;
    }

    [Serializable]
    public struct RectInt
    {
        public int x, y, width, height;

        public RectInt(int x, int y, int width, int height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }

        public bool Contains(Vector2Int p) => p.x >= x && p.y >= y && p.x < x + width && p.y < y + height;
    }

    [Serializable]
    public struct Bounds
    {
        public Vector3 center, size;

        public Bounds(Vector3 center, Vector3 size)
        {
            this.center = center;
            this.size = size;
        }

        public Vector3 extents => size * 0.5f;
        public Vector3 min => center - extents;
        public Vector3 max => center + extents;
    }
}
