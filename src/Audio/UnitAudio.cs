using UnityEngine;

namespace Audio
{
    /// <summary>
    /// Walk sound of one unit, beside its UnitAnimation.
    /// </summary>
    public class UnitAudio : MonoBehaviour
    {
        [SerializeField] private AudioClip walk;
        [SerializeField] private AudioClip winterWalk;

        /// <summary>
        /// Plays the walk sound once on the given source, the winter one on snow. A one-shot ends
        /// by itself, so nothing has to stop it when the move ends.
        /// </summary>
        public void SetAudioSource(AudioSource source, bool isWinter)
        {
            source.PlayOneShot(isWinter ? winterWalk : walk);
        }
    }
}
