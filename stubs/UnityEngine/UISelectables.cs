// Stand-in for Unity's UnityEngine.UI controls: Selectable, SpriteState, Button, Toggle, Slider,
// InputField (engine stand-in; see README). They hold their values and raise their events.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public struct SpriteState
    {
        public Sprite highlightedSprite { get; set; }
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable { get; set; } = true;
        public SpriteState spriteState { get; set; }
    }

    public class Button : Selectable
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
    }

    public class Toggle : Selectable
    {
        [Serializable]
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        bool m_IsOn;

        public ToggleEvent onValueChanged { get; set; } = new ToggleEvent();

        /// <summary>Setting a different value raises onValueChanged.</summary>
        public bool isOn
        {
            get { return m_IsOn; }
            set
            {
                if (m_IsOn == value)
                {
                    return;
                }
                m_IsOn = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class Slider : Selectable
    {
        float m_Value;

        public float minValue { get; set; } = 0f;
        public float maxValue { get; set; } = 1f;

        /// <summary>Kept within minValue..maxValue.</summary>
        public float value
        {
            get { return m_Value; }
            set { m_Value = Math.Clamp(value, minValue, maxValue); }
        }
    }

    public class InputField : Selectable
    {
        [Serializable]
        public class SubmitEvent : UnityEvent<string>
        {
        }

        public string text { get; set; } = string.Empty;

        /// <summary>Raised with the text when the user ends editing (the host's typed text).</summary>
        public SubmitEvent onEndEdit { get; set; } = new SubmitEvent();
    }
}
