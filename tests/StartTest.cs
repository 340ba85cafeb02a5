/*
 * Checks the start: the Map scene loads at once and then fades in to show the main menu. It also
 * checks that DontDestroyOnLoad keeps the first of two such objects across a reload and destroys
 * the second.
 */
using GameLoop;
using UnityEngine;
using Utils;
using Xunit;

namespace Tests
{
    public class StartTest : GameTest
    {
        [Fact]
        public void StartLoadsTheMapWithNoFadeOutThenFadesInAndShowsTheMainMenu()
        {
            // A fade-out (0.5 s) before the load would put the Map later.
            Assert.True(Time.time < 0.5f);
            var fade = Get<CanvasGroup>();
            Assert.Equal("Map", fade.gameObject.scene.name);
            // Right after the start, the fade still covers most of the screen.
            Assert.True(fade.alpha > 0.5f);
            var shown = Run("wait 1", "show");
            Assert.Contains("scene Map", shown);
            Assert.Equal((0f, false), (fade.alpha, fade.blocksRaycasts));
            Assert.True(Get<MainMenu>().menu.activeSelf);
        }

        [Fact]
        public void DontDestroyOnLoadKeepsTheFirstAcrossALoadAndDropsATwin()
        {
            var kept = new GameObject("Kept").AddComponent<DontDestroyOnLoad>();
            var twin = new GameObject("Twin").AddComponent<DontDestroyOnLoad>();
            Run("key r");
            // Unity objects compare false once destroyed, so this passes only if kept survives the
            // r reload and twin is gone.
            Assert.True(kept && !twin);
        }
    }
}
