/*
 * Base for saving one object as a JSON file. SaveData pulls data from Savable, maps it to a
 * serializable save type and writes it. LoadData reads the file, maps it back and hands it to
 * Savable. Subclasses supply only the file name and the two mappings.
 */
using System.IO;
using UnityEngine;

namespace Persistent
{
    public abstract class SaveStrategy<TData, TSave> : ISaveStrategy<TData>
    {
        public ISavable<TData> Savable;
        public string FilePrefix;
        public abstract string FileName { get; }

        protected SaveStrategy(ISavable<TData> savable, string filePrefix)
        {
            Savable = savable;
            FilePrefix = filePrefix;
        }

        public bool HasSave()
        {
            return File.Exists(GetSavePath());
        }

        public void SaveData()
        {
            var data = Savable.SaveData();
            var save = MapToSave(data);
            SaveJson(save);
        }

        public void LoadData()
        {
            var data = GetLoadedData();
            Savable.LoadData(data);
        }

        public TData GetLoadedData()
        {
            // Loading without a file throws rather than returning empty data.
            if (!HasSave())
                throw new FileNotFoundException($"No data in {GetSavePath()}");
            var data = LoadJson();
            return MapToData(data);
        }

        protected abstract TSave MapToSave(TData data);
        protected abstract TData MapToData(TSave save);

        private TSave LoadJson()
        {
            var json = File.ReadAllText(GetSavePath());
            // JsonUtility fills only public or SerializeField fields of a serializable type, so
            // TSave must be laid out that way.
            return JsonUtility.FromJson<TSave>(json);
        }

        private void SaveJson(TSave data)
        {
            var json = JsonUtility.ToJson(data, true);
            // Overwrites any earlier save for the same path.
            File.WriteAllText(GetSavePath(), json);
        }

        private string GetSavePath()
        {
            // Example: prefix "g1" and FileName "field" give "g1-field" inside Unity's persistent
            // data folder.
            string fileName = FilePrefix + "-" + FileName;
            return Path.Combine(Application.persistentDataPath, fileName);
        }
    }
}
