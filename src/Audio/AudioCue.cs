using Extensions;
using UnityEngine;

namespace Audio
{
    /// <summary>
    /// Asset holding a sound's clips and volume.
    /// </summary>
    [CreateAssetMenu(menuName = "Audio/Audio Cue")]
    public class AudioCue : ScriptableObject
    {
        public AudioClip[] clips;
        public float volume = 1f;

        /// <summary>
        /// Plays one clip picked at random, at volume.
        /// </summary>
        public virtual void Play(AudioSource source)
        {
            source.PlayOneShot(clips.GetRandom(), volume);
        }
    }
}
