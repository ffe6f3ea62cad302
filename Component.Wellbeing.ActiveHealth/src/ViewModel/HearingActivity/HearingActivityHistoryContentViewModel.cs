namespace Component.Wellbeing.ActiveHealth.ViewModel.HearingActivity;

/// <summary>
/// Represents the view model for the hearing activity history.
/// </summary>
public class HearingActivityHistoryContentViewModel : HistoryContentViewModel
{
    private readonly IThemeProvider _themeProvider;
    /// <summary>
    /// A 1-hour minimum per period keeps the chart axis from collapsing to zero when the data are
    /// empty or very small.
    /// </summary>
    internal static readonly IDictionary<HistoricPeriod, int> DefaultMaxValuesPerHistoricPeriod =
        new Dictionary<HistoricPeriod, int>
        {
            { HistoricPeriod.Day, 1 },
            { HistoricPeriod.Week, 1 },
            { HistoricPeriod.Month, 1 },
            { HistoricPeriod.Year, 1 }
        };

    private HearingActivitySumDisplayViewModel _hearingTimeDisplayViewModel;
    private int _maxHour;

    /// <summary>
    /// Gets or sets the maximum hour for the history chart.
    /// </summary>
    public int MaxHour
    {
        get => _maxHour;
        set => SetValue(ref _maxHour, value);
    }

