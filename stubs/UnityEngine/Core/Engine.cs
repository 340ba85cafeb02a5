// Host side of the stand-in (UnityEngine), no Unity equivalent: the object registry, the lifecycle
// calls and the frame loop that the start drives.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        private static readonly Dictionary<(Type, string), MethodInvoker> methods = new();

        // Every GameObject and Component in creation order; destroyed ones are dropped each frame.
        internal static readonly List<Object> objects = new();
        internal static readonly List<Coroutine> coroutines = new();
        private static readonly List<MonoBehaviour> held = new();
        private static int holdDepth;

        public static float FrameTime = 0.02f;
        public static bool QuitRequested;
        public static bool Echo = true;

        public static void AddScene(string name, Action build) => SceneManager.builds.Add((name, build));

        public static GameObject CreatePrefab(string name) => new(name) { sceneSlot = default };

        // True when the last frame loaded a scene, as Frame.
        public static bool Advance(float seconds)
        {
            var loaded = false;
            for (var n = Math.Ceiling(seconds / FrameTime - 1e-4); n > 0; n--)
            {
                loaded = Frame();
            }
            return loaded;
        }

        // True when the frame loaded a scene: its Start calls come with the next frame.
        public static bool Frame()
        {
            objects.RemoveAll(o => o.life == Object.Dead);
            Time.Step(FrameTime);
            Guard("InputSystem.Update", InputSystem.InputSystem.Update);
            for (var any = true; any;)
            {
                any = false;
                foreach (var b in Behaviours().Where(b => b.on && !b.started))
                {
                    b.started = any = true;
                    Send(b, "Start");
                }
            }
            SendToStarted("Update");
            foreach (var c in coroutines.ToArray())
            {
                c.done |= !(c.owner && c.owner.gameObject.activeInHierarchy);
                c.Step();
            }
            coroutines.RemoveAll(c => c.done);
            Guard("LeanTween.Update", LeanTween.Update);
            SendToStarted("LateUpdate");
            return SceneManager.EndOfFrame();
        }

        public static void Reset()
        {
            objects.ForEach(o => o.life = Object.Dead);
            objects.Clear();
            coroutines.Clear();
            held.Clear();
            holdDepth = 0;
            Object.nextId = 0;
            SceneManager.Reset();
            Time.Reset();
            PlayerPrefs.values = null;
            QuitRequested = false;
            LeanTween.reset();
            InputSystem.InputSystem.ResetState();
        }

        // Runs the action with lifecycle calls held back, then wakes what it made (outermost hold only).
        internal static void Held(Action action)
        {
            holdDepth++;
            try
            {
                action();
            }
            finally
            {
                holdDepth--;
            }
            if (holdDepth == 0)
            {
                var list = held.Distinct().OrderBy(b => b.id).ToArray();
                held.Clear();
                Refresh(list);
            }
        }

        internal static void RefreshTree(GameObject go) =>
            Refresh(go.Tree().SelectMany(g => g.components).OfType<MonoBehaviour>().OrderBy(b => b.id));

        // Brings each behaviour's Awake/OnEnable/OnDisable up to date with its object's state.
        internal static void Refresh(IEnumerable<MonoBehaviour> behaviours)
        {
            if (holdDepth > 0)
            {
                held.AddRange(behaviours);
                return;
            }
            foreach (var b in behaviours.ToArray())
            {
                if (b.life == Object.Alive && b.gameObject.activeInHierarchy && !b.awoken)
                {
                    b.awoken = true;
                    Send(b, "Awake");
                }
                if (b.life != Object.Alive)
                {
                    continue;
                }
                if (!b.gameObject.activeInHierarchy || !b.enabled)
                {
                    TurnOff(b, !b.gameObject.activeInHierarchy);
                }
                else if (!b.on)
                {
                    b.on = true;
                    Send(b, "OnEnable");
                }
            }
        }

        // Coroutines stop when the object goes inactive or away, not when the behaviour is disabled.
        private static void TurnOff(MonoBehaviour b, bool stopCoroutines)
        {
            if (stopCoroutines)
            {
                b.StopAllCoroutines();
            }
            if (b.on)
            {
                b.on = false;
                Send(b, "OnDisable");
            }
        }

        // Immediate: OnDisable, OnDestroy (awoken ones only), then the objects count as null.
        internal static void Destroy(Object obj)
        {
            if (!obj || obj.life != Object.Alive || obj is Transform)
            {
                return;
            }
            var go = obj as GameObject;
            var doomed = go ? go.Tree().SelectMany(g => g.components.Prepend<Object>(g)).ToList() : new() { obj };
            doomed.ForEach(o => o.life = Object.Dying);
            var behaviours = doomed.OfType<MonoBehaviour>().ToList();
            behaviours.ForEach(b => TurnOff(b, true));
            behaviours.Where(b => b.awoken).ToList().ForEach(b => Send(b, "OnDestroy"));
            doomed.ForEach(o => o.life = Object.Dead);
            if (go)
            {
                go.transform.parentTransform?.children.Remove(go.transform);
            }
            (obj as Component)?.gameObject.components.Remove((Component)obj);
        }

        // Destroys the loaded scene's objects: all but DontDestroyOnLoad ones and prefab assets.
        internal static void UnloadScene()
        {
            foreach (var go in objects.OfType<GameObject>().Where(g => !g.transform.parent).ToArray())
            {
                if (go.sceneSlot.IsValid() && go.sceneSlot.handle != SceneManager.persistent.handle)
                {
                    Destroy(go);
                }
            }
            objects.RemoveAll(o => o.life == Object.Dead);
        }

        private static MonoBehaviour[] Behaviours() => objects.OfType<MonoBehaviour>().ToArray();

        private static void SendToStarted(string message)
        {
            foreach (var b in Behaviours())
            {
                if (b.on && b.started)
                {
                    Send(b, message);
                }
            }
        }

        private static void Send(MonoBehaviour b, string message) => Send(b, message, typeof(MonoBehaviour));

        // Calls the first parameterless instance method by that name, from the most derived type up to stop.
        internal static void Send(object target, string message, Type stop)
        {
            var type = target.GetType();
            if (!methods.TryGetValue((type, message), out var invoker))
            {
                MethodInfo method = null;
                for (var t = type; method == null && t != stop; t = t.BaseType)
                {
                    method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public
                        | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, Type.EmptyTypes);
                }
                methods[(type, message)] = invoker = method == null ? null : MethodInvoker.Create(method);
            }
            try
            {
                invoker?.Invoke(target);
            }
            catch (Exception e)
            {
                LogException($"{type.Name}.{message}", e);
            }
        }

        internal static void Guard(string where, Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                LogException(where, e);
            }
        }

        // Logged as Unity logs an uncaught exception in a script: one error line, the stack trace to the event.
        internal static void LogException(string where, Exception e) =>
            Debug.Write(LogType.Error, $"{where}: {e.GetType().Name}: {e.Message} {e.StackTrace?.Split('\n')[0].Trim()}",
                e.StackTrace ?? "");
    }
}
