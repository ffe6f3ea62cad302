/*
 * Backs the popup that edits a daily time target for physical or hearing activity, reading and
 * writing the matching enable flag and target duration through the configuration service.
 * InitializeData loads the stored values, fills the picker columns and installs a pair of format
 * and parse delegates for the category. SetSelectedItem and ParseSelectedItem only call those
 * delegates, so they work only after InitializeData has run. Save writes the flag, then the parsed
 * picker selection with a zero choice replaced by one increment, and passes two tracking event
 * names.
 */
using System;
using System.Globalization;
using System.Threading.Tasks;
using Component.Contracts;
using Component.Wellbeing.ActiveHealth.ViewModel.Helper;
using Component.Wellbeing.Contracts.Services;

namespace Component.Wellbeing.ActiveHealth.ViewModel;

public class ActivityTargetSettingsPopupViewModel : TargetSettingsPopupViewModel<TimeSpan>
{
    /// <summary>
    /// Custom TimeSpan format in which the backslash escapes the colon, so 9 hours renders as
    /// "09:00".
    /// </summary>
    private readonly string _hearingActivityFormat = "hh\\:mm";

    /// <summary>
    /// Both delegates stay null until InitializeData takes one of its two branches; with any other
    /// category they remain null and SetSelectedItem would throw.
    /// </summary>
    private Func<string, TimeSpan> _timeParseFunc;

    private Func<TimeSpan, string> _timeFormatFunc;

    public ActivityTargetSettingsPopupViewModel(IUiThreadService uiThreadService, IPopupNavigationService popupNavigationService, IConfigurationService configurationService, ILocalizationService localizationService, IWellbeingDataTrackingService wellbeingDataTrackingService)
        : base(uiThreadService, popupNavigationService, configurationService, localizationService, wellbeingDataTrackingService)
    {
    }

    protected override async Task InitializeData()
    {
        // Physical targets are whole minutes: a 30-minute value gives the label and picker item
        // "30", and "45" parses back to 45 minutes.
        if (ActiveHealthCategory == Component.Wellbeing.ActiveHealth.Helper.ActiveHealthCategory.PhysicalActivity)
        {
            TargetSettingsEnabled = await ConfigurationService.GetConfiguration(ConfigurationKeys.PhysicalActivityTargetSettingsEnabled);
            // Snapshot of the loaded flag, taken before the user can toggle TargetSettingsEnabled.
            InitialTargetSettingState = TargetSettingsEnabled;
            TargetValue = await ConfigurationService.GetConfiguration(ConfigurationKeys.PhysicalActivityTargetSettings);
            TargetValueLabel = TargetValue.TotalMinutes.ToString(CultureInfo.InvariantCulture);
            TargetActivityLabel = LocalizationService.GetLocalizedString("Wellbeing_TargetSettings_Activity");
            HeaderText = LocalizationService.GetLocalizedString("Wellbeing_TargetSettings_TargetLabelPhysicalActivity");
            RecommendationText = LocalizationService.GetLocalizedString("Wellbeing_TargetSettings_PhysicalActivityTargetRecommendation");
            AddPickerColumns(new PhysicalActivityTargetSettingsTimeIntervals(LocalizationService));
            // One placeholder matches the single minutes column; the hearing branch uses two
            // placeholders, for hours and minutes.
            StringFormat = "{0}";
            _timeFormatFunc = (TimeSpan time) => time.TotalMinutes.ToString(CultureInfo.InvariantCulture);
            _timeParseFunc = (string minutes) => TimeSpan.FromMinutes(int.Parse(minutes));
        }
        else if (ActiveHealthCategory == Component.Wellbeing.ActiveHealth.Helper.ActiveHealthCategory.HearingActivity)
        {
            // Hearing targets are hours and minutes: 9 hours becomes "09:00", and TimeSpan.Parse
            // turns "07:30" back into 7.5 hours.
            TargetSettingsEnabled = await ConfigurationService.GetConfiguration(ConfigurationKeys.HearingActivityTargetSettingsEnabled);
            InitialTargetSettingState = TargetSettingsEnabled;
            TargetValue = await ConfigurationService.GetConfiguration(ConfigurationKeys.HearingActivityTargetSettings);
            TargetValueLabel = TargetValue.ToString(_hearingActivityFormat, CultureInfo.InvariantCulture);
            TargetActivityLabel = LocalizationService.GetLocalizedString("Wellbeing_Hearing_Graph_Legend_Title");
            HeaderText = LocalizationService.GetLocalizedString("Wellbeing_TargetSettings_TargetLabelHearingActivity");
            RecommendationText = LocalizationService.GetLocalizedString("Wellbeing_TargetSettings_HearingActivityTargetRecommendation");
            AddPickerColumns(new HearingActivityTargetSettingsTimeIntervals(LocalizationService));
            StringFormat = "{0}:{1}";
            _timeFormatFunc = (TimeSpan time) => time.ToString(_hearingActivityFormat, CultureInfo.InvariantCulture);
            _timeParseFunc = (string time) => TimeSpan.Parse(time);
        }
        // Set after the branch, whatever the category.
        ToolbarHeaderText = LocalizationService.GetLocalizedString("Wellbeing_TargetSettings_Hours");
        // Runs last, once TargetValue and the format delegate have both been assigned.
        SetSelectedItem();
    }

