/*
 * Per-player resources and counters kept as public fields on a component, keyed by PlayerId.
 */
using UnityEngine;

namespace Character
{
    public class CharacterStats: MonoBehaviour
    {
        public int PlayerId;
        
        public int Food;
        public int Gold;
        public int Tree;
        public int Suspicion;
        public int SpawnRate;
        public int EventCount;
    }
}
