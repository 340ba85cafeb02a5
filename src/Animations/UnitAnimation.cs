/*
 * Drives a unit's Animator: Walk sets the Direction float and turns the Walk bool on, and Idle
 * turns the bool off.
 */
using UnityEngine;

namespace Animations
{
    public class UnitAnimation : MonoBehaviour
    {
        [SerializeField] private Animator animator;
        private static readonly int WalkValue = Animator.StringToHash("Walk");
        private static readonly int DirectionValue = Animator.StringToHash("Direction");

        public void Walk(Vector3 direction)
        {
            // Only the y part is passed, so a purely horizontal direction gives Direction 0.
            animator.SetFloat(DirectionValue, direction.y);
            animator.SetBool(WalkValue, true);
        }

        public void Idle()
        {
            animator.SetBool(WalkValue, false);
        }
    }
}
