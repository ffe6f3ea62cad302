// Stand-in for the Android API (Mono.Android), which exists only in Android builds.
namespace Android.OS
{
    /// <summary>
    /// Android API levels.
    /// </summary>
    public enum BuildVersionCodes
    {
        O = 26,
        S = 31
    }
}
