/*
 * Untyped save contract with methods to check for a save, save and load, none taking arguments.
 */
namespace Persistent {
    public interface ISaveStrategy {
        bool HasSave();
        void SaveData();
        void LoadData();
    }
}
