// Stand-in for Cinemachine's CinemachineConfiner2D (Unity.Cinemachine); plain C#, no engine.
using UnityEngine;

namespace Unity.Cinemachine
{
    public class CinemachineConfiner2D : MonoBehaviour
    {
        public Collider2D BoundingShape2D;
    }
}
