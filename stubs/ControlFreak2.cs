// Stand-in for Control Freak 2 (ControlFreak2), the on-screen touch controls: a small working
// replacement. The scripts read the controls' state; the host presses keys and moves axes.
using System.Collections.Generic;
using UnityEngine;

namespace ControlFreak2
{
    public static class CF2Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static bool GetKey(KeyCode key) => held.Contains(key);

        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0f;

        public static void Press(KeyCode key) { held.Add(key); }

        public static void Release(KeyCode key) { held.Remove(key); }

        public static void SetAxis(string axisName, float value) { axes[axisName] = value; }

        /// <summary>
        /// Releases every key and centres every axis.
        /// </summary>
        public static void Reset()
        {
            held.Clear();
            axes.Clear();
        }
    }
}
