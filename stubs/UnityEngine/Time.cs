// Stands in for UnityEngine.Time: every value comes from Host's fixed step (frames * Host.frameTime), so runs
// repeat exactly. No time scale, no real clock.
namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime => Host.frameTime;
        public static float fixedDeltaTime => Host.frameTime;
        public static float time => (float)(Host.frames * (double)Host.frameTime);
        public static float fixedTime => time;
        public static float timeSinceLevelLoad => (float)((Host.frames - Host.levelFrame) * (double)Host.frameTime);
    }
}
