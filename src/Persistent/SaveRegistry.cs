/*
 * Maps each strategy's concrete runtime type to one instance.
 */
using System.Collections.Generic;

namespace Persistent
{
    public class SaveRegistry
    {
        private readonly Dictionary<System.Type, ISaveStrategy> strategies = new();

        public void Register(ISaveStrategy strategy)
        {
            // Registering a second strategy of the same type replaces the first.
            strategies[strategy.GetType()] = strategy;
        }

        public T Get<T>() where T : ISaveStrategy
        {
            // Lookup uses the exact type, so asking for a base class or interface finds nothing
            // and returns null.
            return strategies.TryGetValue(typeof(T), out var strategy) ? (T)strategy : default;
        }

        public IEnumerable<ISaveStrategy> GetAll() => strategies.Values;
    }
}
