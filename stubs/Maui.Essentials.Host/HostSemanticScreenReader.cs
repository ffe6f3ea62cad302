// Stand-in for the platform side of MAUI Essentials, which throws on plain net10.0 (the host supplies it).
using System.Collections.Concurrent;
using Microsoft.Maui.Accessibility;

namespace Maui.Essentials.Host
{
    /// <summary>
    /// The phone's screen reader: the texts announced are kept, oldest first.
    /// </summary>
    public class HostSemanticScreenReader : ISemanticScreenReader
    {
        private readonly ConcurrentQueue<string> _announced = new();

        /// <summary>
        /// The texts announced, oldest first.
        /// </summary>
        public IReadOnlyList<string> Announced => _announced.ToList();

        /// <inheritdoc />
        public void Announce(string text) => _announced.Enqueue(text);
    }
}
