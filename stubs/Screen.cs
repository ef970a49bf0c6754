// Stand-in for Unity's UnityEngine.Screen: the screen's height in pixels, set by the host.
namespace UnityEngine
{
    public static class Screen
    {
        public static int height = 1920;
    }
}
