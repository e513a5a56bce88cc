// Stand-in for the host engine's UI and text components (not the engine): images, buttons,
// sliders, texts and the event wiring that a scene gives them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    /// <summary>A scene's wiring: calls of a named method on a target, copied and remapped by Instantiate.</summary>
    public class UnityEvent
    {
        readonly List<(Object target, string method, object[] args)> calls = new List<(Object, string, object[])>();

        public void AddListener(Object target, string method, params object[] args) => calls.Add((target, method, args));

        /// <summary>A call without arguments of its own gets the event's value; optional ones keep their default.</summary>
        public void Invoke(params object[] value)
        {
            foreach (var (target, method, args) in calls.ToList())
            {
                MethodInfo m = target.GetType().GetMethod(method);
                object[] given = args.Length > 0 ? args : value;
                object[] all = m.GetParameters().Select((p, i) => i < given.Length ? given[i] : p.DefaultValue).ToArray();
                Host.Guard(() => m.Invoke(target, all));
            }
        }

        internal UnityEvent Remapped(Func<Object, Object> map)
        {
            var copy = new UnityEvent();
            foreach (var (target, method, args) in calls) copy.calls.Add((map(target), method, args));
            return copy;
        }
    }
}

namespace UnityEngine.EventSystems
{
    /// <summary>Pointer enter and exit wiring of a scene's object.</summary>
    public class EventTrigger : MonoBehaviour
    {
        public UnityEvent pointerEnter = new UnityEvent(), pointerExit = new UnityEvent();
    }
}

namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        static readonly Material defaultMaterial = new Material(null);
        public Sprite sprite;
        public float fillAmount = 1;
        public virtual Material materialForRendering => defaultMaterial;
    }

    public class Button : MonoBehaviour
    {
        public bool interactable = true;
        public UnityEvent onClick = new UnityEvent();
        public Image image => GetComponent<Image>();
    }

    public class Slider : MonoBehaviour
    {
        float current;
        public UnityEvent onValueChanged = new UnityEvent();

        /// <summary>A change calls the wiring, whoever makes it.</summary>
        public float value
        {
            get => current;
            set
            {
                float v = Mathf.Clamp(value, 0, 1);
                if (v == current) return;
                current = v;
                onValueChanged.Invoke(v);
            }
        }
    }
}

namespace TMPro
{
    public enum FontStyles { Normal, Underline }

    public class TextMeshProUGUI : UnityEngine.MonoBehaviour
    {
        public string text = "";
        public float fontSize = 36;
        public FontStyles fontStyle;
    }
}