    /// <summary>
    /// Gets or sets the view model for displaying the hearing activity.
    /// </summary>
    public HearingActivitySumDisplayViewModel HearingTimeDisplayViewModel
    {
        get => _hearingTimeDisplayViewModel;
        set => SetValue(ref _hearingTimeDisplayViewModel, value);
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="HearingActivityHistoryContentViewModel"/> class.
    /// </summary>
    /// <param name="uiThreadService">The UI thread service.</param>
    /// <param name="deviceInformationService">The device information service.</param>
    /// <param name="localizationService">The localization service.</param>
    /// <param name="popupNavigationService">The popup navigation service.</param>
    /// <param name="dateTimeProvider">The date time provider.</param>
    /// <param name="hearingTimeDisplayViewModel">The hearing time display view model.</param>
    /// <param name="cultureInfoService">The culture info service.</param>
    /// <param name="fallbackFontProvider">The fallback font provider.</param>
    /// <param name="infoPopupViewModel">Info Popup</param>
    /// <param name="themeProvider">Gets the theme for the active color mapping.</param>
    public HearingActivityHistoryContentViewModel(IUiThreadService uiThreadService,
        IDeviceInformationService deviceInformationService,
        ILocalizationService localizationService,
        IPopupNavigationService popupNavigationService,
        IDateTimeProvider dateTimeProvider,
        HearingActivitySumDisplayViewModel hearingTimeDisplayViewModel,
        ICultureInfoService cultureInfoService,
        IFallbackFontProvider fallbackFontProvider,
        InfoPopupViewModel infoPopupViewModel,
        IThemeProvider themeProvider)
        : base(uiThreadService, localizationService, deviceInformationService, popupNavigationService,
            dateTimeProvider, cultureInfoService, infoPopupViewModel, themeProvider)
    {
        _themeProvider = themeProvider;
        _hearingTimeDisplayViewModel = hearingTimeDisplayViewModel;
    }

    /// <summary>
    /// Prepares the activity chart for a given historic period.
    /// </summary>
    /// <param name="wellbeingData">The wellbeing data.</param>
    /// <param name="historicPeriod">The historic period.</param>
    protected override void PrepareActivityChart(WellbeingData wellbeingData, HistoricPeriod historicPeriod)
    {
        // Entries come from CurrentHistorySelection, while the max hour uses the historicPeriod
        // argument; both must name the same period for the total and the axis to agree.
        CalculateWearingTimeForGivenHistoricPeriod(
            WellbeingHistoricData.ForHistoricPeriod(CurrentHistorySelection, Activity.HearingActivity));

        SetSelectedHistoryChartMaxHour(historicPeriod);
    }

    /// <summary>
    /// Gets the chart entries for hearing activity.
    /// </summary>
    /// <returns>Hearing activity entries for chart.</returns>
    protected override Dictionary<string, ObservableCollection<ChartEntry>> GetChartEntries()
    {
        var hearingActivityEntries = GenerateEntries(Activity.HearingActivity);

        return new Dictionary<string, ObservableCollection<ChartEntry>>
        {
            {PrimaryEntriesKey, hearingActivityEntries},
        };
    }

    /// <summary>
    /// Generates a single chart entry for the given activity record.
    /// </summary>
    /// <param name="activityRecord">The activity record.</param>
    /// <param name="isHighlightedEntry">Whether the entry is highlighted.</param>
    /// <param name="activity">The activity.</param>
    /// <returns>Generated chart entry.</returns>
    protected override ChartEntry GenerateSingleEntry(ActivityRecord activityRecord, bool isHighlightedEntry,
        Activity activity)
    {
        // A null record yields a null entry, which callers must allow for.
        if (activityRecord == null)
        {
            return null;
        }

        // Bar height is in hours; for example 2 h 30 min gives 2.5.
        return new ChartEntry((float)activityRecord.Duration.TotalHours)
        {
            TextColor = isHighlightedEntry
                ? _themeProvider.ActiveColorMapping.History_Graph_Highlighted_LabelTextColor.ToSKColor()
                : _themeProvider.ActiveColorMapping.History_Graph_LabelTextColor.ToSKColor(),
            ValueLabel = string.Join(" ",
                new List<string>
                {
                    string.Format(CultureInfo.InvariantCulture, "{0}:{1:00}", (int)activityRecord.Duration.TotalHours, activityRecord.Duration.Minutes),
                    "h"
                }),
            Label = GenerateXAxisLabelForHistoryEntry(activityRecord, CurrentHistorySelection),
            Color = SelectActivityBarColor(activityRecord, activity)
        };
    }

    /// <summary>
    /// Calculate the wearing time for a given set of history entries
    /// </summary>
    /// <param name="currentHistoryEntries">The current set of entries</param>
    private void CalculateWearingTimeForGivenHistoricPeriod(
        IEnumerable<ActivityRecord> currentHistoryEntries)
    {
        // The day view shows today's total from the daily record; other periods sum the listed
        // entries.
        if (CurrentHistorySelection == HistoricPeriod.Day)
        {
            var todayTotalHearingActivityDuration =
                WellbeingHistoricData.ForActualPeriod(ActualPeriod.Daily, Activity.HearingActivity);

            HearingTimeDisplayViewModel.UpdateForOverview(todayTotalHearingActivityDuration.Duration);
        }
        else
        {
            // For example, entries of 3 h and 4 h 30 min give a total of 7 h 30 min. The sum
            // covers the whole selected period, not only a week.
            var week = currentHistoryEntries.Sum(x => x.Duration.TotalMilliseconds);
            HearingTimeDisplayViewModel.UpdateForHistory(TimeSpan.FromMilliseconds(week));
        }
    }

    /// <summary>
    /// Sets the max hour to the selected history chart
    /// </summary>
    /// <param name="historicPeriod">The currently selected history period shown</param>
    private void SetSelectedHistoryChartMaxHour(HistoricPeriod historicPeriod)
    {
        // With no entries, Max would throw on an empty sequence, so the default is used instead.
        if (!WellbeingHistoricData.ForHistoricPeriod(historicPeriod, Activity.HearingActivity).Any())
        {
            MaxHour = DefaultMaxValuesPerHistoricPeriod[historicPeriod];
            // MaxValue is kept equal to MaxHour so the chart scale and the hour labels match.
            MaxValue = MaxHour;
            return;
        }

        var maxHearingActivityHour = WellbeingHistoricData.ForHistoricPeriod(historicPeriod, Activity.HearingActivity).Select(e => e.Duration.TotalHours).Max();
        // The axis rounds up to whole hours and never goes below the default; for example, a
        // maximum of 6.2 h gives 7, and 0.3 h gives 1.
        MaxHour = (int)Math.Ceiling(Math.Max(DefaultMaxValuesPerHistoricPeriod[historicPeriod], maxHearingActivityHour));
        MaxValue = MaxHour;
    }
}
