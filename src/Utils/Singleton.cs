/*
 * Base for one-per-type components. Instance returns the registered object or finds the first one
 * in the scene. Awake destroys the GameObject of any later duplicate. Each closed type T has its
 * own static instance.
 */
using UnityEngine;

namespace Utils
{
    public abstract class Singleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T _instance;

        /// <summary>
        /// Subclasses return true to keep the object across scene loads.
        /// </summary>
        protected virtual bool IsPersistent => false;
        
        public static T Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = FindFirstObjectByType<T>();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Overrides must call base.Awake. For a duplicate, base.Awake returns early, but the
        /// override's own code still runs after it.
        /// </summary>
        protected virtual void Awake()
        {
            if (_instance != null && _instance != this)
            {
                Destroy(gameObject);
                return;
            }
            
            if (IsPersistent)
            {
                DontDestroyOnLoad(gameObject);
            }
            _instance = this as T;
        }

        protected virtual void OnDestroy()
        {
            // Clears only when this is the registered object, so destroying a duplicate leaves the
            // real instance in place.
            if (_instance == this)
            {
                _instance = null;
            }
        }
    }
}
