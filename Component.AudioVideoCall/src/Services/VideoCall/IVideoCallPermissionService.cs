using Component.AudioVideoCall.Core.Models;
using Microsoft.Maui.Devices;

namespace Component.AudioVideoCall.Services.VideoCall
{
    /// <summary>
    /// Service that handles video call permissions.
    /// </summary>
    public interface IVideoCallPermissionService
    {
        /// <summary>
        /// Requests the permissions for a video call.
        /// </summary>
        /// <param name="callType">The type of the call.</param>
        /// <param name="devicePlatform">The device platform.</param>
        /// <param name="closeConnection">The action to close the connection.</param>
        /// <returns>A task that represents the asynchronous operation. The task result is a boolean indicating whether the permissions were granted.</returns>
        Task<bool> RequestPermissionsAsync(
            CallType callType,
            DevicePlatform devicePlatform,
            Action<CallConnectionState> closeConnection);
    }
}
