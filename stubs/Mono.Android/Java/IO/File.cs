// Stand-in for the Android API (Mono.Android), which exists only in Android builds.
namespace Java.IO
{
    /// <summary>
    /// A file's path.
    /// </summary>
    public class File : Lang.Object
    {
        /// <summary>
        /// Names the file at the given path.
        /// </summary>
        public File(string pathname)
        {
            Path = pathname;
        }

        /// <summary>
        /// The path as given.
        /// </summary>
        public string Path { get; }

        /// <summary>
        /// The full path.
        /// </summary>
        public string AbsolutePath => System.IO.Path.GetFullPath(Path);
    }
}
