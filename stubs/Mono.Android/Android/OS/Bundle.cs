// Stand-in for the Android API (Mono.Android), which exists only in Android builds.
namespace Android.OS
{
    /// <summary>
    /// The saved state an activity is created with.
    /// </summary>
    public sealed class Bundle : Java.Lang.Object
    {
    }
}
