/*
 * Binary min-heap of grid cells keyed by integer cost and stored in a list. The parent of i is at
 * (i - 1) / 2 and its children are at 2i + 1 and 2i + 2. Dequeue returns the lowest-cost cell.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Utils
{
    public class MinHeap
    {
        private List<(Vector2Int cell, int cost)> heap = new();
        public int Count => heap.Count;

        /// <summary>
        /// The same cell can be enqueued more than once as separate entries, since an existing cost
        /// is never updated.
        /// </summary>
        public void Enqueue(Vector2Int cell, int cost)
        {
            heap.Add((cell, cost));
            HeapifyUp(heap.Count - 1);
        }

        public Vector2Int Dequeue()
        {
            // Throws ArgumentOutOfRangeException on an empty heap, so callers check Count first.
            var minCell = heap[0].cell;
            // The last entry moves to the root and is sifted down. Example: with costs 2, 5, 3,
            // removing 2 puts 3 at the root.
            heap[0] = heap[heap.Count - 1];
            heap.RemoveAt(heap.Count - 1);
            HeapifyDown(0);
            return minCell;
        }

        private void HeapifyUp(int i)
        {
            while (i > 0)
            {
                var parent = (i - 1) / 2;
                // Stopping on equal costs means ties come out in no fixed order.
                if (heap[parent].cost <= heap[i].cost) break;
                (heap[i], heap[parent]) = (heap[parent], heap[i]);
                i = parent;
            }
        }

        private void HeapifyDown(int i)
        {
            while (true)
            {
                var left = 2 * i + 1;
                var right = 2 * i + 2;
                var smallest = i;

                if (left < heap.Count && heap[left].cost < heap[smallest].cost)
                    smallest = left;
                if (right < heap.Count && heap[right].cost < heap[smallest].cost)
                    smallest = right;

                if (smallest == i) break;
                (heap[i], heap[smallest]) = (heap[smallest], heap[i]);
                i = smallest;
            }
        }
    }
}
