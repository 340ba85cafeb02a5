/*
 * Audio cue that plays its clips in turn, one per Play call, and wraps back to the first clip
 * after the last.
 */
using UnityEngine;

namespace Audio
{
    public class AudioCueSeq : AudioCue
    {
        private int index;
        
        public override void Play(AudioSource source)
        {
            if (clips == null || clips.Length == 0) return;

            source.PlayOneShot(clips[index], volume);
            index++;

            if (index >= clips.Length)
            {
                index = 0;
            }
        }
    }
}
