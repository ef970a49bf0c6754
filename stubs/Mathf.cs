// Stand-in for Unity's UnityEngine.Mathf.
namespace UnityEngine
{
    public static class Mathf
    {
        /// <summary>
        /// 1 for 0 and above, else -1.
        /// </summary>
        public static float Sign(float f)
        {
            return f >= 0 ? 1 : -1;
        }
    }
}
