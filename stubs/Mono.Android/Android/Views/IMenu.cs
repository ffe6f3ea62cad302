// Stand-in for the Android API (Mono.Android), which exists only in Android builds.
namespace Android.Views
{
    /// <summary>
    /// A menu of items.
    /// </summary>
    public interface IMenu
    {
    }
}
