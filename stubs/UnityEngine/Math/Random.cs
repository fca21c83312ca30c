// Engine stand-in: UnityEngine.Random (Unity 4.x value type), real arithmetic.
namespace UnityEngine
{
    /// <summary>
    /// Unity's Random also has insideUnitSphere, insideUnitCircle and onUnitSphere, which this stub
    /// lacks.
    /// </summary>
    public sealed class Random
    {
        static int s_Seed;
        static uint s_X, s_Y, s_Z, s_W;

        static Random() { seed = 0; }

        public static int seed
        {
            get => s_Seed;
            set
            {
                s_Seed = value;
                s_X = (uint)value;
                s_Y = s_X * 1812433253u + 1u;
                s_Z = s_Y * 1812433253u + 1u;
                s_W = s_Z * 1812433253u + 1u;
            }
        }

        static uint Next()
        {
            uint t = s_X ^ (s_X << 11);
            s_X = s_Y; s_Y = s_Z; s_Z = s_W;
            s_W = s_W ^ (s_W >> 19) ^ t ^ (t >> 8);
            return s_W;
        }

        public static float value => (Next() & 0x007FFFFFu) / 8388607f;

        public static float Range(float min, float max) => min + (max - min) * value;
        public static int Range(int min, int max)
        {
            if (min < max) return min + (int)(Next() % (uint)(max - min));
            if (min > max) return min - (int)(Next() % (uint)(min - max));
            return min;
        }

    }
}
