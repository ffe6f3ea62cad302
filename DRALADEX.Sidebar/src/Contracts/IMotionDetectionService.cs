using Component.Branding.Abstractions.Enums;
using Component.Contracts.Models;

namespace DRALADEX.Sidebar.Contracts;

/// <summary>
/// Interface for managing motion detection operations on devices, including requesting motion detection permissions,
/// and starting or stopping motion detection.
/// </summary>
public interface IMotionDetectionService
{
    /// <summary>
    /// Gets the current state of the motion detection feature.
    /// </summary>
    /// <remarks>Possible values are:
    /// <para><see cref="FeatureStatus.Enabled"/>: Motion detection is enabled.</para>
    /// <para><see cref="FeatureStatus.Disabled"/>: Motion detection is disabled or permission has not been granted by the HA.</para>
    /// <para><see cref="FeatureStatus.Unknown"/>: Motion detection is unknown or permission has not been set by the HA yet.</para>
    /// </remarks>
    FeatureStatus State { get; }

    /// <summary>
    /// Starts the motion detection.
    /// </summary>
    /// <remarks>This method requests motion detection permission from the HA if it is unknown.
    /// If the permission is granted, it starts motion detection and sets the motion detection state to enabled.
    /// If the permission is denied, it sets the motion detection state to disabled.</remarks>
    /// <returns>
    /// A task that represents the asynchronous operation. 
    /// The task result contains a value indicating whether the motion detection started successfully.
    /// </returns>
    Task<bool> StartAsync();

    /// <summary>
    /// Stops the motion detection.
    /// </summary>
    /// <returns>
    /// A task that represents the asynchronous operation.
    /// The task result contains a value indicating whether the motion detection stopped successfully.
    /// </returns>
    Task<bool> StopAsync();

    /// <summary>
    /// Checks if the motion detection permission has been granted by the user in Settings from the main active
    /// hearing aid.
    /// </summary>
    /// <returns>
    /// A task that represents the asynchronous operation.
    /// The task result contains a value indicating whether the motion detection permission has been granted by the user.
    /// </returns>
    Task<bool> IsMotionDetectionPermissionGranted();

    /// <summary>
    /// Requests motion detection permission.
    /// If the permission has been denied before, it will request the permission again from the main active hearing
    /// aid. If it has not been requested yet, it will ask the user for the permission.
    /// </summary>
    /// <returns>
    /// A task that represents the asynchronous operation. 
    /// The task result contains a value indicating whether the motion detection permission has been granted by the
    /// main active hearing aid.
    /// </returns>
    Task<bool> RequestMotionDetectionPermission();

    /// <summary>
    /// Checks whether motion detection is supported on the hardware device.
    /// </summary>
    /// <param name="cancellationToken">A token that can be used to cancel the operation.</param>
    /// <returns>
    /// A task that represents the asynchronous operation.
    /// The task result contains a value indicating whether motion detection is supported on the hardware device.
    /// </returns>
    Task<bool> IsSupported(CancellationToken cancellationToken);
}
