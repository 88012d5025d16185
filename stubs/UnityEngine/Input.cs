// Stand-in for the Unity engine written for this project: the keys the start holds for each frame.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode
    {
        Space,
        Return,
        KeypadEnter
    }

    public static class Input
    {
        static HashSet<string> held = new HashSet<string>();
        internal static HashSet<string> down = new HashSet<string>();

        public static void SetKeys(params string[] keys)
        {
            down = new HashSet<string>(keys.Except(held));
            held = new HashSet<string>(keys);
        }

        public static bool GetKey(string name)
        {
            // An unknown key name gives false here; Unity throws.
            return held.Contains(name);
        }

        public static bool GetKey(KeyCode key)
        {
            return GetKey(key == KeyCode.Space ? "space" : key == KeyCode.Return ? "return" : "enter");
        }

        public static bool GetKeyDown(string name)
        {
            return down.Contains(name);
        }
    }
}
