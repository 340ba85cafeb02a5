using System.Collections.Generic;
using UnityEngine;

namespace Map.Locations.Grid
{
    namespace Locations.Grid
    {
        public partial class GridManager
        {
            /// <summary>
            /// A cell's world position: (2,1) with CellSize 1.5 lies at (3,1.5) plus Offset.
            /// </summary>
            public Vector3 GridToWorld(Vector2Int pos)
            {
                return new Vector3(pos.x, pos.y, 0f) * CellSize + Offset;
            }

            /// <summary>
            /// The on-map cells at NeighbourOffsets around pos. sameOwner true keeps the cells of
            /// pos's owner, false those of any other owner; withSelf takes in pos itself.
            /// </summary>
            public List<GridCell> GetNeighbours(Vector2Int pos, bool sameOwner, bool withSelf)
            {
                var playerId = cells[pos].Data.PlayerId;
                var list = new List<GridCell>();

                foreach (var offset in NeighbourOffsets)
                {
                    if (offset == Vector2Int.zero && !withSelf) continue;
                    if (cells.TryGetValue(pos + offset, out var cell) &&
                        (cell.Data.PlayerId == playerId) == sameOwner)
                    {
                        list.Add(cell);
                    }
                }

                return list;
            }
        }
    }
}
