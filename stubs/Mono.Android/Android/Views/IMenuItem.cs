// Stand-in for the Android API (Mono.Android), which exists only in Android builds.
namespace Android.Views
{
    /// <summary>
    /// One item of a menu.
    /// </summary>
    public interface IMenuItem
    {
    }
}
