/*
 * Fires the animator's OpenGates trigger, using a parameter hash that is computed once and cached
 * in a static field.
 */
using UnityEngine;

namespace Animations
{
    public class AnimationController : MonoBehaviour
    {
        [SerializeField] private Animator animator;
        private static readonly int Gates = Animator.StringToHash("OpenGates");
        
        public void OpenGates()
        {
            animator.SetTrigger(Gates);
        }
    }
}
