// Stand-in for UnityEngine's Random
namespace UnityEngine
{
    public static class Random
    {
        static readonly System.Random generator = new System.Random();

        // min inclusive, max exclusive; min when they are equal.
        public static int Range(int min, int max)
        {
            return min + (int)(generator.NextDouble() * ((long)max - min));
        }

        // Both ends inclusive.
        public static float Range(float min, float max)
        {
            return min + (max - min) * (float)(generator.Next(0x1000001) / (double)0x1000000);
        }
    }
}
