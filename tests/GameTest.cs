using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Character;
using Example;
using GameLoop;
using Map.Locations.Data;
using Map.Locations.Grid.Locations.Grid;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The engine stand-in is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// Starts the game as `dotnet run --project example` does, in a fresh data folder, and drives it
    /// with the start's typed commands.
    public abstract class GameTest : IDisposable
    {
        protected readonly List<string> Log = new();
        protected readonly string DataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid());

        protected GameTest()
        {
            Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", DataPath);
            Engine.Echo = false;
            Application.logMessageReceived += OnLog;
            Host.Start();
        }

        public void Dispose()
        {
            Application.logMessageReceived -= OnLog;
            Engine.Reset();
            if (Directory.Exists(DataPath)) Directory.Delete(DataPath, true);
        }

        private void OnLog(string condition, string stackTrace, LogType type) => Log.Add(condition);

        /// Runs the typed commands and returns what they printed.
        protected string Run(params string[] lines)
        {
            var output = new StringWriter();
            foreach (var line in lines) Host.Execute(line, output);
            return output.ToString();
        }

        /// The K-th component of class T in the scene, active or not.
        protected static T Get<T>(int k = 0) where T : Object =>
            Object.FindObjectsByType<T>(FindObjectsInactive.Include, FindObjectsSortMode.InstanceID)[k];

        /// A private field's value, as the inspector shows it.
        protected static object Field(object target, string name)
        {
            for (var type = target.GetType(); type != null; type = type.BaseType)
            {
                var field = type.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (field != null) return field.GetValue(target);
            }
            throw new MissingFieldException(target.GetType().Name, name);
        }

        protected static LocationData Cell(int x, int y) => Get<GridManager>().GetLocation(new Vector2Int(x, y));

        protected static CharacterStats Player(int id) => Get<CharacterManager>().GetStatsByPlayerId(id);

        protected static void Place(int x, int y, int playerId, int troops)
        {
            var cell = Get<GridManager>().GetCell(new Vector2Int(x, y));
            cell.Data.PlayerId = playerId;
            cell.Data.TroopsCount = troops;
            cell.View.Refresh();
        }

        protected bool Logged(string text) => Log.Any(line => line.Contains(text));
    }
}
