// Stand-in for the Android API (Mono.Android), which exists only in Android builds.
namespace Java.Lang
{
    /// <summary>
    /// A Java class, named by the .NET type bound to it.
    /// </summary>
    public sealed class Class : Object
    {
        private Class(System.Type type)
        {
            Type = type;
        }

        /// <summary>
        /// The bound .NET type.
        /// </summary>
        public System.Type Type { get; }

        /// <summary>
        /// The Java class of the bound type.
        /// </summary>
        public static Class FromType(System.Type type) => new(type);
    }
}
