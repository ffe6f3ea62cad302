using Component.Contracts;
using Component.DigitalAssistant.Configuration;
using Component.DigitalAssistant.Interfaces;
using Component.DigitalAssistant.Models;
using Component.DigitalAssistant.Utility;

namespace Component.DigitalAssistant.Chat.MenuEntries;

/// <summary>
/// Writes the hearing-care professional's original settings, stored before the assistant's first
/// change, back to the hearing aids once the user confirms.
/// </summary>
public class RevertChangesMenuEntry : MenuEntry
{
    private readonly IDigitalAssistantClientAdapter _clientAdapter;
    private readonly ILocalizationService _localizationService;
    private readonly IHearingSystemAdapter _hearingSystemAdapter;
    private readonly IConfigurationService _configurationService;

    public RevertChangesMenuEntry(string helperText, IDigitalAssistantClientAdapter clientAdapter, ILocalizationService localizationService,
        IHearingSystemAdapter hearingSystemAdapter, IConfigurationService configurationService) : base(LocalizationKeys.RevertChanges, helperText)
    {
        _clientAdapter = clientAdapter;
        _localizationService = localizationService;
        _hearingSystemAdapter = hearingSystemAdapter;
        _configurationService = configurationService;
    }

    public override async Task<bool> Invoke()
    {
        return await _clientAdapter.CreateAlert(Localize(LocalizationKeys.RevertChangesHelperText), Localize(LocalizationKeys.RevertChanges), Localize(LocalizationKeys.RevertChanges), Localize(LocalizationKeys.Cancel))
               && await RevertChanges();
    }

    public override async Task<bool> InvokeAlertWithIcon()
    {
        return await _clientAdapter.CreateAlertWithIcon(Localize(LocalizationKeys.RevertChangesHelperText), Localize(LocalizationKeys.RevertChanges), Localize(LocalizationKeys.RevertChanges), Localize(LocalizationKeys.Cancel), Icons.AlertIcon)
               && await RevertChanges();
    }

    /// <summary>
    /// Fails when no original settings are stored for the connected hearing aid's assistant id or
    /// the hearing aids do not take them.
    /// </summary>
    private async Task<bool> RevertChanges()
    {
        var digitalAssistantGuid = await _hearingSystemAdapter.GetDigitalAssistantGuidAsync();
        var originalFittingSettings = await _configurationService.GetConfiguration(ConfigurationKeys.originalFittingSettings);
        if (digitalAssistantGuid is null || originalFittingSettings is null
            || !originalFittingSettings.TryGetValue(digitalAssistantGuid, out var original))
        {
            return false;
        }

        var actorSettings = new ActorSettings
        {
            NaturalFocusStrength = original.NaturalFocusStrength,
            OwnVoiceStrength = original.OwnVoiceStrength,
            CBFS_GainOffsets = original.CbfsGainOffsets,
            CBFS_CR1Offsets = original.CbfsCr1Offsets,
            CBFS_CR2Offsets = original.CbfsCr2Offsets,
            Sbss = original.Sbss
        };
        if (!await _hearingSystemAdapter.SetActorSettingsAsync(actorSettings))
        {
            return false;
        }

        await _hearingSystemAdapter.ResetChangedAsync();
        await _configurationService.SetConfiguration(ConfigurationKeys.HaveThereBeenAnyDaChanges, false);
        await _configurationService.SetConfiguration(ConfigurationKeys.IsRevertToHCPSettingProcessed, true);
        return true;
    }

    private string Localize(string localizationKey)
    {
        return _localizationService.GetLocalizedString(localizationKey);
    }
}
