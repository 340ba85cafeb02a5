/*
 * Checks visual parts: cell highlight sprites on hover, the font switcher, cloud scrolling and
 * parallax layers, the card glow material and the action report in the log. Highlight and Sprite
 * read a grid cell's highlight and its sprite name, which is null when the renderer has no sprite.
 */
using System.Collections.Generic;
using System.Linq;
using Backgrounds;
using Backgrounds.Parallax;
using DefaultNamespace;
using Map.Locations.Grid.Locations.Grid;
using Map.View.Cards.Animations;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class ViewTests : GameTest
    {
        private static Map.Locations.Grid.Highlight Highlight(int x, int y) =>
            Get<GridManager>().GetCell(new Vector2Int(x, y)).Highlight;

        private static string Sprite(int x, int y) => Highlight(x, y).GetComponent<SpriteRenderer>().sprite?.name;

        [Fact]
        public void HoverSwapsOnlyANormalHighlight()
        {
            // Hover turns a lit row cell's sprite to "hover".
            Run("enter 2 0");
            Assert.Equal("hover", Sprite(2, 0));
            Run("exit 2 0", "enter 2 3");
            // Exit restores "lit", and the unlit cell at (2, 3) stays without a sprite while
            // hovered.
            Assert.Equal("lit", Sprite(2, 0));
            Assert.Null(Sprite(2, 3));
            Highlight(1, 0).EnableBattleHighlight();
            // A battle highlight keeps its sprite under hover.
            Run("enter 1 0");
            Assert.Equal("battle", Sprite(1, 0));
        }

        [Fact]
        public void EnterShowsTheNextFontAndWraps()
        {
            var text = (TMP_Text)Field(Get<FontSwitcher>(), "text");
            // Enter cycles fonts: one press gives Serif, and two more pass Pixel and wrap back to
            // Sans.
            Run("key enter");
            Assert.Equal("Serif", text.font.name);
            Run("key enter", "key enter");
            Assert.Equal("Sans", text.font.name);
            Assert.True(Logged("Font changed: Pixel"));
        }

        [Fact]
        public void CloudsScrollAndParallaxLayersFollowTheCameraWithinBounds()
        {
            var clouds = Get<CloudScroll>().GetComponent<SpriteRenderer>();
            var block = new MaterialPropertyBlock();
            clouds.GetPropertyBlock(block);
            // The starting offset and time are read first, so only the change is compared.
            var (start, time) = (block.GetVector("_Offset").x, Time.time);
            var layers = ((List<ParallaxLayer>)Field(Get<ParallaxController>(), "layers")).Select(l => l.layer).ToArray();
            var far = layers[0].position;
            var near = layers[1].position;
            Run("camera 30 -20", "wait 1");
            clouds.GetPropertyBlock(block);
            // The cloud offset moves 0.05 per second of elapsed time, checked to four decimals.
            Assert.Equal(0.05f * (Time.time - time), block.GetVector("_Offset").x - start, 4);
            // For a camera move of (30, -20), the far layer moves (1.2, -1), ratios 0.04 and 0.05.
            // The near layer moves (3, -2.5), ratios 0.1 and 0.125.
            Assert.Equal(far + new Vector3(1.2f, -1f, 0), layers[0].position);
            Assert.Equal(near + new Vector3(3f, -2.5f, 0), layers[1].position);
        }

        [Fact]
        public void CardGlowTakesHoverAndPlayableValuesAndEachCardGetsItsOwnSeed()
        {
            Run(BattleTests.Opening);
            var glow = ((Image)Field(Get<CardGlowController>(), "glowImage")).material;
            // Enable and Disable set shimmer speed to 3 and 1; SetPlayable 1 and 0 set glow
            // strength to 1.5 and 0.1.
            Run("call CardGlowController Enable");
            Assert.Equal(3f, glow.GetFloat("_ShimmerSpeed"));
            Run("call CardGlowController Disable");
            Assert.Equal(1f, glow.GetFloat("_ShimmerSpeed"));
            Run("call CardGlowController SetPlayable 1");
            Assert.Equal(1.5f, glow.GetFloat("_GlowStrength"));
            Run("call CardGlowController SetPlayable 0");
            Assert.Equal(0.1f, glow.GetFloat("_GlowStrength"));
            var seeds = Object.FindObjectsByType<CardParticlesSeed>(FindObjectsSortMode.None)
                .Select(p => p.GetComponent<Image>().material.GetFloat("_Seed")).Distinct();
            // The seeds read from every CardParticlesSeed image must contain exactly two distinct
            // values.
            Assert.Equal(2, seeds.Count());
            Assert.True(Logged("New: card LoseMoney"));
        }

        [Fact]
        public void ActionReportLogsCountsTotalsAndSpawnRateTitles()
        {
            // The report is found by its first line, and that line and the 15 after it are
            // compared in order.
            var from = Log.IndexOf("LoseMoney 1");
            Assert.Equal(new[]
            {
                "LoseMoney 1", "LoseFood 1", "Feed the recruits", "Barrier 1", "Troops 1", "SUSPICION: 10", "SPAWN_RATE: 1",
                "BARRIER: 1", "MUSHROOM: 1", "MOVE: 1", "KILL: 1", "EVENT_COUNT: 1", "decrease ------", "GOLD: -9",
                "FOOD: -11", "TREE: -14"
            }, Log.Skip(from).Take(16));
        }
    }
}
