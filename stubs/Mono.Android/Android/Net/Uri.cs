// Stand-in for the Android API (Mono.Android), which exists only in Android builds.
namespace Android.Net
{
    /// <summary>
    /// An address, kept as its text.
    /// </summary>
    public class Uri : Java.Lang.Object
    {
        private readonly string _text;

        private Uri(string text)
        {
            _text = text;
        }

        /// <summary>
        /// The address with the given text.
        /// </summary>
        public static Uri Parse(string uriString) => new(uriString);

        /// <summary>
        /// The opaque address scheme:part#fragment, with part and fragment encoded; no fragment if it is null.
        /// </summary>
        public static Uri FromParts(string scheme, string ssp, string fragment) =>
            new(scheme + ":" + System.Uri.EscapeDataString(ssp ?? string.Empty) +
                (fragment == null ? string.Empty : "#" + System.Uri.EscapeDataString(fragment)));

        /// <summary>
        /// The address text.
        /// </summary>
        public override string ToString() => _text;
    }
}
