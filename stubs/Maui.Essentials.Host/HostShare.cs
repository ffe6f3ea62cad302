// Stand-in for the platform side of MAUI Essentials, which throws on plain net10.0 (the host supplies it).
using System.Collections.Concurrent;
using Microsoft.Maui.ApplicationModel.DataTransfer;

namespace Maui.Essentials.Host
{
    /// <summary>
    /// The phone's share sheet: each request is kept, oldest first, as the user would see it offered.
    /// </summary>
    public class HostShare : IShare
    {
        private readonly ConcurrentQueue<ShareRequestBase> _requests = new();

        /// <summary>
        /// The share requests, oldest first.
        /// </summary>
        public IReadOnlyList<ShareRequestBase> Requests => _requests.ToList();

        /// <inheritdoc />
        public Task RequestAsync(ShareTextRequest request) => Keep(request);

        /// <inheritdoc />
        public Task RequestAsync(ShareFileRequest request) => Keep(request);

        /// <inheritdoc />
        public Task RequestAsync(ShareMultipleFilesRequest request) => Keep(request);

        private Task Keep(ShareRequestBase request)
        {
            _requests.Enqueue(request);
            return Task.CompletedTask;
        }
    }
}
