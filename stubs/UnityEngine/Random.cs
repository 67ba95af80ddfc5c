// Stand-in for the Unity engine: Random.
namespace UnityEngine
{
    public static class Random
    {
        static readonly System.Random rng = new System.Random();

        // The top is excluded; an empty range gives min.
        public static int Range(int min, int max)
        {
            return min < max ? rng.Next(min, max) : min;
        }

        // Both ends included.
        public static float Range(float min, float max)
        {
            return min + (max - min) * (rng.Next(16777217) / 16777216f);
        }
    }
}
