/*
 * Grid cell component that holds its location data, grid position, view and highlight. GridRow is
 * a serializable list of positions.
 */
using System.Collections.Generic;
using Map.Locations.Data;
using UnityEngine;
using View;

namespace Map.Locations.Grid
{
    public class GridCell : MonoBehaviour
    {
        public LocationData Data;
        public Vector2Int gridPos;
        
        public GridView View;
        public Highlight Highlight;
    }
    
    [System.Serializable]
    public class GridRow
    {
        public List<Vector2Int> cells;
    }
}
