// Stand-in for Unity's Material, MaterialPropertyBlock and Shader.PropertyToID (UnityEngine); plain C#, no engine.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Shader
    {
        private static readonly List<string> names = new();

        public static int PropertyToID(string name)
        {
            var id = names.IndexOf(name);
            if (id < 0)
            {
                id = names.Count;
                names.Add(name);
            }
            return id;
        }

        internal static string Name(int id) => id >= 0 && id < names.Count ? names[id] : id.ToString();
    }

    // Values by property name; an id from Shader.PropertyToID reaches the same entry.
    public class MaterialPropertyBlock
    {
        internal Dictionary<string, object> values = new();

        public void SetFloat(string name, float value) => values[name] = value;
        public void SetFloat(int id, float value) => values[Shader.Name(id)] = value;
        public void SetColor(string name, Color value) => values[name] = value;
        public void SetColor(int id, Color value) => values[Shader.Name(id)] = value;
        public void SetVector(string name, Vector4 value) => values[name] = value;
        public void SetVector(int id, Vector4 value) => values[Shader.Name(id)] = value;
        public float GetFloat(string name) => Get<float>(name);
        public float GetFloat(int id) => Get<float>(Shader.Name(id));
        public Vector4 GetVector(string name) => Get<Vector4>(name);
        public Vector4 GetVector(int id) => Get<Vector4>(Shader.Name(id));
        internal T Get<T>(string name) => values.TryGetValue(name, out var v) ? (T)v : default;
        public override string ToString() => "{" + string.Join(", ", values.Select(kv => kv.Key + " = " + kv.Value)) + "}";
    }

    public class Material : Object
    {
        private readonly MaterialPropertyBlock block = new();

        /// <summary>
        /// Unity has no parameterless Material constructor: a Material is built from a Shader or
        /// copied from another Material.
        /// </summary>
        public Material() { }

        public Material(Material source)
        {
            name = source.name;
            block.values = new(source.block.values);
        }

        public void SetFloat(string name, float value) => block.SetFloat(name, value);
        public void SetFloat(int id, float value) => block.SetFloat(id, value);
        public void SetColor(string name, Color value) => block.SetColor(name, value);
        public void SetColor(int id, Color value) => block.SetColor(id, value);
        public void SetVector(string name, Vector4 value) => block.SetVector(name, value);
        public void SetVector(int id, Vector4 value) => block.SetVector(id, value);
        public float GetFloat(string name) => block.GetFloat(name);
        public float GetFloat(int id) => block.GetFloat(id);
        public Color GetColor(string name) => block.Get<Color>(name);
        public Color GetColor(int id) => block.Get<Color>(Shader.Name(id));
        public override string ToString() => base.ToString() + " " + block;
    }
}
