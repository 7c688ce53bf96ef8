// Stand-in for the Unity engine (not the engine): Random, a seeded generator shared by the game.
using System;

namespace UnityEngine
{
    public sealed class Random
    {
        static System.Random s_kRandom = new System.Random();
        static int s_nSeed;

        public static int seed
        {
            get { return s_nSeed; }
            set
            {
                s_nSeed = value;
                // The seed only reseeds a System.Random, so a given seed yields System.Random's
                // sequence here, not the numbers Unity would give for that seed.
                s_kRandom = new System.Random(value);
            }
        }

        public static void InitState(int seedValue) { seed = seedValue; }

        // [min, max] inclusive for floats
        public static float Range(float min, float max)
        {
            return min + (float)s_kRandom.NextDouble() * (max - min);
        }

        // [min, max) for ints; max <= min gives min
        public static int Range(int min, int max)
        {
            if (max <= min) return min;
            return s_kRandom.Next(min, max);
        }

        public static float value { get { return (float)s_kRandom.NextDouble(); } }

        public static Vector2 insideUnitCircle
        {
            get
            {
                double angle = s_kRandom.NextDouble() * Math.PI * 2.0;
                double radius = Math.Sqrt(s_kRandom.NextDouble());
                return new Vector2((float)(Math.Cos(angle) * radius), (float)(Math.Sin(angle) * radius));
            }
        }

        public static Vector3 onUnitSphere
        {
            get
            {
                double z = s_kRandom.NextDouble() * 2.0 - 1.0;
                double angle = s_kRandom.NextDouble() * Math.PI * 2.0;
                double r = Math.Sqrt(1.0 - z * z);
                return new Vector3((float)(r * Math.Cos(angle)), (float)(r * Math.Sin(angle)), (float)z);
            }
        }

        public static Vector3 insideUnitSphere
        {
            get { return onUnitSphere * (float)Math.Pow(s_kRandom.NextDouble(), 1.0 / 3.0); }
        }

        public static Quaternion rotation
        {
            get { return Quaternion.Euler(Range(0f, 360f), Range(0f, 360f), Range(0f, 360f)); }
        }

        internal static void ResetState()
        {
            s_nSeed = 0;
            s_kRandom = new System.Random();
        }
    }
}
