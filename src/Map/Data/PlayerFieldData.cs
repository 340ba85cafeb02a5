/*
 * Serializable data: a saved field as a list of cells with position, owner, troop count and
 * barrier, plus a player's current and previous grid positions.
 */
using System;
using System.Collections.Generic;
using NaughtyAttributes;
using UnityEngine;

namespace Map.Data
{
    [Serializable]
    public class FieldSaveData
    {
        public List<FieldDataElement> fieldData = new List<FieldDataElement>();
    }

    [Serializable]
    public class FieldDataElement
    {
        public Locations.Data.PositionData pos;
        public int PlayerId;
        public int TroopsCount;
        public Locations.Data.BarrierType Barrier;
    }

    [Serializable]
    public class PlayerFieldData
    {
        public Vector2Int previousPos;
        public Vector2Int pos;
    }
}
