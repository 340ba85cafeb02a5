/*
 * Plays one clip, picked at random from the list, as a one-shot on the given source. GetRandom
 * throws if the list is empty.
 */
using System.Collections.Generic;
using Extensions;
using UnityEngine;

namespace Audio
{
    public class SalutesAudio : MonoBehaviour
    {
        [SerializeField] private List<AudioClip> AudioClips;
        [SerializeField] private AudioSource audioSource;

        public void PlayRandom()
        {
            audioSource.PlayOneShot(AudioClips.GetRandom());
        }
    }
}
