// Stand-in for the NaughtyAttributes inspector attributes ReadOnly and Scene; plain C#, no engine.
using System;

namespace NaughtyAttributes
{
    public class ReadOnlyAttribute : Attribute { }

    public class SceneAttribute : Attribute { }
}
