// Stand-in for Unity's UI components (UnityEngine.UI) and UnityEvent (UnityEngine.Events): state that the scripts set and the host reads.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => listeners.Add(call);
        public void RemoveListener(UnityAction call) => listeners.RemoveAll(l => l.Equals(call));
        public void RemoveAllListeners() => listeners.Clear();

        public void Invoke()
        {
            foreach (var listener in listeners.ToArray()) Engine.Invoke(() => listener());
        }

        internal UnityEvent Copy()
        {
            var copy = (UnityEvent)Activator.CreateInstance(GetType());
            copy.listeners = new List<UnityAction>(listeners);
            return copy;
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        float fill = 1;

        // Unity clamps the fill to 0..1.
        public float fillAmount { get => fill; set => fill = Math.Clamp(value, 0f, 1f); }
        /// <summary>
        /// Does nothing here; Unity resizes the RectTransform to the sprite's native pixel size.
        /// </summary>
        public void SetNativeSize() { }
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Outline : Behaviour
    {
        public Color effectColor;
    }

    public class Button : Behaviour
    {
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent : Events.UnityEvent { }
    }

    public class ScrollRect : Behaviour
    {
        public float horizontalNormalizedPosition;
    }
}
