/*
 * Keeps a registry of save strategies and runs all of them or one by type. Only a field strategy
 * is registered, in Start, with the grid as its data source and GameInfo.GameId as its file
 * prefix. The generic calls therefore work after Start, and only for FieldSave.
 */
using Map.Locations.Grid.Locations.Grid;
using Persistent.Strategy;
using UnityEngine;
using Utils;

namespace Persistent
{
    public class SaveManager : Singleton<SaveManager>
    {
        private SaveRegistry saveRegistry = new();
        [SerializeField] private GameInfo gameInfo;

        private GridManager gridManager;

        protected override void Awake()
        {
            base.Awake();
            // Instance finds the GridManager by scene search if that object's own Awake has not
            // run yet.
            gridManager = Singleton<GridManager>.Instance;
        }

        private void Start()
        {
            InitRegistry();
        }

        private void InitRegistry()
        {
            var fieldSave = new FieldSave(gridManager, gameInfo.GameId);
            saveRegistry.Register(fieldSave);
        }

        public void SaveAll()
        {
            foreach (var strategy in saveRegistry.GetAll())
            {
                strategy.SaveData();
            }
        }

        public void LoadAll()
        {
            foreach (var strategy in saveRegistry.GetAll())
            {
                // Strategies without a file are skipped, so loading with no save leaves the grid
                // as it is.
                if (strategy.HasSave())
                    strategy.LoadData();
            }
        }

        public bool HasSave<T>() where T : ISaveStrategy
        {
            // Get returns null for an unregistered type, so T must be a registered strategy type.
            return saveRegistry.Get<T>().HasSave();
        }

        public void SaveData<T>() where T : ISaveStrategy
        {
            saveRegistry.Get<T>().SaveData();
        }

        public void LoadData<T>() where T : ISaveStrategy
        {
            saveRegistry.Get<T>().LoadData();
        }

        public TData GetData<T, TData>() where T : ISaveStrategy
        {
            // Example: GetData<FieldSave, GridData> returns the loaded grid. A TData the strategy
            // does not produce throws InvalidOperationException, and a missing file throws
            // FileNotFoundException.
            if (saveRegistry.Get<T>() is ISaveStrategy<TData> strategy)
                return strategy.GetLoadedData();
            throw new System.InvalidOperationException($"Can't get data of type {typeof(TData)}");
        }
    }
}
