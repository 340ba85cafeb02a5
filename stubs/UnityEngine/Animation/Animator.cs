// Stand-in for Unity's Animator (UnityEngine): keeps parameter values and prints each trigger; plain C#, no engine.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        private readonly Dictionary<int, bool> bools = new();
        private readonly Dictionary<int, float> floats = new();

        public static int StringToHash(string name) => Shader.PropertyToID(name);

        public void SetTrigger(string name) => SetTrigger(StringToHash(name));
        public void SetTrigger(int id) => Debug.Log($"Animator {name}: trigger {Shader.Name(id)}");
        public void SetBool(int id, bool value) => bools[id] = value;
        public void SetFloat(int id, float value) => floats[id] = value;
    }
}
