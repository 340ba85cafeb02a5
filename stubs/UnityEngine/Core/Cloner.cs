// Stand-in for Unity's Instantiate copying (UnityEngine): copies a GameObject tree and its serialized fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        private static readonly Dictionary<Type, FieldInfo[]> fieldCache = new();

        internal static T Instantiate<T>(T original, Transform parent, bool place, Vector3 position,
            Quaternion rotation) where T : Object
        {
            // Owner gives a tree only for a GameObject or a component, unlike Unity's Instantiate,
            // which also clones other Objects such as a ScriptableObject.
            var source = Object.Owner(original);
            var map = new Dictionary<Object, Object>();
            Engine.Held(() =>
            {
                var copy = CopyTree(source, map);
                foreach (var pair in map)
                {
                    if (pair.Key is Component)
                    {
                        CopyFields(pair.Key, pair.Value, map);
                    }
                }
                copy.name = source.name + "(Clone)";
                if (parent)
                {
                    copy.transform.SetParent(parent, false);
                }
                if (place)
                {
                    copy.transform.position = position;
                    copy.transform.rotation = rotation;
                }
            });
            return (T)map[original];
        }

        private static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { active = source.active };
            map[source] = copy;
            foreach (var component in source.components)
            {
                map[component] = component is RectTransform ? copy.AddComponent<RectTransform>()
                    : component is Transform ? copy.transform
                    : copy.AddComponent(component.GetType());
            }
            foreach (var child in source.transform.children)
            {
                CopyTree(child.gameObject, map).transform.SetParent(copy.transform, false);
            }
            return copy;
        }

        private static void CopyFields(object source, object target, Dictionary<Object, Object> map)
        {
            foreach (var field in Fields(source.GetType()))
            {
                field.SetValue(target, Copy(field.GetValue(source), map));
            }
        }

        private static object Copy(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case null:
                    // A null field of a [Serializable] class type stays null in the copy, unlike
                    // Unity, whose serializer gives that field a new default instance.
                    return null;
                case Object o:
                    return map.TryGetValue(o, out var copy) ? copy : o;
                case string or ValueType:
                    return value;
                case Array array:
                    var newArray = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                    for (var i = 0; i < array.Length; i++)
                    {
                        newArray.SetValue(Copy(array.GetValue(i), map), i);
                    }
                    return newArray;
                case IList list:
                    var newList = (IList)Activator.CreateInstance(list.GetType());
                    foreach (var item in list)
                    {
                        newList.Add(Copy(item, map));
                    }
                    return newList;
                default:
                    var instance = Activator.CreateInstance(value.GetType(), true);
                    CopyFields(value, instance, map);
                    return instance;
            }
        }

        // The fields Unity would serialize: on the game's types public or [SerializeField] ones, on the
        // stand-in's component types all of them; never the Object/Component bookkeeping.
        private static FieldInfo[] Fields(Type type)
        {
            if (fieldCache.TryGetValue(type, out var cached))
            {
                return cached;
            }
            var fields = new List<FieldInfo>();
            for (var t = type; t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
            {
                var stub = t.Assembly == typeof(Object).Assembly;
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic
                             | BindingFlags.DeclaredOnly))
                {
                    if (!f.IsDefined(typeof(NonSerializedAttribute)) && !f.IsInitOnly && Copyable(f.FieldType, true)
                        && (stub || f.IsPublic || f.IsDefined(typeof(SerializeField))))
                    {
                        fields.Add(f);
                    }
                }
            }
            return fieldCache[type] = fields.ToArray();
        }

        // Values, Object references, one level of T[] or List<T>, and [Serializable] classes of the game.
        private static bool Copyable(Type t, bool allowList)
        {
            if (t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
            {
                return true;
            }
            if (t.IsArray || t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                return allowList && (!t.IsArray || t.GetArrayRank() == 1)
                    && Copyable(t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0], false);
            }
            return t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t)
                && t.Namespace?.StartsWith("System") != true;
        }
    }
}
