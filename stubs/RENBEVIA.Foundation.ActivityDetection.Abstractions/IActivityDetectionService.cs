// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.ActivityDetection.Abstractions (not served by any registry).
using Microsoft.Maui.ApplicationModel;
using RENBEVIA.Foundation.ActivityDetection.Abstractions.Models;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Bluetooth.Abstractions.Models;

namespace RENBEVIA.Foundation.ActivityDetection.Abstractions
{
    /// <summary>
    /// Detects the wearer's motion with the phone's sensors and writes it to the hearing instruments.
    /// </summary>
    public interface IActivityDetectionService
    {
        /// <summary>
        /// Raised when the detection fails.
        /// </summary>
        event EventHandler<ErrorType> ErrorOccurred;

        /// <summary>
        /// Raised when the detected motion changes.
        /// </summary>
        event EventHandler<MotionInformation> MotionInformationChanged;

        /// <summary>
        /// Starts detecting and writing to the hearing system; true when started.
        /// </summary>
        Task<bool> StartActivityDetection(CancellationToken cancellationToken, IHearingSystem hearingSystem);

        /// <summary>
        /// Stops detecting; true when stopped.
        /// </summary>
        Task<bool> StopActivityDetection(CancellationToken cancellationToken);

        /// <summary>
        /// State of the phone's motion permission.
        /// </summary>
        Task<PermissionStatus> GetPermissionStatusAsync();

        /// <summary>
        /// Asks for the phone's motion permission; true when granted.
        /// </summary>
        Task<bool> RequestPermissionAsync(CancellationToken cancellationToken);
    }
}
