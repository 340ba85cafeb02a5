// Stand-in for Unity's inspector and asset attributes (UnityEngine, UnityEngine.Serialization); plain C#, no engine.
using System;

namespace UnityEngine
{
    public sealed class SerializeField : Attribute { }

    public abstract class PropertyAttribute : Attribute { }

    public class HeaderAttribute : PropertyAttribute
    {
        /// <summary>
        /// The header text is ignored; Unity keeps it in the header field.
        /// </summary>
        public HeaderAttribute(string header) { }
    }

    public sealed class CreateAssetMenuAttribute : Attribute
    {
        public string menuName, fileName;
    }

    public sealed class ExecuteAlways : Attribute { }
}

namespace UnityEngine.Serialization
{
    public class FormerlySerializedAsAttribute : Attribute
    {
        public FormerlySerializedAsAttribute(string oldName) { }
    }
}
