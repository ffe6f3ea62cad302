// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.Bluetooth.Wellbeing.Abstractions (not served by any registry).
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Bluetooth.Wellbeing.Abstractions.Models;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace RENBEVIA.Foundation.Bluetooth.Wellbeing.Abstractions
{
    /// <summary>
    /// Wellbeing data logging of the hearing instruments.
    /// </summary>
    public interface IWellbeingExtension : IExtension
    {
        /// <summary>
        /// Side whose data logging is read.
        /// </summary>
        Task<Side> GetReadoutSide();

        /// <summary>
        /// Whether the side counts steps.
        /// </summary>
        Task<bool> IsStepCounterSupportedAsync(Side side, CancellationToken cancellationToken);

        /// <summary>
        /// Whether the side detects the wearer's own voice.
        /// </summary>
        Task<bool> IsOwnVoiceDetectionSupportedAsync(Side side);

        /// <summary>
        /// Whether the own voice detection training of the side succeeded.
        /// </summary>
        Task<bool> GetOwnVoiceDetectionTrainingSuccessfulAsync(Side side, CancellationToken cancellationToken);

        /// <summary>
        /// Lifetime minutes per mobility class and the step counter of the side.
        /// </summary>
        Task<DataLoggingWellbeingDto> GetSnapshotMobilityClassesAsync(Side side, CancellationToken cancellationToken);

        /// <summary>
        /// Unix time in seconds of the side's last data logging reset.
        /// </summary>
        Task<long> GetDataLoggingResetTimeStampAsync(Side side, CancellationToken cancellationToken);

        /// <summary>
        /// Operation time counter of the side, one step per fit packet.
        /// </summary>
        Task<uint> GetOperationTimeCounterAsync(Side side, CancellationToken cancellationToken);

        /// <summary>
        /// Minute within the current fit packet the side has reached.
        /// </summary>
        Task<uint> GetLatestFitMinuteAsync(Side side, CancellationToken cancellationToken);

        /// <summary>
        /// Fit packet of the side at the offset from the newest one; null when it could not be read.
        /// </summary>
        Task<FitPacketDto> GetFitPacketAsync(Side side, uint offset, CancellationToken cancellationToken);
    }
}
