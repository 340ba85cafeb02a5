// Stand-in for Unity's GameObject (UnityEngine); plain C#, no engine.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new();
        internal Scene sceneSlot; // only read on root objects; default (no scene) marks a prefab asset
        internal bool active = true;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            sceneSlot = SceneManager.active;
            Engine.objects.Add(this);
            transform = new Transform();
            Attach(transform);
            foreach (var type in components)
            {
                AddComponent(type);
            }
        }

        public Transform transform { get; internal set; }

        public GameObject gameObject => this;

        public bool activeSelf => active;

        public bool activeInHierarchy => life != Dead && !IsAsset && ActiveChain;

        public Scene scene => Root.sceneSlot;

        internal GameObject Root => transform.parent ? transform.parent.gameObject.Root : this;

        internal bool IsAsset => !Root.sceneSlot.IsValid();

        // Active by its own and its parents' flags, whether or not it is an asset.
        internal bool ActiveChain => active && (!transform.parent || transform.parent.gameObject.ActiveChain);

        public void SetActive(bool value)
        {
            if (active == value || life != Alive)
            {
                // A destroyed object is ignored without an error, unlike Unity, which throws a
                // MissingReferenceException.
                return;
            }
            active = value;
            Engine.RefreshTree(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type componentType)
        {
            if (componentType == typeof(RectTransform))
            {
                return transform as RectTransform ?? transform.ToRect();
            }
            var component = (Component)Activator.CreateInstance(componentType, true);
            Attach(component);
            if (component is MonoBehaviour behaviour)
            {
                Engine.Refresh(new[] { behaviour });
            }
            return component;
        }

        internal void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            Engine.objects.Add(component);
        }

        /// <summary>
        /// A destroyed object reports no components, unlike Unity, which throws a
        /// MissingReferenceException instead.
        /// </summary>
        private IEnumerable<Component> Live => life == Dead ? Enumerable.Empty<Component>() : components;

        public T GetComponent<T>() => Live.OfType<T>().FirstOrDefault();

        public Component GetComponent(Type type) => Live.FirstOrDefault(type.IsInstanceOfType);

        public bool TryGetComponent<T>(out T component)
        {
            component = GetComponent<T>();
            return component != null;
        }

        public T[] GetComponents<T>() => Live.OfType<T>().ToArray();

        public T GetComponentInChildren<T>(bool includeInactive = false) =>
            InChildren(includeInactive).OfType<T>().FirstOrDefault();

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) =>
            InChildren(includeInactive).OfType<T>().ToArray();

        public T GetComponentInParent<T>()
        {
            for (var t = transform; t; t = t.parent)
            {
                if (t.gameObject.ActiveChain && t.gameObject.GetComponent<T>() is T found)
                {
                    return found;
                }
            }
            return default;
        }

        // This object and its descendants, depth first.
        internal IEnumerable<GameObject> Tree() =>
            transform.children.ToArray().SelectMany(c => c.gameObject.Tree()).Prepend(this);

        private IEnumerable<Component> InChildren(bool includeInactive) =>
            Tree().Where(g => includeInactive || g.ActiveChain).SelectMany(g => g.Live);
    }
}
