using System;

namespace Actions
{
    /// <summary>
    /// One stat change: Count is added to the stat of Type.
    /// </summary>
    [Serializable]
    public class StatElem
    {
        public StatType Type;
        public int Count;
    }
}
