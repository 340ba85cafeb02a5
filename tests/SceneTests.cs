/*
 * Checks scene-level behaviour: audio settings surviving a second start, the escape, p and r keys
 * with the pause menu, and the scene loader's fade. After each typed command the tests read engine
 * state such as Time.timeScale, mixer values and the active scene.
 */
using Audio;
using Example;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using View.Menu;
using Xunit;

namespace Tests
{
    public class SceneTests : GameTest
    {
        [Fact]
        public void SoundSettingsSetTheMixerInDecibelsAndComeBackOnTheNextStart()
        {
            Run("call AudioManager SetMusic 0.1", "call AudioManager SetSound 0.5");
            // Runs the start again in the same data folder, so the slider values must come from
            // what was stored.
            Host.Start();
            var audio = Get<AudioManager>();
            Assert.Equal(0.1f, ((Slider)Field(audio, "musicSlider")).value);
            Assert.Equal(0.5f, ((Slider)Field(audio, "soundSlider")).value);
            var mixer = (AudioMixer)Field(audio, "mixer");
            mixer.GetFloat("MusicVolume", out var music);
            mixer.GetFloat("SoundVolume", out var sound);
            Assert.Equal(-30f, music, 3);
            // Sound at 0.5 matches 20·log10(0.5) ≈ -6.0206 dB; music at 0.1 is expected at -30 dB.
            // Both are checked to three decimal places.
            Assert.Equal(-6.0206f, sound, 3);
        }

        [Fact]
        public void EscapePausesPSlowsAndRestartOrRReloadsTheMap()
        {
            var menu = Get<MenuManager>().pauseMenu;
            // Escape opens the pause menu and stops time (timeScale 0). A second escape closes it
            // and restores 1.
            Run("key escape");
            Assert.True(menu.activeSelf);
            Assert.Equal(0f, Time.timeScale);
            Run("key escape");
            Assert.False(menu.activeSelf);
            Assert.Equal(1f, Time.timeScale);
            // p toggles between a slow scale of 0.001 and 1.
            Run("key p");
            Assert.Equal(0.001f, Time.timeScale);
            Run("key p");
            Assert.Equal(1f, Time.timeScale);
            Place(2, 2, 0, 3);
            // Restart from the paused menu must reset timeScale to 1 and clear the placed stack.
            Assert.DoesNotContain("Exception", Run("call MenuManager Pause", "call MenuManager Restart", "show"));
            Assert.Equal(1f, Time.timeScale);
            Assert.Equal(-1, Cell(2, 2).PlayerId);
            Place(2, 2, 0, 3);
            Assert.DoesNotContain("Exception", Run("key r", "show"));
            Assert.Equal(-1, Cell(2, 2).PlayerId);
            // r pressed while slowed by p also brings timeScale back to 1.
            Run("key p", "key r");
            Assert.Equal(1f, Time.timeScale);
            Run("call MenuManager QuitGame");
            Assert.True(Engine.QuitRequested);
        }

        [Fact]
        public void SceneLoaderFadesOutLoadsTheSceneAndDropsASecondCall()
        {
            // LoadMap called right after LoadBattle still logs its attempt, but the active scene
            // becomes Battle, so only the first load goes through.
            Run("wait 1", "call SceneLoader LoadBattle", "call SceneLoader LoadMap", "wait 0.3");
            Assert.True(Logged("Trying to load scene: Map"));
            // 0.3 s into the fade-out, alpha must lie between 0.3 and 0.9.
            Assert.InRange(Get<CanvasGroup>().alpha, 0.3f, 0.9f);
            Run("wait 0.5");
            Assert.Equal("Battle", SceneManager.GetActiveScene().name);
            FadesIn("Battle");
            Run("call SceneLoader LoadMap", "wait 0.6");
            Assert.Equal("Map", SceneManager.GetActiveScene().name);
            FadesIn("Map");
        }

        // The loaded scene's own fade still covers it, then clears over its 0.5 s.
        private void FadesIn(string scene)
        {
            var fade = Get<CanvasGroup>();
            // The first CanvasGroup found must belong to the newly loaded scene.
            Assert.Equal(scene, fade.gameObject.scene.name);
            Assert.True(fade.alpha > 0 && fade.blocksRaycasts);
            Run("wait 0.5");
            Assert.Equal((0f, false), (fade.alpha, fade.blocksRaycasts));
        }
    }
}
