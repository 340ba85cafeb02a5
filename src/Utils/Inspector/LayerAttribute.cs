/*
 * Marker attribute with no members, derived from PropertyAttribute so it can be placed on
 * serialized fields.
 */
using UnityEngine;

namespace Utils.Inspector
{
    public class LayerAttribute : PropertyAttribute
    {
        
    }
}
