// Stand-in for Unity's Time (UnityEngine); plain C#, no engine. Engine.Frame advances it.
namespace UnityEngine
{
    public static class Time
    {
        // Kept as doubles so that fixed steps add up without drift.
        internal static double elapsed;

        public static float deltaTime { get; private set; }

        public static float time => (float)elapsed;

        public static float timeScale { get; set; } = 1f;

        public static int frameCount { get; private set; }

        internal static void Step(float frameTime)
        {
            deltaTime = frameTime * timeScale;
            elapsed += deltaTime;
            frameCount++;
        }

        internal static void Reset()
        {
            elapsed = 0;
            deltaTime = 0;
            timeScale = 1f;
            frameCount = 0;
        }
    }
}
