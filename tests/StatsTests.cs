/*
 * Checks stat changes made through StatsManager: how the on-screen counter animates and the floor
 * each stat is held at. It also covers the suspicion track, with its rewards, its tooltip and the
 * loss at 40. Change applies a StatElem delta to one player's stats, and Lit counts the active
 * line objects on that player's suspicion track.
 */
using System.Linq;
using Actions;
using GameLoop;
using GameLoop.Suspicion;
using TMPro;
using UnityEngine;
using View;
using Xunit;

namespace Tests
{
    public class StatsTests : GameTest
    {
        private static void Change(int player, StatType type, int count) =>
            Get<StatsManager>().UpdateStats(new StatElem { Type = type, Count = count }, Player(player));

        private static int Lit(int player) => Get<SuspicionManager>().lines[player].lines.Count(l => l.activeSelf);

        [Fact]
        public void StatChangeCountsTheViewWithArrowAndPop()
        {
            var food = Get<StatView>();
            var text = (TMP_Text)Field(food, "textMeshProUGUI");
            var down = (RectTransform)Field(Field(food, "arrowView"), "arrowDown");
            // The spawn click costs 2 food, taking player 0 from 10 to 8.
            Run("wait 0.5", "click 2 0", "wait 0.1");
            Assert.Equal(8, Player(0).Food);
            // 0.1 s in, the counter is still counting and reads 9. Its down arrow shows and the
            // text is scaled up.
            Assert.Equal("9", text.text);
            Assert.True(down.gameObject.activeSelf);
            Assert.True(text.transform.localScale.x > 1);
            // After a second it reads 8, hides the arrow, puts it back at (0, -5) and restores
            // scale one.
            Run("wait 1");
            Assert.Equal("8", text.text);
            Assert.False(down.gameObject.activeSelf);
            Assert.Equal(new Vector2(0, -5), down.anchoredPosition);
            Assert.Equal(Vector3.one, text.transform.localScale);
        }

        [Fact]
        public void TwoChangesInOneFrameSettleOnTheSecondValue()
        {
            Run("wait 0.5");
            Change(0, StatType.GOLD, -3);
            Change(0, StatType.SUSPICION, 5); // its reward pays the 3 gold back
            Run("wait 1");
            // The second StatView, the gold counter, must settle on 10, the value after the second
            // change, not on the 7 in between.
            Assert.Equal("10", ((TMP_Text)Field(Get<StatView>(1), "textMeshProUGUI")).text);
        }

        [Theory]
        [InlineData(StatType.FOOD, "Food", 0)]
        [InlineData(StatType.GOLD, "Gold", 0)]
        [InlineData(StatType.TREE, "Tree", 0)]
        [InlineData(StatType.SPAWN_RATE, "SpawnRate", 1)]
        [InlineData(StatType.EVENT_COUNT, "EventCount", 1)]
        public void StatStopsAtItsFloor(StatType type, string stat, int floor)
        {
            // -99 pushes each stat below its floor. Food, gold and tree stop at 0; spawn rate and
            // event count stop at 1.
            Change(0, type, -99);
            Assert.Equal(floor, (int)Field(Player(0), stat));
        }

        [Fact]
        public void SuspicionSlotShowsItsRewardAndTestRaisesThePlayersInTurn()
        {
            var tip = Get<Tooltip>();
            var root = (GameObject)Field(tip, "root");
            // Hovering slot 3 opens the first tooltip with that slot's reward text at (-580, 420).
            // Slot 9 uses the second tooltip at (540, 420).
            Run("enter SusElem#3");
            Assert.True(root.activeSelf);
            Assert.Equal("20: all resources", ((TMP_Text)Field(tip, "text")).text);
            Assert.Equal(new Vector3(-580, 420, 0), root.transform.position);
            Run("exit SusElem#3");
            Assert.False(root.activeSelf);
            Run("enter SusElem#9");
            Assert.Equal(new Vector3(540, 420, 0), ((GameObject)Field(Get<Tooltip>(1), "root")).transform.position);
            // Three Test calls give player 0 10 suspicion and player 1 5. So each call adds 5 to
            // the next player in turn: P0, P1, P0.
            Run("call SuspicionManager Test", "call SuspicionManager Test", "call SuspicionManager Test");
            Assert.Equal((10, 5), (Player(0).Suspicion, Player(1).Suspicion));
            // Reaching 5 pays 3 gold (player 1 goes from 10 to 13). Reaching 10 raises player 0's
            // spawn rate to 2.
            Assert.Equal((13, 2), (Player(1).Gold, Player(0).SpawnRate));
            // One track line is lit per 5 points: 2 lines at 10, 1 line at 5.
            Assert.Equal((2, 1), (Lit(0), Lit(1)));
        }

        [Fact]
        public void SuspicionRewardsComeOncePerPlayerAndFortyLoses()
        {
            var p = Player(1);
            // Going from 0 to 20, back to 0 and to 20 again pays each reward once, as the totals
            // below show.
            Change(1, StatType.SUSPICION, 20);
            Change(1, StatType.SUSPICION, -20);
            Change(1, StatType.SUSPICION, 20);
            Assert.Equal((15, 12, 12, 2, 1), (p.Gold, p.Food, p.Tree, p.SpawnRate, p.EventCount));
            Assert.Equal(4, Lit(1));
            // Player 0's 5-point reward is tracked apart from player 1's, so it still pays: 10 to
            // 13 gold.
            Change(0, StatType.SUSPICION, 5);
            Assert.Equal(13, Player(0).Gold);
            // At 39 the later rewards have raised spawn rate to 3, and event count stays 1.
            Change(1, StatType.SUSPICION, 19);
            Assert.Equal((3, 1), (p.SpawnRate, p.EventCount));
            var game = Get<GameManager>();
            Assert.False(game.endScreen.activeSelf);
            // The fortieth point opens the end screen; player id 1 is named "Player 2".
            Change(1, StatType.SUSPICION, 1);
            Assert.True(game.endScreen.activeSelf);
            Assert.Equal("Player 2 Loses!", game.winMessage.text);
        }
    }
}
