// A stand-in for Unity's UI, not Unity: images, texts, scrollbars and buttons keep their values;
// a scrollbar's change and a button's click call their listeners.
using System;

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1);
        public float fillAmount = 1f;
    }

    public class Text : Component
    {
        public string text = "";
    }

    public class Scrollbar : Component
    {
        private float current;
        public readonly ScrollEvent onValueChanged = new ScrollEvent();

        /// <summary>Kept within 0..1; a change calls onValueChanged.</summary>
        public float value
        {
            get => current;
            set
            {
                float clamped = Math.Clamp(value, 0f, 1f);
                if (clamped == current) return;
                current = clamped;
                onValueChanged.Invoke(current);
            }
        }

        public class ScrollEvent
        {
            private Action<float> listeners;
            public void AddListener(Action<float> listener) => listeners += listener;
            public void Invoke(float value) => listeners?.Invoke(value);
        }
    }

    public class Button : Component
    {
        public readonly ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            private Action listeners;
            public void AddListener(Action listener) => listeners += listener;
            public void Invoke() => listeners?.Invoke();
        }
    }
}
