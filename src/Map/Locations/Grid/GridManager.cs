/*
 * Singleton that builds a MapSize grid of cell objects, keeps them in a dictionary by grid
 * position and answers queries about them. Start builds the cells, and LoadData reuses them and
 * puts saved data on each saved position. SaveData collects the data of each cell that has any.
 * Placing data refreshes the cell's view, but SetTroops and AddBarrier do not. Move checks need
 * both ends on the map with data, and the target must be free of barriers and unowned or owned by
 * the mover.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Map.Locations.Data;
using Persistent;
using UnityEngine;
using Utils;

namespace Map.Locations.Grid
{
    namespace Locations.Grid
    {
        public partial class GridManager : Singleton<GridManager>, ISavable<GridData>
        {
            /// <summary>
            /// Cells span x from 0 to MapSize.x-1 and y from 0 to MapSize.y-1, and InitGrid builds
            /// mapBound from this size.
            /// </summary>
            [SerializeField] private Vector2Int MapSize;
            [SerializeField] private Vector3 Offset;
            [SerializeField] private GridCell cellPrefab;
            [SerializeField] private float CellSize = 1f;

            private RectInt mapBound;

            /// <summary>
            /// BuildGrid fills this once with every position on the map, and lookups through
            /// cells[pos] throw for any position it lacks.
            /// </summary>
            private readonly Dictionary<Vector2Int, GridCell> cells = new();

            private static readonly Vector2Int[] NeighbourOffsets =
            {
                Vector2Int.zero,
                Vector2Int.up,
                Vector2Int.down,
                Vector2Int.left,
                Vector2Int.right,
                new Vector2Int(1, 1),
                new Vector2Int(1, -1),
                new Vector2Int(-1, 1),
                new Vector2Int(-1, -1)
            };

            private void Start()
            {
                InitGrid();
            }

            public GridData SaveData()
            {
                var d = new GridData();

                foreach (var kv in cells)
                {
                    // The saved entry refers to the cell's own LocationData object, not a copy, so
                    // it reflects later changes until it is serialized.
                    if (kv.Value.Data != null)
                    {
                        var loc = new GridLocationData()
                        {
                            GridPosition = kv.Key,
                            LocationData = kv.Value.Data,
                        };
                    
                        d.gridData.Add(loc);
                    }
                }

                return d;
            }

            public void LoadData(GridData data)
            {
                // Builds cells only when none exist yet, so loading before or after Start leaves a
                // single set. Cells missing from the save keep their current data.
                InitGrid();

                foreach (var locationCardData in data.gridData)
                {
                    // Indexes cells directly, so a saved position outside the map throws
                    // KeyNotFoundException.
                    PlaceLocation(locationCardData.GridPosition, locationCardData.LocationData);
                }
            }

            private void InitGrid()
            {
                mapBound = new RectInt(0, 0, MapSize.x, MapSize.y);
                // A later call (LoadData) keeps the built cells instead of adding a second set.
                if (cells.Count > 0) return;
                BuildGrid();   
            }

            private void BuildGrid()
            {
                for (int x = 0; x < MapSize.x; x++)
                {
                    for (int y = 0; y < MapSize.y; y++)
                    {
                        var pos = new Vector2Int(x, y);
                        var cell = Instantiate(cellPrefab, GridToWorld(pos), Quaternion.identity, transform);
                        cell.gridPos = pos;
                        cells[pos] = cell;
                    }
                }
            }

            /// <summary>
            /// Walks x in the outer loop and y in the inner loop, so a 2 by 3 map gives (0,0),
            /// (0,1), (0,2), (1,0), (1,1), (1,2).
            /// </summary>
            public List<Vector2Int> GetCells()
            {
                List<Vector2Int> list = new List<Vector2Int>();
                
                for (int x = 0; x < MapSize.x; x++)
                {
                    for (int y = 0; y < MapSize.y; y++)
                    {
                        var pos = new Vector2Int(x, y);
                        list.Add(pos);
                    }
                }

                return list;
            }
            
            /// <summary>
            /// Uses the same order as GetCells. Called before the grid is built, it throws because
            /// cells has no entry for (0,0).
            /// </summary>
            public List<GridCell> GetGridCells()
            {
                List<GridCell> list = new List<GridCell>();
                
                for (int x = 0; x < MapSize.x; x++)
                {
                    for (int y = 0; y < MapSize.y; y++)
                    {
                        var pos = new Vector2Int(x, y);
                        list.Add(cells[pos]);
                    }
                }

                return list;
            }

            public LocationData GetLocation(Vector2Int pos)
            {
                return cells.GetValueOrDefault(pos)?.Data;
            }

            public GridCell GetCell(Vector2Int pos)
            {
                return cells.GetValueOrDefault(pos);
            }

            /// <summary>
            /// Throws for positions off the grid and, unlike PlaceLocation, does not refresh the
            /// view.
            /// </summary>
            public void SetTroops(Vector2Int pos, int troopCount)
            {
                cells[pos].Data.TroopsCount = troopCount;
            }
            
            public void AddBarrier(Vector2Int pos, BarrierType barrierType)
            {
                cells[pos].Data.Barrier = barrierType;
            }
            
            public void PlaceLocation(Vector2Int pos, LocationData data)
            {
                cells[pos].Data = data;
                UpdateVisual(pos, cells[pos].Data);    
            }
            
            private void UpdateVisual(Vector2Int pos, LocationData locationCardData)
            {
                cells[pos].View.Refresh();
            }

            /// <summary>
            /// RectInt.Contains excludes the upper edges, so with MapSize 5 by 5 only x and y from
            /// 0 to 4 pass, and the cell's data must also be non-null.
            /// </summary>
            private bool LocationExists(Vector2Int pos)
            {
                return mapBound.Contains(pos) && GetLocation(pos) != null;
            }
            
            /// <summary>
            /// The from cell only needs to exist with data: neither its owner nor the distance
            /// between the cells is checked here.
            /// </summary>
            public bool CanMoveTroops(Vector2Int from, Vector2Int to, int playerId)
            {
                return LocationExists(from) &&
                       LocationExists(to) &&
                       HasPath(to, playerId);
            }

            /// <summary>
            /// A cell is enterable with no barrier and an owner of -1 or this player; e.g. for
            /// player 1, a cell owned by 0 or holding any barrier gives false, as does a position
            /// off the grid.
            /// </summary>
            public bool HasPath(Vector2Int to, int playerId)
            {
                if (cells.TryGetValue(to, out var cell))
                {
                    return cell.Data.Barrier == BarrierType.None && 
                           (cell.Data.PlayerId == -1 || cell.Data.PlayerId == playerId);
                }

                return false;
            }
        }
    }
}
