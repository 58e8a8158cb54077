// Stands in for Unity's UI and events: a plain stand-in, not the engine.
using System;

namespace UnityEngine.Events {
    public class UnityEvent<T> {
        Action<T> listeners;
        public void AddListener (Action<T> call) => listeners += call;
        public void Invoke (T arg) => listeners?.Invoke (arg);
    }
}

namespace UnityEngine.UI {
    using UnityEngine.Events;

    public class Selectable : Behaviour {
        public bool interactable = true;
    }

    public class Button : Selectable { }

    public class Slider : Selectable {
        /// <summary>
        /// A plain field in this stub, so setting value neither clamps it to minValue and maxValue
        /// nor raises an event, unlike Unity's Slider.
        /// </summary>
        public float minValue, maxValue = 1, value;
    }

    public class Toggle : Selectable {
        bool on = true;
        public UnityEvent<bool> onValueChanged = new UnityEvent<bool> ();
        /// <summary>A new value raises onValueChanged.</summary>
        public bool isOn {
            get => on;
            set {
                if (on == value) return;
                on = value;
                onValueChanged.Invoke (value);
            }
        }
    }

    public class TextGenerator {
        public int fontSizeUsedForBestFit = 14;
    }

    /// <summary>A plain width per character stands in for font layout.</summary>
    public class Text : Behaviour {
        public const float characterWidth = 10;
        public string text = "";
        public int resizeTextMaxSize = 40;
        public TextGenerator cachedTextGenerator = new TextGenerator ();
        public RectTransform rectTransform => transform as RectTransform;
        public float preferredWidth => text.Length * characterWidth;
    }
}
