// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.Bluetooth.Abstractions (not served by any registry).
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace RENBEVIA.Foundation.Bluetooth.Abstractions
{
    /// <summary>
    /// Current program of the hearing instruments.
    /// </summary>
    public interface IProgramExtension : IReadableExtension<ProgramId>
    {
    }
}
