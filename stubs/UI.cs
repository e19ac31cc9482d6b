// Stand-in for the Unity engine: the UI widgets the scripts set, printed when they change.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        readonly List<Action> calls = new List<Action>();
        public void AddListener(Action call) => calls.Add(call);
        public void Invoke() => calls.ToList().ForEach(call => call());
    }
}

namespace UnityEngine.UI
{
    public class Button : Behaviour
    {
        bool isInteractable = true;
        public Events.UnityEvent onClick = new Events.UnityEvent();
        public bool interactable { get => isInteractable; set { isInteractable = value; Show(); } }
        internal override void Show() => Engine.Show(this, $"{gameObject.name}: {(isInteractable ? "interactable" : "locked")}");
    }

    public class Image : Behaviour
    {
        Color tint = Color.white;
        public Color color { get => tint; set { tint = value; Show(); } }
        internal override void Show() => Engine.Show(this, $"{gameObject.name}: {tint}");
    }

    public class Text : Behaviour
    {
        string shownText = "";
        public string text { get => shownText; set { shownText = value; Show(); } }
        internal override void Show() => Engine.Show(this, $"{gameObject.name}: \"{shownText}\"");
    }

    public class Slider : Behaviour
    {
        public float maxValue = 1;
        /// <summary>
        /// Unity's Slider also has minValue and onValueChanged; here the floor is always 0 and
        /// setting the value raises no event.
        /// </summary>
        float current;
        /// <summary>Kept from 0 to maxValue.</summary>
        public float value { get => current; set { current = Math.Clamp(value, 0, maxValue); Show(); } }
        internal override void Show() => Engine.Show(this, $"{gameObject.name}: {Math.Ceiling(current)}/{maxValue}");
    }
}
