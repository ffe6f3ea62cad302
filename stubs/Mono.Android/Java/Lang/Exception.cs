// Stand-in for the Android API (Mono.Android), which exists only in Android builds.
namespace Java.Lang
{
    /// <summary>
    /// A Java exception.
    /// </summary>
    public class Exception : System.Exception
    {
        /// <summary>
        /// An exception with the given message.
        /// </summary>
        public Exception(string message)
            : base(message)
        {
        }
    }
}
