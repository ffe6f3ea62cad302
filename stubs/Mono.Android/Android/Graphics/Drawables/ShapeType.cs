// Stand-in for the Android API (Mono.Android), which exists only in Android builds.
namespace Android.Graphics.Drawables
{
    /// <summary>
    /// The shape of a gradient drawable.
    /// </summary>
    public enum ShapeType
    {
        Oval = 1
    }
}
