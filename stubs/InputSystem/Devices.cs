// Stand-in for the Input System's Keyboard and Mouse (UnityEngine.InputSystem): the host presses keys and moves the pointer; plain C#, no engine.
using System;
using System.Collections.Generic;

namespace UnityEngine.InputSystem
{
    public class KeyControl
    {
        public bool wasPressedThisFrame { get; internal set; }
    }

    // A press is a tap: down for the one frame after Press, up again the frame after.
    public class Keyboard
    {
        private readonly Dictionary<string, KeyControl> keys = new();
        private readonly HashSet<string> queued = new();

        public static Keyboard current { get; } = new();

        public KeyControl enterKey => this["enter"];

        // Key names: enter, escape, space, or one letter or digit.
        public KeyControl this[string keyName]
        {
            get
            {
                var n = keyName.ToLowerInvariant();
                if (n is not ("enter" or "escape" or "space") && !(n.Length == 1 && char.IsLetterOrDigit(n[0])))
                {
                    throw new ArgumentException("Unknown key: " + keyName);
                }
                if (!keys.TryGetValue(n, out var key))
                {
                    keys[n] = key = new KeyControl();
                }
                return key;
            }
        }

        public void Press(string keyName)
        {
            _ = this[keyName];
            queued.Add(keyName.ToLowerInvariant());
        }

        internal void Tick(bool release = false)
        {
            if (release)
            {
                queued.Clear();
            }
            foreach (var (n, key) in keys)
            {
                key.wasPressedThisFrame = queued.Contains(n);
            }
            queued.Clear();
        }
    }

    public class Vector2Control
    {
        internal Vector2 value = new(Screen.width / 2f, Screen.height / 2f);

        public Vector2 ReadValue() => value;
    }

    public class Mouse
    {
        public static Mouse current { get; } = new();

        public Vector2Control position { get; } = new();

        public void MoveTo(Vector2 screenPosition) => position.value = screenPosition;
    }
}
