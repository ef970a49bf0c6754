// Stand-in for Unity's UnityEngine.Random, on System.Random.
namespace UnityEngine
{
    public static class Random
    {
        private static System.Random _random = new System.Random();

        public static void InitState(int seed)
        {
            _random = new System.Random(seed);
        }

        /// <summary>
        /// From min up to max, max left out.
        /// </summary>
        public static int Range(int min, int max)
        {
            return _random.Next(min, max);
        }

        /// <summary>
        /// From min to max, both taken.
        /// </summary>
        public static float Range(float min, float max)
        {
            return min + (max - min) * _random.Next(0x1000001) / 0x1000000;
        }
    }
}
