// Stand-in for the Unity Input System's actions (UnityEngine.InputSystem), for running the game's scripts without Unity.
using System;
using System.Collections.Generic;

namespace UnityEngine.InputSystem
{
    public enum InputActionPhase { Disabled, Waiting, Started, Performed, Canceled }

    public class InputActionMap
    {
        readonly List<InputAction> m_Actions = new List<InputAction>();

        public InputActionMap(string name = null) { this.name = name; }

        public string name { get; }

        public InputAction AddAction(string name)
        {
            InputAction action = new InputAction(name) { actionMap = this };
            m_Actions.Add(action);
            return action;
        }

        public void Enable() => m_Actions.ForEach(a => a.Enable());
    }

    public class InputAction
    {
        // Enabled actions, oldest first; the host finds them by "Map/Action".
        static readonly List<InputAction> s_Enabled = new List<InputAction>();

        public InputAction(string name = null) { this.name = name; }

        public string name { get; }
        public InputActionMap actionMap { get; internal set; }
        public bool enabled { get; private set; }
        public InputActionPhase phase { get; private set; }

        public event Action<CallbackContext> started;
        public event Action<CallbackContext> performed;
        public event Action<CallbackContext> canceled;

        public void Enable()
        {
            if (enabled) return;
            enabled = true;
            phase = InputActionPhase.Waiting;
            s_Enabled.Add(this);
        }

        // Host hook: the most recently enabled action named "Map/Action" (or "Action" outside a map).
        public static InputAction FindEnabled(string mapSlashAction)
        {
            for (int i = s_Enabled.Count - 1; i >= 0; i--)
            {
                InputAction a = s_Enabled[i];
                if ((a.actionMap != null ? a.actionMap.name + "/" + a.name : a.name) == mapSlashAction) return a;
            }
            return null;
        }

        // Host hook: a button press fires started then performed; only while enabled.
        public void Press()
        {
            if (!enabled) return;
            Fire(started, InputActionPhase.Started, 1f);
            Fire(performed, InputActionPhase.Performed, 1f);
        }

        // Host hook: releasing a pressed button fires canceled.
        public void Release()
        {
            if (!enabled || (phase != InputActionPhase.Started && phase != InputActionPhase.Performed)) return;
            Fire(canceled, InputActionPhase.Canceled, 0f);
            phase = InputActionPhase.Waiting;
        }

        void Fire(Action<CallbackContext> handler, InputActionPhase p, object value)
        {
            phase = p;
            handler?.Invoke(new CallbackContext(p, value));
        }

        public struct CallbackContext
        {
            readonly object m_Value;

            public CallbackContext(InputActionPhase phase, object value)
            {
                this.phase = phase;
                m_Value = value;
            }

            public InputActionPhase phase { get; }

            // The value converted to T (e.g. Vector2 for a stick, float for a button).
            public T ReadValue<T>() where T : struct
            {
                if (m_Value is T t) return t;
                return m_Value == null ? default : (T)Convert.ChangeType(m_Value, typeof(T));
            }
        }
    }
}
