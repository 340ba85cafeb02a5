/*
 * Sizes a list of pooled components to a requested count and shows exactly that many of them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Extensions;
using UnityEngine;

namespace Utils
{
    public static class PoolUtils
    {
        /// <summary>
        /// Instances are created under parent when the pool is short, and none are ever destroyed.
        /// onShow and onHide run only when an object's active state changes. New copies keep the
        /// prefab's active state, so onShow is not called for copies of an active prefab. Example:
        /// a pool of 2 with count 4 creates 2 and shows indices 0 to 3. A later count of 1 hides
        /// indices 1 to 3.
        /// </summary>
        public static void EnsureSize<T>(
            List<T> pool,
            int count,
            T prefab,
            Transform parent = null,
            Action<T> onCreate = null,
            Action<T> onShow = null,
            Action<T> onHide = null)
            where T : MonoBehaviour
        {
            while (pool.Count < count)
            {
                var obj = UnityEngine.Object.Instantiate(prefab, parent);
                onCreate?.Invoke(obj);
                pool.Add(obj);
            }

            for (var i = 0; i < pool.Count; i++)
            {
                var active = i < count;
                if (pool[i].gameObject.activeSelf != active)
                {
                    pool[i].gameObject.SetActive(active);

                    if (active)
                        onShow?.Invoke(pool[i]);
                    else
                        onHide?.Invoke(pool[i]);
                }
            }
        }
    }
}
