// Stand-in for Unity's Sprite, Renderer and SpriteRenderer (UnityEngine); plain C#, no engine.
namespace UnityEngine
{
    public class Sprite : Object { }

    public class Renderer : Component
    {
        public Material material;
        private MaterialPropertyBlock block = new();

        public void GetPropertyBlock(MaterialPropertyBlock dest) => dest.values = new(block.values);
        public void SetPropertyBlock(MaterialPropertyBlock source) => block.values = new(source.values);
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }
}
