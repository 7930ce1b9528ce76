// Stands in for UnityEngine.UI (Graphic, Text, Image, Selectable, Button, Slider, Dropdown) and
// UnityEngine's Canvas and CanvasGroup. Nothing is drawn: the state is what the player would see.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public class Canvas : Behaviour
    {
        public bool overrideSorting { get; set; }
        public int sortingOrder { get; set; }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
        public bool blocksRaycasts { get; set; } = true;
        public bool interactable { get; set; } = true;
    }
}

namespace UnityEngine.UI
{
    public class Graphic : UIBehaviour
    {
        static Material defaultUI;
        Material mat;

        public Color color { get; set; } = Color.white;
        public virtual Material defaultMaterial => defaultUI ??= new Material("Default UI Material");
        public virtual Material material { get => mat ?? defaultMaterial; set => mat = value; }
    }

    public class Text : Graphic
    {
        public virtual string text { get; set; } = "";
    }

    public class Image : Graphic
    {
        float fill = 1f;
        public Sprite sprite { get; set; }
        public float fillAmount { get => fill; set => fill = Mathf.Clamp(value, 0f, 1f); }
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable { get; set; } = true;

        public virtual bool IsInteractable()
        {
            if (!interactable) return false;
            for (var t = transform; t is not null; t = t.parent)
            {
                var g = t.gameObject.GetComponent<CanvasGroup>();
                if (g != null && g.enabled && !g.interactable) return false;
            }
            return true;
        }
    }

    public class Button : Selectable
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
    }

    public class Slider : Selectable
    {
        [Serializable] public class SliderEvent : UnityEvent<float> { }

        float current;
        public float maxValue { get; set; } = 1f;
        public bool wholeNumbers { get; set; }
        public SliderEvent onValueChanged { get; set; } = new SliderEvent();

        public float value
        {
            get => current;
            set
            {
                // This stub has no minValue, so the lower bound is always 0, where Unity's Slider
                // clamps to minValue.
                var v = Mathf.Clamp(value, 0f, maxValue);
                if (wholeNumbers) v = Mathf.Round(v);
                if (v == current) return;
                current = v;
                onValueChanged.Invoke(v);
            }
        }
    }

    public class Dropdown : Selectable
    {
        [Serializable]
        public class OptionData
        {
            public string text { get; set; }
            public OptionData(string text) { this.text = text; }
        }

        int current;
        public List<OptionData> options { get; set; } = new List<OptionData>();

        public int value
        {
            get => current;
            set
            {
                if (options.Count == 0) return;
                // Unlike Unity's Dropdown, no onValueChanged event exists here, so changing the
                // value notifies nothing.
                current = Mathf.Clamp(value, 0, options.Count - 1);
            }
        }

        public void AddOptions(List<OptionData> list) => options.AddRange(list);
    }
}
