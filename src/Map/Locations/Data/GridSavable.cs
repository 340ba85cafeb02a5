/*
 * Serializable grid state: each cell's owner, troops and barrier, a list that pairs positions with
 * that state for saving, and a plain x/y position type that converts to Vector2Int.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Map.Locations.Data
{
    [Serializable]
    public class LocationData
    {
        public int TroopsCount;
        public BarrierType Barrier;
        /// <summary>
        /// -1 marks a cell with no owner. Clear returns the cell to this state, and the grid's path
        /// checks treat -1 as free.
        /// </summary>
        public int PlayerId = -1;
        
        public void Clear()
        {
            PlayerId = -1;
            TroopsCount = 0;
            Barrier = BarrierType.None;
        }
    }

    [Serializable]
    public class GridData
    {
        public List<GridLocationData> gridData = new List<GridLocationData>();
    }

    [Serializable]
    public class GridLocationData
    {
        public Vector2Int GridPosition;
        public LocationData LocationData = new LocationData();
    }

    [Serializable]
    public class PositionData
    {
        public int x;
        public int y;
        
        public PositionData() {}
        
        public PositionData(Vector2Int pos)
        {
            this.x = pos.x;
            this.y = pos.y;
        }
        
        public Vector2Int ToVector2Int() => new Vector2Int(x, y);
    }
}
