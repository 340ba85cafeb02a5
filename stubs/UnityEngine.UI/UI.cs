// Stand-in for Unity UI's Graphic, Image and Slider (UnityEngine.UI); plain C#, no engine.
namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
        private Material mat;

        public Material material
        {
            get => mat ??= new Material { name = "Default UI Material" };
            set => mat = value;
        }
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Slider : Behaviour
    {
        public float minValue, maxValue = 1;
        private float current;

        public float value
        {
            get => current;
            // Setting value only clamps it here, while Unity's Slider also raises onValueChanged.
            set => current = Mathf.Clamp(value, minValue, maxValue);
        }
    }
}
