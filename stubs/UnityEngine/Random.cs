// Stand-in for the Unity engine (UnityEngine): Random, seeded from TAXI_SEED (default 1).
using System;

namespace UnityEngine
{
    public static class Random
    {
        static System.Random generator = new System.Random(Host.Seed);

        public static void InitState(int seed)
        {
            generator = new System.Random(seed);
        }

        /// <summary>A number in [0, 1).</summary>
        public static float value { get { return (float)generator.NextDouble(); } }

        public static float Range(float min, float max)
        {
            return min + value * (max - min);
        }

        /// <summary>An int in [min, max): max is excluded; min when max is not above it.</summary>
        public static int Range(int min, int max)
        {
            return max <= min ? min : generator.Next(min, max);
        }
    }
}
