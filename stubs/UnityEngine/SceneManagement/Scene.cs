// Stand-in for Unity's Scene (UnityEngine.SceneManagement); plain C#, no engine.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal readonly int handle; // 0: no scene (prefab assets); each load gets a new handle

        internal Scene(int handle, string name, int buildIndex)
        {
            this.handle = handle;
            this.name = name;
            this.buildIndex = buildIndex;
        }

        public string name { get; }

        public int buildIndex { get; }

        public bool IsValid() => handle != 0;
    }
}
