// Stand-in for the Android API (Mono.Android), which exists only in Android builds.
namespace Android.Content
{
    /// <summary>
    /// How an intent starts its activity.
    /// </summary>
    [Flags]
    public enum ActivityFlags
    {
        ClearWhenTaskReset = 0x00080000,
        MultipleTask = 0x08000000,
        NewTask = 0x10000000,
        NoHistory = 0x40000000
    }
}
