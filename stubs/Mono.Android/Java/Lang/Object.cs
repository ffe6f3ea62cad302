// Stand-in for the Android API (Mono.Android), which exists only in Android builds.
namespace Java.Lang
{
    /// <summary>
    /// Base of every Java-backed object; releases its peer on Dispose.
    /// </summary>
    public class Object : IDisposable
    {
        /// <summary>
        /// True once the object has been disposed.
        /// </summary>
        public bool IsDisposed { get; private set; }

        /// <summary>
        /// Releases the object.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Marks the object as released.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            IsDisposed = true;
        }
    }
}
