/*
 * Checks small helpers: hints hidden on click, the salute sound, EventBus delivery, UI snapping
 * and text templates. PureUtilsTests covers GetRandom, IntGrid and MinHeap. It does not derive
 * from GameTest, so it starts no game.
 */
using System;
using System.Collections.Generic;
using Battle.Events;
using Extensions;
using GameLoop;
using UnityEngine;
using Utils;
using Utils.Inspector;
using View;
using Xunit;

namespace Tests
{
    public class UtilsTests : GameTest
    {
        [Fact]
        public void ClickHidesTheHintAndSalutesPlayOneOfTheirClips()
        {
            Run("click DisableOnClick", "call SalutesAudio PlayRandom");
            Assert.False(Get<DisableOnClick>().gameObject.activeSelf);
            // The log line only shows that a clip played through the SaluteSound source; which
            // clip it was is random.
            Assert.True(Logged("AudioSource SaluteSound: one shot salute "));
        }

        [Fact]
        public void EventBusDeliversByExactTypeUntilUnsubscribed()
        {
            var bus = Get<EventBus>();
            var got = new List<object>();
            // The delegate is kept so that the same one can be unsubscribed.
            Action<MoveEndEvent> handler = got.Add;
            bus.Subscribe(handler);
            // A handler for object receives nothing, because delivery matches the published type
            // exactly, not its base types.
            bus.Subscribe<object>(got.Add);
            var first = new MoveEndEvent();
            bus.Publish(first);
            bus.Unsubscribe(handler);
            bus.Publish(new MoveEndEvent());
            // Only the first event arrives, once, through the MoveEndEvent handler.
            Assert.Equal(new object[] { first }, got);
        }

        [Fact]
        public void SnapToParentWithSaveSizeKeepsAStretchedChildsRealSize()
        {
            var panel = new GameObject("Panel").AddComponent<RectTransform>();
            panel.sizeDelta = new Vector2(200, 100);
            var child = new GameObject("Icon").AddComponent<RectTransform>();
            child.SetParent(panel, false);
            child.anchorMin = Vector2.zero;
            child.anchorMax = Vector2.one;
            child.sizeDelta = new Vector2(-20, -20);
            // The child is stretched over the 200×100 parent with a -20 size delta, so its real
            // size is 180×80. With the save-size flag set, that size becomes its sizeDelta after
            // snapping.
            UIUtils.SnapToParent(child, new GameObject("Slot").AddComponent<RectTransform>(), true);
            Assert.Equal(new Vector2(180, 80), child.sizeDelta);
        }

        [Fact]
        public void TemplateReplacesKnownTokensAndDropsUnknownOnes()
        {
            // {player} becomes "Player", {food} becomes a sprite tag, and {gold} is dropped.
            Assert.Equal("Player<sprite name=food> has !", Get<TextTemplateManager>().GetModifiedString("{player}{food} has {gold}!"));
        }
    }

    public class PureUtilsTests
    {
        [Fact]
        public void GetRandomThrowsOnAnEmptyOrNullList()
        {
            Assert.Throws<InvalidOperationException>(() => new List<int>().GetRandom());
            Assert.Throws<InvalidOperationException>(() => new List<int>().GetRandom(new System.Random(1)));
            // A null list throws the same exception as an empty one, with or without a Random.
            Assert.Throws<InvalidOperationException>(() => ((List<int>)null).GetRandom());
            Assert.Throws<InvalidOperationException>(() => ((List<int>)null).GetRandom(new System.Random(1)));
        }

        [Fact]
        public void IntGridFlipsRowsAndReadsZeroPastTheEnd()
        {
            var grid = new IntGrid();
            grid.Init(3, 2);
            grid.Set(0, 0, 5);
            grid.Set(2, 1, 7);
            // With width 3 and height 2, row y = 1 is stored first, so (2, 1) lands at index 2 and
            // (0, 0) at index 3.
            Assert.Equal(new[] { 0, 0, 7, 5, 0, 0 }, grid.data);
            Assert.Equal(5, grid.Get(0, 0));
            // (0, -1) maps to index 6, past the end of the six items, and reads 0 instead of
            // throwing.
            Assert.Equal(0, grid.Get(0, -1));
        }

        [Fact]
        public void MinHeapDequeuesTheCheapestFirst()
        {
            var heap = new MinHeap();
            foreach (var cost in new[] { 5, 1, 4, 0, 3, 6, 2 })
                heap.Enqueue(new Vector2Int(cost, 0), cost);
            var order = new List<int>();
            while (heap.Count > 0)
                order.Add(heap.Dequeue().x);
            Assert.Equal(new[] { 0, 1, 2, 3, 4, 5, 6 }, order);
        }
    }
}
