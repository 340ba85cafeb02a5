// Stand-in for Unity's Object (UnityEngine); plain C#, no engine.
using System;
using System.Linq;

namespace UnityEngine
{
    public enum FindObjectsInactive { Exclude, Include }

    public enum FindObjectsSortMode { None, InstanceID }

    public class Object
    {
        internal const int Alive = 0, Dying = 1, Dead = 2;
        internal static int nextId;

        internal readonly int id = ++nextId;
        internal int life;
        private string objectName = "";

        public virtual string name
        {
            get => objectName;
            set => objectName = value;
        }

        public override string ToString() => life == Dead ? "null" : $"{name} ({GetType().FullName})";

        public override bool Equals(object other) => ReferenceEquals(this, other);

        public override int GetHashCode() => id;

        public static implicit operator bool(Object o) => (object)o != null && o.life != Dead;

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = !a, bNull = !b;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static T Instantiate<T>(T original) where T : Object =>
            Cloner.Instantiate(original, null, false, default, default);

        public static T Instantiate<T>(T original, Transform parent) where T : Object =>
            Cloner.Instantiate(original, parent, false, default, default);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            Cloner.Instantiate(original, null, true, position, rotation);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent)
            where T : Object =>
            Cloner.Instantiate(original, parent, true, position, rotation);

        /// <summary>
        /// This takes effect at once, unlike Unity, which waits until after the current Update loop
        /// before destroying the object.
        /// </summary>
        public static void Destroy(Object obj) => Engine.Destroy(obj);

        public static void DontDestroyOnLoad(Object target)
        {
            var go = Owner(target);
            if (go && !go.IsAsset)
            {
                go.Root.sceneSlot = SceneManagement.SceneManager.persistent;
            }
        }

        public static T FindFirstObjectByType<T>() where T : Object =>
            (T)Find(typeof(T), false).FirstOrDefault();

        public static T[] FindObjectsByType<T>(FindObjectsSortMode sortMode) where T : Object =>
            Find(typeof(T), false).Cast<T>().ToArray();

        public static T[] FindObjectsByType<T>(FindObjectsInactive findObjectsInactive, FindObjectsSortMode sortMode)
            where T : Object =>
            Find(typeof(T), findObjectsInactive == FindObjectsInactive.Include).Cast<T>().ToArray();

        public static Object[] FindObjectsByType(Type type, FindObjectsInactive findObjectsInactive,
            FindObjectsSortMode sortMode) =>
            Find(type, findObjectsInactive == FindObjectsInactive.Include).ToArray();

        // Live scene objects in creation order, which is also instance id order.
        private static System.Collections.Generic.IEnumerable<Object> Find(Type type, bool inactive) =>
            Engine.objects.Where(o => type.IsInstanceOfType(o) && o.life == Alive && !Owner(o).IsAsset
                && (inactive || Owner(o).activeInHierarchy));

        internal static GameObject Owner(Object o) => o as GameObject ?? (o as Component)?.gameObject;
    }
}
