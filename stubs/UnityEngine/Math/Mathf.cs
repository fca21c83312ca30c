// Engine stand-in: UnityEngine.Mathf (Unity 4.x value type), real arithmetic.
namespace UnityEngine
{
    /// <summary>
    /// Unity's Mathf also has Lerp, Round, Ceil, Sign, Approximately and more, none of which exist
    /// here.
    /// </summary>
    public struct Mathf
    {
        public const float PI = 3.14159274f;
        public const float Deg2Rad = PI / 180f;
        public const float Rad2Deg = 180f / PI;

        public static float Sin(float f) => System.MathF.Sin(f);
        public static float Cos(float f) => System.MathF.Cos(f);
        public static float Tan(float f) => System.MathF.Tan(f);
        public static float Atan2(float y, float x) => System.MathF.Atan2(y, x);
        public static float Sqrt(float f) => System.MathF.Sqrt(f);
        public static float Abs(float f) => System.Math.Abs(f);

        public static float Min(float a, float b) => a < b ? a : b;
        public static float Max(float a, float b) => a > b ? a : b;

        public static float Pow(float f, float p) => System.MathF.Pow(f, p);
        public static float Exp(float power) => System.MathF.Exp(power);
        public static float Floor(float f) => System.MathF.Floor(f);
        public static int RoundToInt(float f) => (int)System.MathF.Round(f);

        public static float Clamp(float value, float min, float max) => value < min ? min : (value > max ? max : value);
        public static float Clamp01(float value) => value < 0f ? 0f : (value > 1f ? 1f : value);

        public static float InverseLerp(float from, float to, float value) => from != to ? Clamp01((value - from) / (to - from)) : 0f;
    }
}
