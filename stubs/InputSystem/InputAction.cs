// Stand-in for the Input System's InputAction and InputSystem (UnityEngine.InputSystem): keyboard button actions only; plain C#, no engine.
using System;
using System.Collections.Generic;

namespace UnityEngine.InputSystem
{
    public enum InputActionType { Value, Button, PassThrough }

    public class InputAction
    {
        public struct CallbackContext
        {
            public bool performed;
        }

        public readonly string name;
        private readonly string key;

        // binding: "<Keyboard>/<key>", e.g. "<Keyboard>/escape".
        public InputAction(string name = null, InputActionType type = default, string binding = null)
        {
            this.name = name;
            // The type argument is ignored and only the text after the binding's last slash is
            // kept as a keyboard key name, unlike the Input System, where the type changes when
            // performed fires and a binding may name any control.
            key = binding?.Substring(binding.LastIndexOf('/') + 1);
        }

        public event Action<CallbackContext> performed;

        public bool enabled { get; private set; }
        public bool triggered { get; private set; }

        public void Enable()
        {
            if (!enabled)
            {
                enabled = true;
                InputSystem.actions.Add(this);
            }
        }

        public void Disable()
        {
            enabled = triggered = false;
            InputSystem.actions.Remove(this);
        }

        internal void Tick()
        {
            triggered = key != null && Keyboard.current[key].wasPressedThisFrame;
            if (triggered)
            {
                performed?.Invoke(new CallbackContext { performed = true });
            }
        }
    }

    public static class InputSystem
    {
        internal static readonly List<InputAction> actions = new();

        // Called by the engine at the start of each frame.
        public static void Update()
        {
            Keyboard.current.Tick();
            foreach (var action in actions.ToArray())
            {
                if (action.enabled)
                {
                    action.Tick();
                }
            }
        }

        internal static void ResetState()
        {
            foreach (var action in actions.ToArray())
            {
                action.Disable();
            }
            Keyboard.current.Tick(true);
            Mouse.current.MoveTo(new Vector2(Screen.width / 2f, Screen.height / 2f));
        }
    }
}
