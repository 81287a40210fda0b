// Stands in for UnityEngine.Random: a seeded generator (seed 0 at start and after Host.Reset) so runs repeat.
// Not Unity's number sequence.
namespace UnityEngine
{
    public static class Random
    {
        static System.Random rng = new System.Random(0);
        static Random() { Host.onReset += () => InitState(0); }

        public static void InitState(int seed) { rng = new System.Random(seed); }
        public static float value => (float)rng.NextDouble();
        public static float Range(float min, float max) => min + (max - min) * (float)rng.NextDouble();
        public static int Range(int min, int max) => max > min ? rng.Next(min, max) : min;
        public static Color ColorHSV() => ColorHSV(0f, 1f, 0f, 1f, 0f, 1f);
        public static Color ColorHSV(float hueMin, float hueMax, float saturationMin, float saturationMax, float valueMin, float valueMax) =>
            Color.HSVToRGB(Mathf.Lerp(hueMin, hueMax, value), Mathf.Lerp(saturationMin, saturationMax, value), Mathf.Lerp(valueMin, valueMax, value));
    }
}
