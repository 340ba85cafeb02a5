/*
 * Plays a randomly chosen audio cue through one source and logs the name of that cue's first clip.
 */
using System.Collections.Generic;
using Extensions;
using UnityEngine;

namespace Audio
{
    public class BattleAudio : MonoBehaviour
    {
        [SerializeField] private List<AudioCue> audioCues;
        [SerializeField] private AudioSource audioSource;

        public void Play()
        {
            var audioCue = audioCues.GetRandom();
            print(audioCue.clips[0].name);
            
            audioCue.Play(audioSource);
        }
    }
}
