// Stand-in for the Unity engine's UI (UnityEngine.UI) and events (UnityEngine.Events): the
// components that the scenes wire, with the events that call the game's handlers.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        private List<UnityAction> listCalls = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            listCalls.Add(call);
        }

        public void Invoke()
        {
            foreach (UnityAction call in listCalls.ToArray())
                call();
        }
    }

    public class UnityEvent<T0>
    {
        private List<UnityAction<T0>> listCalls = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call)
        {
            listCalls.Add(call);
        }

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in listCalls.ToArray())
                call(arg0);
        }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = string.Empty;
    }

    public class Image : Graphic
    {
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float>
        {
        }

        /// <summary>
        /// These are plain fields, so changing them does not re-clamp the current value, unlike
        /// Unity, whose setters clamp it again.
        /// </summary>
        public float minValue = 0f;
        public float maxValue = 1f;
        public SliderEvent onValueChanged = new SliderEvent();

        private float fValue;

        // Clamped to minValue..maxValue; a change calls onValueChanged, as in Unity.
        public float value
        {
            get { return fValue; }
            set
            {
                float fNew = Mathf.Clamp(value, minValue, maxValue);
                if (fNew == fValue)
                    return;
                fValue = fNew;
                onValueChanged.Invoke(fValue);
            }
        }
    }
}
