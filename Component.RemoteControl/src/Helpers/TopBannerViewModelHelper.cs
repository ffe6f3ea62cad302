/*
 * Supplies the top banner with the digital assistant icon, read from branding metadata, and passes
 * alert requests through to the alert service.
 */
using Component.Branding.Abstractions;
using Component.Contracts;
using Component.RemoteControl.Contracts.Internals;

namespace Component.RemoteControl.Helpers;

internal class TopBannerViewModelHelper : ITopBannerViewModelHelper
{
    private readonly IBrandingService _brandingService;
    private readonly IAlertService _alertService;
    private const string DigitalAssistant = "Assistant";

    public TopBannerViewModelHelper(IBrandingService brandingService, IAlertService alertService)
    {
        _brandingService = brandingService;
        _alertService = alertService;
    }

    public async Task<string?> GetDigitalAssistantIcon()
    {
        var daMetaData = await _brandingService.GetMetaDataIfExists<string>(DigitalAssistant);
        // The branding lookup returns a found flag and a value. The icon name is returned only
        // when the flag is set; otherwise the result is null.
        return daMetaData.Item1 ? daMetaData.Item2 : null;
    }

    /// <summary>
    /// The empty-string defaults are forwarded unchanged; how empty texts are shown is up to the
    /// alert service.
    /// </summary>
    public Task<bool> CreateAlert(string message, string title = "", string acceptText = "", string cancelText = "", string iconName = "")
    {
        return _alertService.CreateAlert(message, title, acceptText, cancelText, iconName);
    }
}
