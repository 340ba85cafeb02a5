/*
 * Links two sliders to music and sound volume. On Start it reads the saved values from PlayerPrefs
 * (default 1), puts them on the sliders and applies them. SetMusic and SetSound convert a linear
 * value to mixer decibels and save it at once.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

namespace Audio
{
    public class AudioManager : MonoBehaviour
    {
        [SerializeField] private AudioMixer mixer;
        [SerializeField] private Slider musicSlider;
        [SerializeField] private Slider soundSlider;
        [SerializeField] private AudioSource music;
        [SerializeField] private float coef = 20f;
        [SerializeField] private float volumeOffset = -10f;
        
        private void Start()
        {
            float savedMusic = PlayerPrefs.GetFloat("MusicVolume", 1f);
            float savedSound = PlayerPrefs.GetFloat("SoundVolume", 1f);

            musicSlider.value = savedMusic;
            soundSlider.value = savedSound;
            
            SetMusic(savedMusic);
            SetSound(savedSound);
        }
        
        public void PlayMusic()
        {
            music.Play(); 
        }

        public void SetMusic(float value)
        {
            // Decibels are log10(value) times coef plus volumeOffset, so with the defaults a value
            // of 1 gives -10 and 0.1 gives -30.
            mixer.SetFloat("MusicVolume", Mathf.Log10(value) * coef + volumeOffset);
            
            PlayerPrefs.SetFloat("MusicVolume", value);
            PlayerPrefs.Save();
        }

        public void SetSound(float value)
        {
            // Sound uses no offset, so 1 gives 0 dB and 0.1 gives -20.
            mixer.SetFloat("SoundVolume", Mathf.Log10(value) * coef);
            
            PlayerPrefs.SetFloat("SoundVolume", value);
            PlayerPrefs.Save();
        }
    }
}
