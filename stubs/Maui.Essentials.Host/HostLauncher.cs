// Stand-in for the platform side of MAUI Essentials, which throws on plain net10.0 (the host supplies it).
using System.Collections.Concurrent;

namespace Maui.Essentials.Host
{
    /// <summary>
    /// Opens links as the phone does: web links in the browser, other schemes only when an app that handles
    /// them is installed (the host or a test installs them); the links opened are kept, oldest first.
    /// </summary>
    public class HostLauncher : ILauncher
    {
        private readonly ConcurrentDictionary<string, bool> _installedSchemes = new(StringComparer.OrdinalIgnoreCase);
        private readonly ConcurrentQueue<Uri> _opened = new();

        /// <summary>
        /// The links opened, oldest first.
        /// </summary>
        public IReadOnlyList<Uri> Opened => _opened.ToList();

        /// <summary>
        /// Installs an app that handles links of the scheme.
        /// </summary>
        public void Install(string scheme) => _installedSchemes[scheme] = true;

        /// <summary>
        /// Removes the app that handles links of the scheme.
        /// </summary>
        public void Uninstall(string scheme) => _installedSchemes.TryRemove(scheme, out _);

        /// <inheritdoc />
        public Task<bool> CanOpenAsync(Uri uri) =>
            Task.FromResult(uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps || _installedSchemes.ContainsKey(uri.Scheme));

        /// <inheritdoc />
        public async Task<bool> OpenAsync(Uri uri)
        {
            if (!await CanOpenAsync(uri))
            {
                throw new FeatureNotSupportedException($"No app handles {uri}.");
            }

            _opened.Enqueue(uri);
            return true;
        }

        /// <inheritdoc />
        public Task<bool> OpenAsync(OpenFileRequest request) => throw new FeatureNotSupportedException("The host opens no files.");

        /// <inheritdoc />
        public async Task<bool> TryOpenAsync(Uri uri)
        {
            if (!await CanOpenAsync(uri))
            {
                return false;
            }

            _opened.Enqueue(uri);
            return true;
        }
    }
}
