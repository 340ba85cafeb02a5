/*
 * Adds typed access to loaded data; the out T allows use as a strategy of a less derived type.
 */
namespace Persistent {
    public interface ISaveStrategy<out T> : ISaveStrategy {
        T GetLoadedData();
    }
}
