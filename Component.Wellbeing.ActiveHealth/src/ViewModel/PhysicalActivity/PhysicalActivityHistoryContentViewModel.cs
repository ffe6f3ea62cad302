/*
 * Prepares the physical activity history chart and its two summary figures. PrepareActivityChart
 * updates the moderate and fast summary displays, then sets the chart's vertical bound in whole
 * hours. For Daily the summaries show today's actual values; for other periods they show summed
 * records. GetChartEntries builds two series, moderate as primary and fast as secondary.
 * GenerateSingleEntry turns one record into a bar whose height and label are in hours. MaxHour and
 * the base class's MaxValue are always set together to the same number.
 */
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
using SkiaSharp;

namespace Component.Wellbeing.ActiveHealth.ViewModel.PhysicalActivity
{
    public class PhysicalActivityHistoryContentViewModel : HistoryContentViewModel
    {
        /// <summary>
        /// A floor of one hour for every period keeps the axis from collapsing to zero when there
        /// is no data or only a few minutes of movement.
        /// </summary>
        internal static readonly IDictionary<HistoricPeriod, int> DefaultMaxValuesPerHistoricPeriod = new Dictionary<HistoricPeriod, int>
        {
            {HistoricPeriod.Daily, 1},
            {HistoricPeriod.Weekly, 1},
            {HistoricPeriod.Monthly, 1},
            {HistoricPeriod.Yearly, 1}
        };

        private readonly IThemeProvider _themeProvider;
        private PhysicalActivitySumDisplayViewModel _fastMovementDisplayViewModel;

        /// <summary>
        /// Upper bound of the chart in whole hours, mirrored into MaxValue.
        /// </summary>
        private int _maxHour;
        private PhysicalActivitySumDisplayViewModel _moderateMovementDisplayViewModel;

        public int MaxHour
        {
            get => _maxHour;
            set => SetValue(ref _maxHour, value);
        }

        public PhysicalActivitySumDisplayViewModel ModerateMovementDisplayViewModel
        {
            get => _moderateMovementDisplayViewModel;
            set => SetValue(ref _moderateMovementDisplayViewModel, value);
        }

        public PhysicalActivitySumDisplayViewModel FastMovementDisplayViewModel
        {
            get => _fastMovementDisplayViewModel;
            set => SetValue(ref _fastMovementDisplayViewModel, value);
        }

        public PhysicalActivityHistoryContentViewModel(
            IUiThreadService uiThreadService,
            IDeviceInformationService deviceInformationService,
            ILocalizationService localizationService,
            IPopupNavigationService popupNavigationService,
            IDateTimeProvider dateTimeProvider,
            InfoPopupViewModel infoPopupViewModel,
            PhysicalActivitySumDisplayViewModel moderateMovementDisplayViewModel,
            PhysicalActivitySumDisplayViewModel fastMovementDisplayViewModel,
            ICultureInfoService cultureInfoService,
            IFallbackFontProvider fallbackFontProvider,
            IThemeProvider themeProvider) : base(uiThreadService,
            localizationService, deviceInformationService, popupNavigationService,
            dateTimeProvider, cultureInfoService, infoPopupViewModel, themeProvider
        )
        {
            _moderateMovementDisplayViewModel = moderateMovementDisplayViewModel;
            _fastMovementDisplayViewModel = fastMovementDisplayViewModel;
            _themeProvider = themeProvider;
        }

        protected override void PrepareActivityChart(WellbeingData wellbeingData, HistoricPeriod historicPeriod)
        {
            if (wellbeingData == null)
            {
                return;
            }

            // Records are taken for CurrentHistorySelection, while the max-hour calculation below
            // uses the historicPeriod argument.
            var movement = wellbeingData.ForHistoricPeriod(CurrentHistorySelection, Activity.ModerateActivity);
            var fastMovement = wellbeingData.ForHistoricPeriod(CurrentHistorySelection, Activity.FastMovement);

            // Summaries are updated before the axis bound is set; the two steps do not depend on
            // each other's results.
            CalculateMovementDurationForGivenHistoricPeriod(movement, fastMovement);

            SetSelectedHistoryChartMaxHour(historicPeriod);
        }

        protected override Dictionary<string, ObservableCollection<ChartEntry>> GetChartEntries()
        {
            var movementChartEntries = GenerateEntries(Activity.ModerateActivity);
            var fastMovementChartEntries = GenerateEntries(Activity.FastMovement);

            return new Dictionary<string, ObservableCollection<ChartEntry>>
            {
                {PrimaryEntriesKey, movementChartEntries},
                {SecondaryEntriesKey, fastMovementChartEntries}
            };
        }

