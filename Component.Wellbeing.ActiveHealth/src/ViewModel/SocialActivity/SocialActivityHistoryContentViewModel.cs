/*
 * Supplies the social-activity content of a history view, built on the shared history base that
 * calls its chart hooks. For the selected period it sets a single summary level, which is today's
 * level for a day view or an average of the non-zero records otherwise. It provides one series of
 * chart entries under the primary key, one bar per record whose height is the record's level. The
 * level scale is fixed at 4.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using Component.Contracts;
using Component.Wellbeing.ActiveHealth.Extensions;
using Component.Wellbeing.ActiveHealth.Interfaces;
using Component.Wellbeing.Contracts.Models;
using Microcharts;
using SkiaSharp;
using HistoryPeriod = Component.Wellbeing.Contracts.Models.HistoricPeriod;


namespace Component.Wellbeing.ActiveHealth.ViewModel.SocialActivity;

public class SocialActivityHistoryContentViewModel : HistoryContentViewModel
{
    private const int MaxSocialActivity = 4;
    private readonly IThemeProvider _themeProvider;
    private int _maxLevel;
    private int _socialActivityLevel;

    public int SocialActivityLevel
    {
        get => _socialActivityLevel;
        set => SetValue(ref _socialActivityLevel, value);
    }

    public int MaxLevel
    {
        get => _maxLevel;
        set => SetValue(ref _maxLevel, value);
    }

    public SocialActivityHistoryContentViewModel(
        IUiThreadService uiThreadService,
        IDeviceInformationService deviceInformationService,
        ILocalizationService localizationService,
        IPopupNavigationService popupNavigationService,
        IDateTimeProvider dateTimeProvider,
        ICultureInfoService cultureInfoService,
        IFallbackFontProvider fallbackFontProvider,
        InfoPopupViewModel infoPopupViewModel,
        IThemeProvider themeProvider) : base(
        uiThreadService,
        localizationService,
        deviceInformationService,
        popupNavigationService,
        dateTimeProvider,
        cultureInfoService,
        infoPopupViewModel,
        themeProvider)
    {
        _themeProvider = themeProvider;

        // The base chart maximum uses the same fixed top level so bars scale against 4.
        MaxLevel = MaxSocialActivity;
        MaxValue = MaxLevel;
    }

    protected override void PrepareActivityChart(
        WellbeingData wellbeingData,
        HistoryPeriod historicPeriod)
    {
        // With no data or no records for the period, SocialActivityLevel keeps its previous value.
        var socialActivities = wellbeingData?.ForHistoricPeriod(historicPeriod, Activity.Social);

        if (socialActivities != null && socialActivities.Count > 0)
        {
            if (historicPeriod == HistoryPeriod.Day)
            {
                // A day view shows today's level directly, or 0 when no record for today exists.
                SocialActivityLevel = wellbeingData!.ForActualPeriod(ActualPeriod.Day, Activity.Social)?.Level ?? 0;
            }
            else
            {
                // Zero levels are left out of the average and integer division truncates: levels
                // 2, 0, 3, 4 give 9 / 3 = 3; all zeros give 0.
                var averageDivisor = socialActivities.Count(x => x.Level != 0);
                SocialActivityLevel = averageDivisor == 0 ? 0 : socialActivities.Sum(x => x.Level) / averageDivisor;
            }
        }
    }

    protected override Dictionary<string, ObservableCollection<ChartEntry>> GetChartEntries()
    {
        // Only the primary series is produced; there is no comparison series for this activity.
        var primaryEntries = GenerateEntries(Activity.Social);

        return new Dictionary<string, ObservableCollection<ChartEntry>>
        {
            { PrimaryEntriesKey, primaryEntries }
        };
    }

    protected override ChartEntry GenerateSingleEntry(
        ActivityRecord activityRecord,
        bool isHighlightedEntry,
        Activity activity)
    {
        // A missing record produces no entry instead of a zero bar.
        if (activityRecord == null)
        {
            return null;
        }

        var barColor = SelectActivityBarColor(activityRecord, activity);

        // Bar height is the level; the value label uses the invariant culture while the
        // highlighted state only changes the label text colour.
        return new ChartEntry(activityRecord.Level)
        {
            TextColor = isHighlightedEntry
                ? _themeProvider.ActiveColorMapping.History_Graph_Highlighted_LabelTextColor.ToSKColor()
                : _themeProvider.ActiveColorMapping.History_Graph_LabelTextColor.ToSKColor(),
            ValueLabel = activityRecord.Level.ToString(CultureInfo.InvariantCulture),
            Label = GenerateXAxisLabelForHistoryEntry(activityRecord, CurrentHistorySelection),
            Color = barColor
        };
    }
}
