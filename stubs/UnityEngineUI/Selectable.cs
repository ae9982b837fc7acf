// Stand-in for the Unity engine (UnityEngine.UI): Selectable, Button, Toggle, ToggleGroup, Slider and InputField state.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Selectable : MonoBehaviour
    {
        public bool interactable { get; set; } = true;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
    }

    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        bool on;
        ToggleGroup toggleGroup;

        public ToggleEvent onValueChanged = new ToggleEvent();

        public bool isOn
        {
            get { return on; }
            set { Set(value); }
        }

        public ToggleGroup group
        {
            get { return toggleGroup; }
            set
            {
                if (toggleGroup != null)
                {
                    toggleGroup.UnregisterToggle(this);
                }
                toggleGroup = value;
                Join();
            }
        }

        bool Live()
        {
            return enabled && gameObject.activeInHierarchy;
        }

        // The group's rules hold while both it and this toggle are live, as in Unity.
        bool GroupRules()
        {
            return toggleGroup != null && toggleGroup.enabled && toggleGroup.gameObject.activeInHierarchy && Live();
        }

        void Join()
        {
            if (toggleGroup != null && Live())
            {
                toggleGroup.RegisterToggle(this);
                if (on)
                {
                    toggleGroup.NotifyToggleOn(this);
                }
            }
        }

        void OnEnable()
        {
            Join();
        }

        void OnDisable()
        {
            if (toggleGroup != null)
            {
                toggleGroup.UnregisterToggle(this);
            }
        }

        void Set(bool value)
        {
            if (on == value)
            {
                return;
            }
            on = value;
            if (GroupRules())
            {
                if (on || (!toggleGroup.AnyTogglesOn() && !toggleGroup.allowSwitchOff))
                {
                    // Switching on turns the others off; the last one on may not switch off.
                    bool changed = !on;
                    on = true;
                    toggleGroup.NotifyToggleOn(this);
                    if (changed)
                    {
                        // Refusing to switch off the last toggle returns without a callback here,
                        // whereas Unity still invokes onValueChanged, with true.
                        return;
                    }
                }
            }
            onValueChanged.Invoke(on);
        }
    }

    public class ToggleGroup : MonoBehaviour
    {
        readonly List<Toggle> toggles = new List<Toggle>();

        public bool allowSwitchOff { get; set; }

        internal void RegisterToggle(Toggle toggle)
        {
            if (!toggles.Contains(toggle))
            {
                toggles.Add(toggle);
            }
        }

        internal void UnregisterToggle(Toggle toggle)
        {
            toggles.Remove(toggle);
        }

        internal void NotifyToggleOn(Toggle toggle)
        {
            foreach (Toggle other in toggles.ToArray())
            {
                if (other != toggle)
                {
                    other.isOn = false;
                }
            }
        }

        public bool AnyTogglesOn()
        {
            return toggles.Exists(t => t != null && t.isOn);
        }

        void OnEnable()
        {
            EnsureValidState();
        }

        void Start()
        {
            EnsureValidState();
        }

        // When the group comes live: one toggle on at most, and one at least unless it may switch off.
        void EnsureValidState()
        {
            toggles.RemoveAll(t => t == null);
            Toggle first = toggles.Find(t => t.isOn);
            if (first == null && !allowSwitchOff && toggles.Count > 0)
            {
                first = toggles[0];
                first.isOn = true;
            }
            if (first != null)
            {
                NotifyToggleOn(first);
            }
        }
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float>
        {
        }

        float current;
        float min;
        float max = 1f;

        public SliderEvent onValueChanged = new SliderEvent();

        public float value
        {
            get { return current; }
            set { Set(value); }
        }

        public float minValue
        {
            get { return min; }
            set
            {
                min = value;
                Set(current);
            }
        }

        public float maxValue
        {
            get { return max; }
            set
            {
                max = value;
                Set(current);
            }
        }

        void Set(float input)
        {
            float clamped = Mathf.Clamp(input, min, max);
            if (clamped == current)
            {
                return;
            }
            current = clamped;
            onValueChanged.Invoke(current);
        }
    }

    public class InputField : Selectable
    {
        string typed = string.Empty;

        public string text
        {
            get { return typed; }
            // Setting text fires no event here, while Unity's InputField sends onValueChanged when
            // the text changes.
            set { typed = value ?? string.Empty; }
        }
    }
}
