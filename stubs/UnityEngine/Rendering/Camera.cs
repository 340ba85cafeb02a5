// Stand-in for Unity's Camera and Screen (UnityEngine); plain C#, no engine.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width => 1920;
        public static int height => 1080;
    }

    // Orthographic camera looking along z; the screen's centre is the camera's position.
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        public static Camera main => FindFirstObjectByType<Camera>();

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            var pos = transform.position;
            var unitsPerPixel = 2 * orthographicSize / Screen.height;
            return new Vector3(pos.x + (p.x - Screen.width / 2f) * unitsPerPixel, pos.y + (p.y - Screen.height / 2f) * unitsPerPixel, pos.z);
        }
    }
}
