/*
 * Width-by-height grid of ints stored row by row in a serializable list, with y = 0 on the last
 * stored row, so y counts up from the bottom.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Utils.Inspector
{
    [System.Serializable]
    public class IntGrid : IEnumerable<int>
    {
        public List<int> data = new List<int>();
        public int width, height;

        public void Init(int width, int height)
        {
            this.width = width;
            this.height = height;
            var size = width * height;
            data = new List<int>(size);
            for (int i = 0; i < size; i++)
                data.Add(0);
        }

        public int Get(int x, int y)
        {
            // Example: with width 3 and height 2, (1, 0) gives row 1 and index 4.
            var row = height - 1 - y;
            var element = row * width + x;
            // An out-of-range index reads as 0 here, while Set throws.
            return data.ElementAtOrDefault(element);
        }

        public void Set(int x, int y, int value)
        {
            var row = height - 1 - y;
            var element = row * width + x;
            data[element] = value;
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
        public IEnumerator<int> GetEnumerator() => data.GetEnumerator();

        public void Clear()
        {
            // Refills the grid with zeros at its current size.
            Init(width, height);
        }

        public bool IsEmpty()
        {
            // True only when the grid has no cells, not when every cell is zero.
            return data.Count == 0;
        }
    }
}