    protected override void Save()
    {
        if (ActiveHealthCategory == Component.Wellbeing.ActiveHealth.Helper.ActiveHealthCategory.PhysicalActivity)
        {
            // The enabled flag is written first and the target right after it, even when the
            // target was not changed.
            ConfigurationService.SetConfiguration(ConfigurationKeys.PhysicalActivityTargetSettingsEnabled, TargetSettingsEnabled);
            ConfigurationService.SetConfiguration(ConfigurationKeys.PhysicalActivityTargetSettings, ParseSelectedItemOrDefault());
            // Passes this category's event names for a target change and for a change of the
            // enabled state.
            TrackData("PhysicalActivityTargetSettingsChanged", "PhysicalActivityTargetSettingsStateChanged");
        }
        else if (ActiveHealthCategory == Component.Wellbeing.ActiveHealth.Helper.ActiveHealthCategory.HearingActivity)
        {
            ConfigurationService.SetConfiguration(ConfigurationKeys.HearingActivityTargetSettingsEnabled, TargetSettingsEnabled);
            ConfigurationService.SetConfiguration(ConfigurationKeys.HearingActivityTargetSettings, ParseSelectedItemOrDefault());
            TrackData("HearingActivityTargetSettingsChanged", "HearingActivityTargetSettingsStateChanged");
        }
    }

    protected override void SetSelectedItem()
    {
        // Turns the stored target into the picker's string form, so the matching picker item
        // starts out selected.
        SelectedItem = _timeFormatFunc(TargetValue);
    }

    protected override TimeSpan ParseSelectedItem()
    {
        return _timeParseFunc(SelectedItem);
    }

    /// <summary>
    /// Stops a zero target from being saved. If the selection parses to TimeSpan.Zero, for example
    /// "0" in the physical picker or "00:00" in the hearing one, the result becomes one increment
    /// period of that category's interval class.
    /// </summary>
    private TimeSpan ParseSelectedItemOrDefault()
    {
        TimeSpan result = ParseSelectedItem();
        if (result == TimeSpan.Zero)
        {
            // Any category other than physical takes the hearing increment.
            result = ((ActiveHealthCategory != Component.Wellbeing.ActiveHealth.Helper.ActiveHealthCategory.PhysicalActivity) ? TimeSpan.FromMinutes(HearingActivityTargetSettingsTimeIntervals.IncrementPeriodInMinutes) : TimeSpan.FromMinutes(PhysicalActivityTargetSettingsTimeIntervals.IncrementPeriodInMinutes));
        }

        return result;
    }
}
