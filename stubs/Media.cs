// Stand-in for the Unity engine: animation, sound and light. Clips hold a name and no data; the
// console prints what would be heard and seen.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        [NonSerialized] readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        /// <summary>
        /// Set up by the host as the animation assets do: the clip that a trigger starts lasts so
        /// many seconds and ends with an event that calls this method on the object's scripts.
        /// </summary>
        public Dictionary<string, (float seconds, string method)> clipEvents = new Dictionary<string, (float, string)>();

        public void SetTrigger(string name)
        {
            Engine.Say($"{gameObject.name} animation: {name}");
            if (clipEvents.TryGetValue(name, out var clip)) Engine.StartCoroutine(this, ClipEvent(clip.seconds, clip.method));
        }

        IEnumerator ClipEvent(float seconds, string method)
        {
            yield return new WaitForSeconds(seconds);
            foreach (MonoBehaviour script in gameObject.components.OfType<MonoBehaviour>().ToList()) Engine.Send(script, method);
        }

        public void SetBool(string name, bool value)
        {
            if (!value.Equals(parameters.GetValueOrDefault(name, false))) Engine.Say($"{gameObject.name} animation: {name} {value}");
            parameters[name] = value;
        }

        public void SetFloat(string name, float value, float dampTime, float deltaTime) => parameters[name] = value;
    }

    public class AudioClip : Object
    {
        public float length = 1;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public float pitch = 1;
        public bool loop;
        bool muted;
        [NonSerialized] float endsAt = -1;

        public bool mute { get => muted; set { muted = value; Show(); } }
        public bool isPlaying => Time.time < endsAt;

        /// <summary>Starts the clip; prints it when it is heard and was not already playing.</summary>
        public void Play()
        {
            if (!isPlaying && !muted) Engine.Say($"sound: {Clip}");
            endsAt = loop ? float.MaxValue : Time.time + (clip?.length ?? 1);
        }

        string Clip => clip?.name ?? gameObject.name;
        internal override void Show() => Engine.Show(this, $"{Clip}: {(muted ? "muted" : "heard")}");
    }

    public class Light : Behaviour
    {
        internal override void Show() => Engine.Show(this, $"{gameObject.name} light: {(enabled ? "on" : "off")}");
    }
}
