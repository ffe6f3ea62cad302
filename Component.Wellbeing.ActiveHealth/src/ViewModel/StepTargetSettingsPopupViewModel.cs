/*
 * Drives the step goal popup by supplying the step-counter data and rules to the generic target
 * settings popup. The base Initialize clears the picker list, then calls InitializeData, then
 * builds the Cancel and Save commands. InitializeData loads the enabled flag and stored goal from
 * configuration, fills the picker and selects the stored goal. Save writes the picked goal back
 * and reports what changed.
 */
namespace Component.Wellbeing.ActiveHealth.ViewModel;

using System;
using System.Globalization;
using System.Threading.Tasks;
using global::Component.Command;
using global::Component.Contracts;
using global::Component.Wellbeing.ActiveHealth.ViewModel.Helper;
using global::Component.Wellbeing.Contracts.Services;

/// <summary>
/// Target settings popup viewmodel for step counter.
/// </summary>
public class StepTargetSettingsPopupViewModel : TargetSettingsPopupViewModel<int>
{
    /// <summary>
    /// Creates an instance of <see cref="StepTargetSettingsPopupViewModel"/>.
    /// </summary>
    /// <param name="uiThreadService">The UI thread service instance.</param>
    /// <param name="popupNavigationService">The popupNavigationService instance.</param>
    /// <param name="configurationService">The configurationService instance.</param>
    /// <param name="localizationService">The localizationService instance.</param>
    /// <param name="wellbeingDataTrackingService">The wellbeingDataTrackingService instance.</param>
    public StepTargetSettingsPopupViewModel
        (IUiThreadService uiThreadService,
        IPopupNavigationService popupNavigationService,
        IConfigurationService configurationService,
        ILocalizationService localizationService,
        IWellbeingDataTrackingService wellbeingDataTrackingService)
        : base(uiThreadService, popupNavigationService, configurationService, localizationService, wellbeingDataTrackingService)
    {
    }

    /// <inheritdoc/>
    protected override async Task InitializeData()
    {
        TargetSettingsEnabled = await ConfigurationService.GetConfiguration<bool>(ConfigurationKeys.StepCounterTargetSettingsEnabled);
        // Kept so TrackData reports a state event only when the toggle differs from its value when
        // the popup opened.
        InitialTargetSettingState = TargetSettingsEnabled;
        var storedTargetValue = await ConfigurationService.GetConfiguration<int>(ConfigurationKeys.StepCounterTargetSettings);
        TargetValue = storedTargetValue;
        // Invariant culture keeps this text in the same form that ParseSelectedItem reads back.
        TargetValueLabel = TargetValue.ToString(CultureInfo.InvariantCulture);
        TargetActivityLabel = LocalizationService.GetLocalizedString("Wellbeing_StepCounter_Graph_Legend_Title");
        HeaderText = LocalizationService.GetLocalizedString("Wellbeing_TargetSettings_Steps");
        RecommendationText = LocalizationService.GetLocalizedString("Wellbeing_TargetSettings_StepCounterTargetRecommendation");
        AddPickerColumns(new StepCounterTargetSettingsCountIntervals(LocalizationService));
        StringFormat = "{0}";
        ToolbarHeaderText = LocalizationService.GetLocalizedString("Wellbeing_Menu_StepCounter_Title");
        // Selecting the stored goal also sets TargetValueLabel through the SelectedItem setter.
        SetSelectedItem();
    }

    /// <inheritdoc/>
    protected override void SetSelectedItem()
    {
        // Cancel calls this too, which puts the picker back on the goal loaded at open.
        SelectedItem = TargetValue.ToString(CultureInfo.InvariantCulture);
    }

    /// <inheritdoc/>
    protected override void Save()
    {
        ConfigurationService.SetConfiguration(ConfigurationKeys.StepCounterTargetSettingsEnabled, TargetSettingsEnabled);
        // TargetValue still holds the loaded goal, so TrackData can compare it with the picked
        // one: stored 5000 and picked 8000 sends one event carrying 8000.
        ConfigurationService.SetConfiguration(ConfigurationKeys.StepCounterTargetSettings, ParseSelectedItem());
        TrackData("StepCounterTargetSettingsChanged", "StepCounterTargetSettingsStateChanged");
    }

    /// <inheritdoc/>
    protected override int ParseSelectedItem()
    {
        // Expects integer text in invariant culture, the form SetSelectedItem writes.
        return int.Parse(SelectedItem, CultureInfo.InvariantCulture);
    }
}
