using Component.AudioVideoCall.Core.Models;

namespace Component.AudioVideoCall.Services.VideoCall
{
    /// <summary>
    /// Interface for the VideoCall adapter, which provides methods for integrating video call functionality.
    /// </summary>
    public interface IVideoCallAdapter
    {
        /// <summary>
        /// Asynchronously gets the authentication token.
        /// </summary>
        /// <returns>The authentication token.</returns>
        Task<string> GetAuthTokenAsync();

        /// <summary>
        /// Gets the base URL for the video call service.
        /// </summary>
        /// <returns>The base URL.</returns>
        string GetVideoCallBaseUrl();

        /// <summary>
        /// Asynchronously gets the HCP (Healthcare Professional) details.
        /// </summary>
        /// <returns>The HCP details.</returns>
        Task<HcpDetails>? GetHcpDetailsAsync();

        /// <summary>
        /// Gets the localized string for the specified translation key.
        /// </summary>
        /// <param name="localizationKey">The translation key.</param>
        /// <param name="args">Additional arguments for formatting the translation.</param>
        /// <returns>The localized string.</returns>
        string GetLocalizedString(string localizationKey, params string[] args);

        /// <summary>
        /// Retrieves the video call BLE (Bluetooth Low Energy) model.
        /// </summary>
        /// <returns>The video call BLE model.</returns>
        VideoCallBleModel GetVideoCallBleModel();

        /// <summary>
        /// Displays a dialog box with the specified title, message, and button options.
        /// </summary>
        /// <param name="title">The title of the dialog.</param>
        /// <param name="message">The message to display in the dialog.</param>
        /// <param name="accept">The text for the accept button.</param>
        /// <param name="cancel">The text for the cancel button.</param>
        /// <param name="acceptCallback">The callback to invoke when the accept button is clicked.</param>
        void ShowDialogBox(string title, string message, string accept, string cancel = "", Action? acceptCallback = null);

        /// <summary>
        /// Determines whether the dialog box is currently shown.
        /// </summary>
        /// <returns><c>true</c> if the dialog box is shown; otherwise, <c>false</c>.</returns>
        bool IsDialogBoxShown();

        /// <summary>
        /// Closes the dialog box.
        /// </summary>
        void CloseDialogBox();
    }
}