        protected override ChartEntry GenerateSingleEntry(ActivityRecord activityRecord, bool isHighlightedEntry, Activity activity)
        {
            if (activityRecord == null)
            {
                // A null record produces a null entry instead of a zero-height bar.
                return null;
            }

            var barColor = SelectActivityBarColor(activityRecord, activity);

            // The bar value is fractional hours, so 90 minutes gives a bar of 1.5.
            return new ChartEntry((float)activityRecord.Duration.TotalHours)
            {
                TextColor = isHighlightedEntry ? _themeProvider.ActiveColorMapping.History_Graph_Highlighted_LabelTextColor.ToSKColor() : _themeProvider.ActiveColorMapping.History_Graph_LabelTextColor.ToSKColor(),
                ValueLabel = string.Join(" ", new List<string>
                {
                    string.Format(CultureInfo.InvariantCulture, "{0}:{1:00}", (int)activityRecord.Duration.TotalHours, activityRecord.Duration.Minutes),
                    "h"
                }),
                Label = GenerateXAxisLabelForHistoryEntry(activityRecord, CurrentHistorySelection),
                Color = barColor,
            };
        }

        private void CalculateMovementDurationForGivenHistoricPeriod(
            IEnumerable<ActivityRecord> moderateMovementHistoricRecords,
            IEnumerable<ActivityRecord> fastMovementHistoricRecords)
        {
            // For Daily, the displays show today's actual figures from WellbeingHistoricData, and
            // the passed record lists are ignored.
            if (CurrentHistorySelection == HistoricPeriod.Daily)
            {
                var actualMovement = WellbeingHistoricData.ForActualPeriod(ActualPeriod.Daily, Activity.ModerateActivity);
                ModerateMovementDisplayViewModel.UpdateForOverview(actualMovement.Duration);

                var actualFastMovement = WellbeingHistoricData.ForActualPeriod(ActualPeriod.Daily, Activity.FastMovement);
                FastMovementDisplayViewModel.UpdateForOverview(actualFastMovement.Duration);
                return;
            }

            // The sum starts at TimeSpan.Zero, so an empty list shows zero; records of 0:30 and
            // 1:15 sum to 1:45.
            var accumulatedMovementDuration = moderateMovementHistoricRecords
                .Aggregate(TimeSpan.Zero, (subtotal, t) => subtotal.Add(t.Duration));
            ModerateMovementDisplayViewModel.UpdateForHistory(accumulatedMovementDuration);

            var accumulatedFastMovementDuration = fastMovementHistoricRecords
                .Aggregate(TimeSpan.Zero, (subtotal, t) => subtotal.Add(t.Duration));
            FastMovementDisplayViewModel.UpdateForHistory(accumulatedFastMovementDuration);
        }

        private void SetSelectedHistoryChartMaxHour(HistoricPeriod historicPeriod)
        {
            var maxDurationAmongMovements = GetMaxDurationAmongMovements(historicPeriod);
            // The larger of the one-hour floor and the longest bar is rounded up. A longest bar of
            // 2.3 h gives 3, a longest bar of 0.4 h gives 1, and no data gives 1.
            MaxHour = (int)Math.Ceiling(Math.Max(DefaultMaxValuesPerHistoricPeriod[historicPeriod], maxDurationAmongMovements));

            // Note: MaxValue is used also in the base class.
            MaxValue = MaxHour;
        }

        private double GetMaxDurationAmongMovements(HistoricPeriod historicPeriod)
        {
            if (WellbeingHistoricData == null)
            {
                // Without historic data the one-hour floor alone decides MaxHour.
                return 0;
            }

            var records = WellbeingHistoricData.ForHistoricPeriod(historicPeriod, Activity.ModerateActivity);
            var fastMovementRecords = WellbeingHistoricData.ForHistoricPeriod(historicPeriod, Activity.FastMovement);

            // DefaultIfEmpty supplies one new ActivityRecord when a list is empty, so Max has
            // something to evaluate and does not throw InvalidOperationException. The result is
            // the longest single record in hours across both series.
            return Math.Max(records.DefaultIfEmpty(new ActivityRecord()).Max(e => e.Duration.TotalHours),
                fastMovementRecords.DefaultIfEmpty(new ActivityRecord()).Max(e => e.Duration.TotalHours));
        }
    }
}
