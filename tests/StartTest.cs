using GameLoop;
using UnityEngine;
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
            Assert.True(fade.alpha > 0.5f);
            var shown = Run("wait 1", "show");
            Assert.Contains("scene Map", shown);
            Assert.Equal((0f, false), (fade.alpha, fade.blocksRaycasts));
            Assert.True(Get<MainMenu>().menu.activeSelf);
        }
    }
}
