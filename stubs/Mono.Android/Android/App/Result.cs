// Stand-in for the Android API (Mono.Android), which exists only in Android builds.
namespace Android.App
{
    /// <summary>
    /// The result code an activity returns.
    /// </summary>
    public enum Result
    {
        Canceled = 0,
        Ok = -1
    }
}
