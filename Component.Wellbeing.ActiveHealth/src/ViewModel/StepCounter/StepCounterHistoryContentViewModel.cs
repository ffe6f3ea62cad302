using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using Component.Contracts;
using Component.Wellbeing.ActiveHealth.Extensions;
using Component.Wellbeing.ActiveHealth.Interfaces;
using Component.Wellbeing.ActiveHealth.ViewModel.ActivityDisplay;
using Component.Wellbeing.Contracts.Models;
using Microcharts;

namespace Component.Wellbeing.ActiveHealth.ViewModel.StepCounter;

/// <summary>
/// Step history chart: one bar of steps per part of the selected period, and the period's total.
/// </summary>
public class StepCounterHistoryContentViewModel : HistoryContentViewModel
{
    private const int DefaultMaxSteps = 1000;

    private readonly IThemeProvider _themeProvider;

    /// <summary>
    /// Creates the history content.
    /// </summary>
    public StepCounterHistoryContentViewModel(
        IUiThreadService uiThreadService,
        IDeviceInformationService deviceInformationService,
        ILocalizationService localizationService,
        IPopupNavigationService popupNavigationService,
        IDateTimeProvider dateTimeProvider,
        InfoPopupViewModel infoPopupViewModel,
        StepsActivityDisplayViewModel stepsDisplayViewModel,
        ICultureInfoService cultureInfoService,
        IThemeProvider themeProvider) : base(uiThreadService,
        localizationService, deviceInformationService, popupNavigationService,
        dateTimeProvider, cultureInfoService, infoPopupViewModel, themeProvider)
    {
        StepsDisplayViewModel = stepsDisplayViewModel;
        _themeProvider = themeProvider;
    }

    /// <summary>
    /// The steps of the selected period.
    /// </summary>
    public StepsActivityDisplayViewModel StepsDisplayViewModel { get; }

    /// <inheritdoc />
    protected override void PrepareActivityChart(WellbeingData wellbeingData, HistoricPeriod historicPeriod)
    {
        if (wellbeingData == null)
        {
            return;
        }

        var records = wellbeingData.ForHistoricPeriod(historicPeriod, Activity.StepCounter);

        if (historicPeriod == HistoricPeriod.Daily)
        {
            StepsDisplayViewModel.UpdateForOverview(Convert.ToInt32(wellbeingData.ForActualPeriod(ActualPeriod.Daily, Activity.StepCounter).StepCount));
        }
        else
        {
            StepsDisplayViewModel.UpdateForHistory(Convert.ToInt32(records.Sum(r => r.StepCount)));
        }

        MaxValue = (int)Math.Max(DefaultMaxSteps, records.DefaultIfEmpty(new ActivityRecord()).Max(r => r.StepCount));
    }

    /// <inheritdoc />
    protected override Dictionary<string, ObservableCollection<ChartEntry>> GetChartEntries()
    {
        return new Dictionary<string, ObservableCollection<ChartEntry>>
        {
            { PrimaryEntriesKey, GenerateEntries(Activity.StepCounter) }
        };
    }

    /// <inheritdoc />
    protected override ChartEntry GenerateSingleEntry(ActivityRecord activityRecord, bool isHighlightedEntry, Activity activity)
    {
        if (activityRecord == null)
        {
            return null;
        }

        return new ChartEntry(activityRecord.StepCount)
        {
            TextColor = isHighlightedEntry
                ? _themeProvider.ActiveColorMapping.History_Graph_Highlighted_LabelTextColor.ToSKColor()
                : _themeProvider.ActiveColorMapping.History_Graph_LabelTextColor.ToSKColor(),
            ValueLabel = activityRecord.StepCount.ToString(CultureInfo.CurrentUICulture),
            Label = GenerateXAxisLabelForHistoryEntry(activityRecord, CurrentHistorySelection),
            Color = SelectActivityBarColor(activityRecord, activity)
        };
    }
}
