// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.Bluetooth.Abstractions (not served by any registry).
using RENBEVIA.Foundation.Bluetooth.Abstractions.Models;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace RENBEVIA.Foundation.Bluetooth.Abstractions
{
    /// <summary>
    /// A hearing system reached over Bluetooth.
    /// </summary>
    public interface IHearingSystem
    {
        /// <summary>
        /// Side that leads the system.
        /// </summary>
        Side MasterSide { get; }

        /// <summary>
        /// Sides the system has.
        /// </summary>
        IEnumerable<Side> Sides { get; }

        /// <summary>
        /// Raised when the high performance state changes.
        /// </summary>
        event EventHandler<HighPerformanceStateChangedArgs> HighPerformanceStateChange;

        /// <summary>
        /// Raised when the system is selected or deselected.
        /// </summary>
        event EventHandler<SelectionStatus> SelectionStatusChanged;

        /// <summary>
        /// Whether the system has the side.
        /// </summary>
        bool HasSide(Side side);

        /// <summary>
        /// Text that names the system for one side.
        /// </summary>
        string ToString(Side side);

        /// <summary>
        /// Selects the system; true on success.
        /// </summary>
        Task<bool> SelectAsync(CancellationToken cancellationToken = default);

        /// <summary>
        /// Deselects the system.
        /// </summary>
        Task DeselectAsync(CancellationToken cancellationToken = default);

        /// <summary>
        /// The feature of type T.
        /// </summary>
        T GetExtension<T>(params object[] args) where T : IExtension;

        /// <summary>
        /// High performance state of one side.
        /// </summary>
        HighPerformanceState GetHighPerformanceState(Side side);
    }
}
