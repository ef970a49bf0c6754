// Stand-in for Unity's UnityEngine.Input: the keys released and the touches of this frame, fed
// by the host through the Engine.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        internal static HashSet<KeyCode> released = new HashSet<KeyCode>();

        public static Touch[] touches { get; internal set; } = new Touch[0];
        public static int touchCount => touches.Length;

        public static bool GetKeyUp(KeyCode key)
        {
            return released.Contains(key);
        }
    }
}
