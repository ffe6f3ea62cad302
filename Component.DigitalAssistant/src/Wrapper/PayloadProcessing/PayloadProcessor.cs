using Component.Contracts;
using Component.DigitalAssistant.Configuration;
using Component.DigitalAssistant.Facade.Payload;
using Component.DigitalAssistant.Interfaces;

namespace Component.DigitalAssistant.Wrapper.PayloadProcessing;

/// <summary>
/// Writes a solution's settings to the hearing aids and records that the assistant changed them,
/// with the app version that did.
/// </summary>
public class PayloadProcessor
{
    private readonly IHearingSystemAdapter _hearingSystemAdapter;
    private readonly IConfigurationService _configurationService;
    private readonly IApplicationVersionService _applicationVersionService;

    public PayloadProcessor(IHearingSystemAdapter hearingSystemAdapter, IConfigurationService configurationService,
        IApplicationVersionService applicationVersionService)
    {
        _hearingSystemAdapter = hearingSystemAdapter;
        _configurationService = configurationService;
        _applicationVersionService = applicationVersionService;
    }

    /// <summary>
    /// Throws when the hearing aids do not take the settings, so the conversation shows its error.
    /// </summary>
    public async Task ProcessResponsePayload(ResponsePayload responsePayload)
    {
        if (responsePayload?.ActorSettings is null)
        {
            return;
        }

        if (!await _hearingSystemAdapter.SetActorSettingsAsync(responsePayload.ActorSettings))
        {
            throw new InvalidOperationException("The hearing aids did not take the assistant's settings.");
        }

        await _configurationService.SetConfiguration(ConfigurationKeys.HaveThereBeenAnyDaChanges, true);
        await _configurationService.SetConfiguration(ConfigurationKeys.AppVersionOfDaChanges, _applicationVersionService.CurrentVersion);
    }
}
