// Example start (plays the engine's part): helpers that make objects and set serialized fields as a scene file does.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Example
{
    /// <summary>
    /// Reflection helpers that create GameObjects, components and assets and then fill their fields
    /// by name, so that code-built scenes get the values a scene file would give.
    /// </summary>
    internal static class Build
    {
        /// <summary>
        /// DeclaredOnly limits each lookup to a single class; Field walks BaseType itself, which is
        /// how it reaches private fields declared in base classes.
        /// </summary>
        private const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        /// <summary>
        /// Creates a GameObject, optionally parented without keeping its world position, and
        /// deactivates it when asked. Deactivation happens after parenting.
        /// </summary>
        public static GameObject Go(string name, Transform parent = null, bool active = true)
        {
            var go = new GameObject(name);
            if (parent != null)
                go.transform.SetParent(parent, false);
            if (!active)
                go.SetActive(false);
            return go;
        }

        // A UI object: its Transform is a RectTransform.
        public static GameObject Ui(string name, Transform parent, bool active = true, float x = 0, float y = 0)
        {
            var go = Go(name, parent, active);
            // Adding a RectTransform replaces the plain Transform, and x and y become its
            // anchoredPosition.
            go.AddComponent<RectTransform>().anchoredPosition = new Vector2(x, y);
            return go;
        }

        /// <summary>
        /// Extension form of Set: adds the component, fills its fields, and returns it so calls can
        /// be chained.
        /// </summary>
        public static T Add<T>(this GameObject go, params object[] fields) where T : Component
        {
            return Set(go.AddComponent<T>(), fields);
        }

        // Set(target, "field", value, "field2", value2, ...) on public or private fields (auto-property backing fields too).
        public static T Set<T>(T target, params object[] fields)
        {
            // The arguments alternate between a name and a value, so index i holds a field name
            // and index i + 1 holds its value.
            for (var i = 0; i < fields.Length; i += 2)
            {
                // An unknown field name throws MissingFieldException with the class and field
                // names, instead of skipping the pair without notice.
                var f = Field(target.GetType(), (string)fields[i])
                        ?? throw new MissingFieldException(target.GetType().Name, (string)fields[i]);
                // Each value is first fitted to the field's declared type by Convert.
                f.SetValue(target, Convert(fields[i + 1], f.FieldType));
            }
            return target;
        }

        /// <summary>
        /// Returns null both when the field is missing and when its value is null; callers cannot
        /// tell these apart.
        /// </summary>
        public static object Get(object target, string name) => Field(target.GetType(), name)?.GetValue(target);

        /// <summary>
        /// ScriptableObject types go through CreateInstance; other UnityEngine.Object types use
        /// their constructor, non-public ones included. The name is set on both, and Show and Fmt
        /// print it.
        /// </summary>
        public static T New<T>(string name) where T : Object
        {
            var o = typeof(ScriptableObject).IsAssignableFrom(typeof(T))
                ? ScriptableObject.CreateInstance(typeof(T))
                : (Object)Activator.CreateInstance(typeof(T), true);
            o.name = name;
            return (T)o;
        }

        // An instance of a [Serializable] class, private nested ones included.
        public static object Make(Type type, params object[] fields) => Set(Activator.CreateInstance(type, true), fields);

        /// <summary>
        /// Searches from the given type up through its base types. At each level it tries the plain
        /// name and then the auto-property backing field "&lt;name&gt;k__BackingField", so "Title"
        /// finds either a field or a property's hidden field. The most-derived match wins.
        /// </summary>
        private static FieldInfo Field(Type type, string name)
        {
            for (var t = type; t != null; t = t.BaseType)
            {
                var f = t.GetField(name, All) ?? t.GetField($"<{name}>k__BackingField", All);
                if (f != null)
                    return f;
            }
            return null;
        }

        // Fits a value to a field: lists and arrays element-wise, a GameObject to its component and back, numbers.
        private static object Convert(object v, Type t)
        {
            // Null values and values that already fit the field are returned unchanged.
            if (v == null || t.IsInstanceOfType(v))
                return v;
            // A GameObject given for a component field is replaced by its component of that type,
            // which is null if it has none. A component given for a GameObject field is replaced
            // by its GameObject.
            if (v is GameObject g && typeof(Component).IsAssignableFrom(t))
                return g.GetComponent(t);
            if (v is Component c && t == typeof(GameObject))
                return c.gameObject;
            // Strings are excluded here because a string is itself an IEnumerable of characters.
            if (v is IEnumerable e && v is not string)
            {
                // The element type is the array's element type or the first generic argument, so
                // List<StatView> gives StatView. Each item is converted recursively, so
                // GameObjects can fill a component list.
                var et = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
                var items = e.Cast<object>().Select(x => Convert(x, et)).ToList();
                if (t.IsArray)
                {
                    var a = Array.CreateInstance(et, items.Count);
                    for (var i = 0; i < items.Count; i++)
                        a.SetValue(items[i], i);
                    return a;
                }
                // List fields need a public parameterless constructor; items are added through
                // IList.Add.
                var list = (IList)Activator.CreateInstance(t);
                items.ForEach(x => list.Add(x));
                return list;
            }
            // Any other value goes through ChangeType with the invariant culture; for example, an
            // int 2 given for a float field becomes 2f.
            return System.Convert.ChangeType(v, t, CultureInfo.InvariantCulture);
        }
    }
}
