// Stand-in for Unity's UnityEngine.Time: the frame's length, scaled by timeScale, and the time
// since the scene was loaded; set by the Engine.
namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
        public static float timeSinceLevelLoad { get; internal set; }
    }
}
