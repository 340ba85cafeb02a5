// Stand-in for Unity's AudioClip, AudioSource and AudioMixer (UnityEngine, UnityEngine.Audio): prints what would sound; plain C#, no engine.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            // Stays true until Stop; Unity clears it when the clip ends.
            isPlaying = true;
            Debug.Log($"AudioSource {name}: play {clip?.name}");
        }

        public void Stop()
        {
            isPlaying = false;
            Debug.Log($"AudioSource {name}: stop");
        }

        public void PlayOneShot(AudioClip clip) => PlayOneShot(clip, 1);
        public void PlayOneShot(AudioClip clip, float volumeScale) =>
            Debug.Log(FormattableString.Invariant($"AudioSource {name}: one shot {clip?.name} x{volumeScale}"));
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        private readonly Dictionary<string, float> values = new();

        public bool SetFloat(string param, float value)
        {
            values[param] = value;
            Debug.Log(FormattableString.Invariant($"AudioMixer {name}: {param} = {value}"));
            // Unity returns false for a parameter the mixer does not expose.
            return true;
        }

        public bool GetFloat(string param, out float value) => values.TryGetValue(param, out value);
    }
}
