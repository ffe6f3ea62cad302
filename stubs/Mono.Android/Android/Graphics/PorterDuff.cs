// Stand-in for the Android API (Mono.Android), which exists only in Android builds.
namespace Android.Graphics
{
    /// <summary>
    /// Ways of blending a colour into what is drawn.
    /// </summary>
    public class PorterDuff : Java.Lang.Object
    {
        /// <summary>
        /// A blend mode.
        /// </summary>
        public enum Mode
        {
            SrcIn = 5,
            Multiply = 13
        }
    }
}
