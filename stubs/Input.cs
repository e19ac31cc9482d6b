// Stand-in for the Unity engine: keyboard, mouse and axes, fed by the host a frame at a time.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { Escape, LeftControl, Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9 }

    public static class Input
    {
        static readonly HashSet<string> held = new HashSet<string>(), down = new HashSet<string>(), up = new HashSet<string>();
        static readonly HashSet<int> clicked = new HashSet<int>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        /// <summary>Unity's name of a key: "escape", "left ctrl", "0" to "9".</summary>
        static string Name(KeyCode key) =>
            key == KeyCode.Escape ? "escape" : key == KeyCode.LeftControl ? "left ctrl" : (key - KeyCode.Alpha0).ToString();

        public static bool GetKey(KeyCode key) => held.Contains(Name(key));
        public static bool GetKeyDown(string name) => down.Contains(name);
        public static bool GetKeyDown(KeyCode key) => GetKeyDown(Name(key));
        public static bool GetKeyUp(string name) => up.Contains(name);
        public static bool GetKeyUp(KeyCode key) => GetKeyUp(Name(key));
        public static bool GetMouseButtonDown(int button) => clicked.Contains(button);
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0;
        public static float GetAxisRaw(string axisName) => GetAxis(axisName);

        // The host's side: a key goes down on the next frame and stays held until released.
        public static void Hold(string name)
        {
            if (held.Add(name)) down.Add(name);
        }

        public static void Release(string name)
        {
            if (held.Remove(name)) up.Add(name);
        }

        public static void Click(int button) => clicked.Add(button);
        public static void SetAxis(string axisName, float value) => axes[axisName] = value;

        internal static void EndFrame()
        {
            down.Clear();
            up.Clear();
            clicked.Clear();
        }

        internal static void Clear()
        {
            EndFrame();
            held.Clear();
            axes.Clear();
        }
    }
}
