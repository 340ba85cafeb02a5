using System;
using System.Collections.Generic;

namespace Actions
{
    /// <summary>
    /// One variant of an action. WaitForNextStage leaves the stage open for a board step.
    /// </summary>
    [Serializable]
    public class ActionElem
    {
        public string Title;
        public List<StatElem> Elems;
        public bool WaitForNextStage;
    }
}
