// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.Bluetooth.Abstractions (not served by any registry).
using RENBEVIA.Foundation.Bluetooth.Abstractions.Models;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace RENBEVIA.Foundation.Bluetooth.Abstractions
{
    /// <summary>
    /// Speech in loud noise focus of the hearing instruments.
    /// </summary>
    public interface ISlnfExtension : IWritableExtension<Slnf>
    {
        /// <summary>
        /// Whether the focus can be read on the side.
        /// </summary>
        ValueTask<bool> CanGetAsync(Side side, CancellationToken cancellationToken);

        /// <summary>
        /// Raised when a side's focus changes.
        /// </summary>
        event EventHandler<SlnfChangedArgs> Changed;
    }
}
