// Stand-in for the Android API (Mono.Android), which exists only in Android builds.
namespace Android.App
{
    /// <summary>
    /// How important a running process is to the system.
    /// </summary>
    public enum Importance
    {
        Foreground = 100,
        TopSleepingPre28 = 150,
        TopSleeping = 325,
        Background = 400
    }
}
