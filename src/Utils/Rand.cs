/*
 * Coin-flip and chance-based booleans drawn from Unity's Random.value.
 */
using UnityEngine;

namespace Utils
{
    public static class Rand
    {
        public static bool Bool()
        {
            return Random.value > 0.5f;
        }

        public static bool Bool(float chance)
        {
            return Random.value < chance;
        }
    }
}
