namespace Component.RemoteControl.Contracts.Internals;

/// <summary>
/// Icon and alerts of the top banner.
/// </summary>
internal interface ITopBannerViewModelHelper
{
    /// <summary>
    /// The brand's digital assistant icon, or null when the brand has none.
    /// </summary>
    Task<string?> GetDigitalAssistantIcon();

    /// <summary>
    /// Shows an alert.
    /// </summary>
    Task<bool> CreateAlert(string message, string title = "", string acceptText = "", string cancelText = "", string iconName = "");
}
