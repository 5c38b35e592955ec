// Stand-in for the game engine's input package (not the package): a keyboard that the host presses
// and releases by key name, and the maps, actions and bindings that the game's InputMaster sets up.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.InputSystem
{
    public class Keyboard
    {
        internal readonly HashSet<string> down = new();

        public static Keyboard current { get; } = new Keyboard();

        public void Press(string key) => down.Add(key);
        public void Release(string key) => down.Remove(key);
    }

    public class InputActionMap
    {
        readonly List<InputAction> actions = new();

        public InputActionMap(string name) { this.name = name; }

        public string name { get; }

        public InputAction AddAction(string name)
        {
            var action = new InputAction(name);
            actions.Add(action);
            return action;
        }

        public void Enable() => actions.ForEach(a => a.Enable());
        public void Disable() => actions.ForEach(a => a.Disable());
    }

    /// <summary>Its value is the sum of its bound keys' directions, each axis held to [-1, 1] and a
    /// diagonal cut to length 1; a button reads (1, 0) while held.</summary>
    public class InputAction
    {
        static readonly List<InputAction> enabledActions = new();
        readonly List<(string key, Vector2 direction)> bindings = new();
        Vector2 value;

        public InputAction(string name) { this.name = name; }

        public string name { get; }
        /// <summary>True in the frame the action is pressed.</summary>
        public bool triggered { get; private set; }
        /// <summary>When the value leaves zero.</summary>
        public event Action<CallbackContext> started;
        /// <summary>When the value returns to zero.</summary>
        public event Action<CallbackContext> canceled;

        public struct CallbackContext { }

        public struct CompositeSyntax
        {
            readonly InputAction action;

            internal CompositeSyntax(InputAction action) { this.action = action; }

            public CompositeSyntax With(string name, string binding)
            {
                var direction = name switch { "Up" => new Vector2(0, 1), "Down" => new Vector2(0, -1), "Left" => new Vector2(-1, 0), _ => new Vector2(1, 0) };
                action.bindings.Add((Key(binding), direction));
                return this;
            }
        }

        static string Key(string binding) => binding.Substring(binding.IndexOf('/') + 1);

        public void AddBinding(string binding) => bindings.Add((Key(binding), new Vector2(1, 0)));

        public CompositeSyntax AddCompositeBinding(string composite) => new CompositeSyntax(this);

        public void Enable()
        {
            if (!enabledActions.Contains(this)) enabledActions.Add(this);
        }

        public void Disable()
        {
            enabledActions.Remove(this);
            value = default;
            triggered = false;
        }

        public T ReadValue<T>() => (T)(object)value;

        internal static void UpdateAll()
        {
            foreach (var action in enabledActions.ToList())
            {
                if (!enabledActions.Contains(action)) continue;
                var sum = action.bindings.Where(b => Keyboard.current.down.Contains(b.key))
                    .Aggregate(new Vector2(0, 0), (s, b) => s + b.direction);
                var held = new Vector2(Math.Max(-1, Math.Min(1, sum.x)), Math.Max(-1, Math.Min(1, sum.y)));
                var before = action.value;
                action.value = held.magnitude > 1 ? held * (1 / held.magnitude) : held;
                action.triggered = before.magnitude == 0 && action.value.magnitude > 0;
                if (action.triggered) action.started?.Invoke(default);
                else if (before.magnitude > 0 && action.value.magnitude == 0) action.canceled?.Invoke(default);
            }
        }
    }
}
