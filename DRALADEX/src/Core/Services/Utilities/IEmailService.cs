using Microsoft.Maui.ApplicationModel.Communication;

namespace DRALADEX.Core.Services.Utilities;

/// <summary>
/// Writes emails through the platform.
/// </summary>
public interface IEmailService
{
    /// <summary>
    /// Opens the mail app with the message.
    /// </summary>
    Task ComposeWithoutSplitScreen(EmailMessage message);
}
