/*
 * Contract for types that export their state as a T and restore it from one.
 */
namespace Persistent {
    public interface ISavable<T> {
        T SaveData();
        void LoadData(T data);
    }
}
