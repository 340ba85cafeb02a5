/*
 * Saves the grid as a flat list with one entry per cell: position, owner, troop count and barrier.
 * On load it rebuilds a GridData from that list in the same order.
 */
using Map.Data;
using Map.Locations.Data;

namespace Persistent.Strategy
{
    public class FieldSave : SaveStrategy<GridData, FieldSaveData>
    {
        /// <summary>
        /// Joined with the game id prefix to form the file name.
        /// </summary>
        public override string FileName => "field";

        public FieldSave(ISavable<GridData> savable, string filePrefix) : base(savable, filePrefix)
        {
        }

        protected override FieldSaveData MapToSave(GridData data)
        {
            var fieldSaveData = new FieldSaveData();
            foreach (var gridLocation in data.gridData)
            {
                // The position is stored as PositionData for JSON and turned back with
                // ToVector2Int on load.
                var element = new FieldDataElement()
                {
                    PlayerId = gridLocation.LocationData.PlayerId,
                    TroopsCount = gridLocation.LocationData.TroopsCount,
                    Barrier = gridLocation.LocationData.Barrier,
                    pos = new PositionData(gridLocation.GridPosition)
                };
                fieldSaveData.fieldData.Add(element);
            }

            return fieldSaveData;
        }

        protected override GridData MapToData(FieldSaveData save)
        {
            var gridData = new GridData();
            foreach (var data in save.fieldData)
            {
                // The nested LocationData initializer has no new, so it sets members on the
                // LocationData the new GridLocationData already holds.
                var gridLocationData = new GridLocationData
                {
                    GridPosition = data.pos.ToVector2Int(),
                    LocationData =
                    {
                        PlayerId = data.PlayerId,
                        TroopsCount = data.TroopsCount,
                        Barrier = data.Barrier
                    }
                };
                gridData.gridData.Add(gridLocationData);
            }

            return gridData;
        }
    }
}
