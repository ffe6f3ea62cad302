/*
 * Base view model for the activity history charts. Update stores the wellbeing data and the
 * selected period and resets the estimated-data legend flag. It then calls the subclass hooks
 * PrepareActivityChart and GetChartEntries, in that order, and passes the resulting dictionary to
 * a callback supplied by the caller. Subclasses build each series through GenerateEntries, which
 * fetches the records for the current period and activity, turns each one into a chart entry via
 * GenerateSingleEntry, and raises the legend flag when any record is estimated. Initialize loads
 * the theme colors used for bars and labels, so until it runs those colors keep their default
 * values.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Component.Command;
using Component.Consent.Abstraction.Services;
using Component.Contracts;
using Component.Contracts.Commands;
using Component.HearingAidConnection.Abstractions;
using Component.Wellbeing.ActiveHealth.Extensions;
using Component.Wellbeing.Abstractions;
using Component.Wellbeing.ActiveHealth.Helper;
using Component.Wellbeing.ActiveHealth.Interfaces;
using Component.Wellbeing.Contracts;
using Component.Wellbeing.Contracts.Models;
using Component.Wellbeing.Contracts.Services;
using Microcharts;
using Microsoft.Extensions.Logging;
using Microsoft.Maui.Graphics;
using SkiaSharp;
using Color = System.Drawing.Color;

namespace Component.Wellbeing.ActiveHealth.ViewModel
{
    public abstract class HistoryContentViewModel : ViewModelBase
    {
        public const string PrimaryEntriesKey = "PrimaryEntriesKey";
        public const string SecondaryEntriesKey = "SecondaryEntriesKey";
        /// <summary>
        /// Two-letter ISO language names for which GenerateLastTwelveMonthsLabel shows the month
        /// number instead of the first letter of the month name.
        /// </summary>
        private const string ChineseCultureName = "zh";
        private const string JapaneseCultureName = "ja";
        private const string ArabicCultureName = "ar";
        /// <summary>
        /// constant for opacity, which is not available as constant.
        /// </summary>
        protected const int ReducedOpacity = 180;

        /// <summary>
        /// Hour boundaries for the Today labels: hours 0–11 are morning, 12–17 are afternoon, and
        /// 18–23 are evening.
        /// </summary>
        private const int NoonHour = 12;
        private const int EveningHour = 18;

        private readonly InfoPopupViewModel _infoPopupViewModel;
        private readonly IThemeProvider _themeProvider;
        private readonly ILocalizationService _localizationService;
        private readonly IPopupNavigationService _popupNavigationService;
        protected readonly IDateTimeProvider DateTimeProvider;
        private readonly ICultureInfoService _cultureInfoService;

        private ActiveHealthCategory _chartType;
        private Color _alternateEstimateActivityColor;
        private Color _alternatePhysicalActivityColor;
        private Color _estimateActivityColor;
        private Color _hearingActivityColor;
        private Color _physicalActivityColor;
        private bool _shouldShowAverageDataLegend;
        private Color _socialActivityColor;
        private Color _stepCounterColor;
        private WellbeingData _wellbeingHistoricData;
        private int _maxValue;

        /// <summary>
        /// Set by Update and read by GenerateEntries, both to select records and to decide whether
        /// the last entry is highlighted.
        /// </summary>
        protected HistoricPeriod CurrentHistorySelection;

        /// <summary>
        /// Set once in the constructor: the main display density, or 1 when no device service is
        /// given or the device is small.
        /// </summary>
        protected double MobileDeviceDensity;

        protected Color SecondaryTextColor;


        public IAsyncCommand AverageDataInfoIconCommand { get; private set; }

        public WellbeingData WellbeingHistoricData
        {
            get => _wellbeingHistoricData;
            set => SetValue(ref _wellbeingHistoricData, value);
        }

        /// <summary>
        /// Update resets this to false, and GenerateEntries only ever ORs it, so it ends up true if
        /// any series built during that update has an estimated record.
        /// </summary>
        public bool ShouldShowAverageDataLegend
        {
            get => _shouldShowAverageDataLegend;
            set => SetValue(ref _shouldShowAverageDataLegend, value);
        }

        public ActiveHealthCategory ChartType
        {
            get => _chartType;
            set => SetValue(ref _chartType, value);
        }

        public int MaxValue
        {
            get => _maxValue;
            set => SetValue(ref _maxValue, value);
        }

        protected HistoryContentViewModel(IUiThreadService uiThreadService,
                                          ILocalizationService localizationService,
                                          IDeviceInformationService deviceInformationService,
                                          IPopupNavigationService popupNavigationService,
                                          IDateTimeProvider dateTimeProvider,
                                          ICultureInfoService cultureInfoService,
                                          InfoPopupViewModel infoPopupViewModel,
                                          IThemeProvider themeProvider)
            : base(uiThreadService)
        {
            _localizationService = localizationService;
            DateTimeProvider = dateTimeProvider;
            _cultureInfoService = cultureInfoService;
            _popupNavigationService = popupNavigationService;
            _infoPopupViewModel = infoPopupViewModel;

            _themeProvider = themeProvider;
            // The null check lets the view model work without a device service, and the fallback
            // of 1 keeps scaling neutral in that case and on small devices.
            MobileDeviceDensity = deviceInformationService != null && !deviceInformationService.IsSmallDevice() ? deviceInformationService.GetDeviceMainDisplayDensity() : 1;

            InitializeCommands();
        }

        private void InitializeCommands()
        {
            // The shared popup view model is filled with the localized title and content each time
            // before it is shown, so it always displays the average-data text.
            AverageDataInfoIconCommand = new AsyncCommand(async _ =>
            {
                _infoPopupViewModel.InitializeInfoPopup(_localizationService.GetLocalizedString("Wellbeing_Average_Data_Info_Title"),
                                                        _localizationService.GetLocalizedString("Wellbeing_Average_Data_Info_Content"));
                await _popupNavigationService.ShowPopupAsync(NavigationPaths.InfoPopup, _infoPopupViewModel, true);
            });
        }

        /// <summary>
        /// Subclasses that override this must still call the base method, otherwise ChartType and
        /// the theme colors stay unset.
        /// </summary>
        public virtual void Initialize(ActiveHealthCategory activeHealthCategory)
        {
            ChartType = activeHealthCategory;
            
            InitializeColors();
        }

        private void InitializeColors()
        {
            // Everything here reads the currently active color mapping, so a theme change only
            // takes effect when Initialize runs again.
            SecondaryTextColor = _themeProvider.ActiveColorMapping.Global_SecondaryTextColor;

            _estimateActivityColor = _themeProvider.ActiveColorMapping.History_EstimatedActivityColor;
            _alternateEstimateActivityColor = _themeProvider.ActiveColorMapping.History_AlternateEstimatedActivityColor;
            _physicalActivityColor = _themeProvider.ActiveColorMapping.History_ModerateActivity_Chart_Legend_PrimaryColor;
            _alternatePhysicalActivityColor = _themeProvider.ActiveColorMapping.History_FastActivity_Chart_Legend_PrimaryColor;
            _socialActivityColor = _themeProvider.ActiveColorMapping.History_SocialActivity_Chart_Legend_PrimaryColor;
            _hearingActivityColor = _themeProvider.ActiveColorMapping.History_HearingActivity_Chart_Legend_PrimaryColor;
            _stepCounterColor = _themeProvider.ActiveColorMapping.History_Steps_Chart_Legend_PrimaryColor;
        }

        /// <summary>
        /// Chooses the label format from the period. A null record throws ArgumentNullException,
        /// and an undefined period value throws InvalidEnumArgumentException instead of returning
        /// an empty label.
        /// </summary>
        protected string GenerateXAxisLabelForHistoryEntry(ActivityRecord activityRecord, HistoricPeriod historicPeriod)
        {
            if (activityRecord is null)
            {
                throw new ArgumentNullException();
            }

            switch (historicPeriod)
            {
                case HistoricPeriod.Today:
                    return GenerateThreeTimesOfTodayLabel(activityRecord);
                case HistoricPeriod.LastSevenDays:
                    return GenerateLastSevenDaysLabel(activityRecord);
                case HistoricPeriod.CalendarWeek:
                    return GenerateCalendarWeekLabel(activityRecord);
                case HistoricPeriod.LastTwelveMonths:
                    return GenerateLastTwelveMonthsLabel(activityRecord);
                default:
                    throw new InvalidEnumArgumentException(nameof(historicPeriod), (int)historicPeriod, typeof(HistoricPeriod));
            }

        }

        internal string GenerateLastSevenDaysLabel(ActivityRecord activityRecord)
        {
            // Abbreviated weekday name in the culture from the service; for example, in an English
            // culture a record starting on a Monday gives "Mon".
            var cultureInfo = _cultureInfoService.GetCultureInfoOrFallbackForArabic();
            return activityRecord.PeriodStart.ToString("ddd", cultureInfo);
        }

        internal string GenerateLastTwelveMonthsLabel(ActivityRecord activityRecord)
        {
            // Uses the current culture as returned, without the Arabic fallback the other label
            // methods use. For zh, ja and ar the month number is returned, so March gives "3". For
            // other cultures only the first character of the abbreviated name is kept, so "Mar"
            // gives "M".
            var cultureInfo = _cultureInfoService.GetCurrentCulture();

            switch (cultureInfo.TwoLetterISOLanguageName)
            {
                case ChineseCultureName:
                case JapaneseCultureName:
                case ArabicCultureName:
                    return activityRecord.PeriodStart.Month.ToString();
                default:
                    return activityRecord.PeriodStart.ToString("MMM", cultureInfo).Substring(0, 1);
            }
        }

        private string GenerateThreeTimesOfTodayLabel(ActivityRecord activityRecord)
        {
            // Only the start hour decides the label: a start at 9 gives morning, 12 and 17 give
            // afternoon, and 18 gives evening.
            var cultureInfo = _cultureInfoService.GetCultureInfoOrFallbackForArabic();

            if (activityRecord.PeriodStart.Hour < NoonHour)
            {
                return _localizationService.GetLocalizedStringByExplicitCultureInfo(cultureInfo, "Wellbeing_HistoryChart_Period_Morning");
            }
            if (activityRecord.PeriodStart.Hour >= NoonHour && activityRecord.PeriodStart.Hour < EveningHour)
            {
                return _localizationService.GetLocalizedStringByExplicitCultureInfo(cultureInfo, "Wellbeing_HistoryChart_Period_Afternoon");
            }

            return _localizationService.GetLocalizedStringByExplicitCultureInfo(cultureInfo, "Wellbeing_HistoryChart_Period_Evening");
        }

        /// <summary>
        /// Formatting is left to the ToShortDateWithoutYear extension, so the label shows the
        /// period start date without the year.
        /// </summary>
        private static string GenerateCalendarWeekLabel(ActivityRecord currentHistoryEntry)
        {
            return currentHistoryEntry.PeriodStart.ToShortDateWithoutYear();
        }

        /// <summary>
        /// The data and the period are stored before the hooks run, because PrepareActivityChart
        /// and GenerateEntries read them from the fields. The legend flag is reset first so that it
        /// reflects only this update's data.
        /// </summary>
        public void Update(WellbeingData wellbeingData, Action<Dictionary<string, ObservableCollection<ChartEntry>>> setActivityChart, HistoricPeriod historicPeriodValue)
        {
            WellbeingHistoricData = wellbeingData;
            CurrentHistorySelection = historicPeriodValue;
            ShouldShowAverageDataLegend = false;

            PrepareActivityChart(WellbeingHistoricData, CurrentHistorySelection);

            Dictionary<string, ObservableCollection<ChartEntry>> chartEntries = GetChartEntries();
            setActivityChart.Invoke(chartEntries);
        }

        protected ObservableCollection<ChartEntry> GenerateEntries(Activity activity)
        {
            // When no data has been set, this returns an empty collection, without the trailing
            // zero entry and without touching the legend flag.
            if (WellbeingHistoricData is null)
            {
                return new ObservableCollection<ChartEntry>();
            }

            ICollection<ActivityRecord> currentHistoryEntries = WellbeingHistoricData.ForHistoricPeriod(CurrentHistorySelection, activity);

            // The last record is highlighted except for Today. Last is evaluated per element, and
            // with no records no entry is generated at all. The highlight test uses Equals, so any
            // record equal to the last one is marked as well.
            var chartEntriesCollection = new ObservableCollection<ChartEntry>(
                currentHistoryEntries.Select(entry => GenerateSingleEntry(entry,
                                                                          entry.Equals(currentHistoryEntries.Last()) && CurrentHistorySelection != HistoricPeriod.Today,
                                                                          activity)));

            // One zero-valued entry is always appended after the records, so seven daily records
            // give eight entries. Its text uses the secondary color at reduced opacity.
            chartEntriesCollection.Add(new ChartEntry(0) { TextColor = SecondaryTextColor.ToSKColor().WithAlpha(ReducedOpacity) });
            // Compound OR so that a series without estimates cannot clear a flag already raised by
            // an earlier series in the same update.
            ShouldShowAverageDataLegend |= currentHistoryEntries.Any(x => x.IsEstimated);

            return chartEntriesCollection;
        }

        /// <summary>
        /// Estimated records take the estimate colors: the alternate one for moderate physical
        /// activity, the regular one for every other activity. A null record counts as not
        /// estimated. For real data an undefined activity value throws
        /// InvalidEnumArgumentException.
        /// </summary>
        protected SKColor SelectActivityBarColor(ActivityRecord activityRecord, Activity activity)
        {
            Color selectedColor;

            if (activityRecord is { IsEstimated: true })
            {
                selectedColor = activity == Activity.ModeratePhysicalActivity ? _alternateEstimateActivityColor : _estimateActivityColor;
            }
            else
            {
                selectedColor = activity switch
                {
                    Activity.HearingActivity => _hearingActivityColor,
                    Activity.ModeratePhysicalActivity => _physicalActivityColor,
                    Activity.FastPhysicalActivity => _alternatePhysicalActivityColor,
                    Activity.SocialActivity => _socialActivityColor,
                    Activity.StepCounter => _stepCounterColor,
                    _ => throw new InvalidEnumArgumentException(nameof(activity), (int)activity, typeof(Activity)),
                };
            }

            return selectedColor.ToSKColor();
        }

        /// <summary>
        /// Called by GenerateEntries once per record. The flag is true only for the highlighted
        /// last entry.
        /// </summary>
        protected abstract ChartEntry GenerateSingleEntry(ActivityRecord activityRecord, bool isHighlightedEntry, Activity activity);
        /// <summary>
        /// First hook in Update, called after the data, the period and the legend flag are set.
        /// </summary>
        protected abstract void PrepareActivityChart(WellbeingData wellbeingData, HistoricPeriod historicPeriod);
        /// <summary>
        /// Second hook in Update. Its result goes straight to the callback passed to Update.
        /// </summary>
        protected abstract Dictionary<string, ObservableCollection<ChartEntry>> GetChartEntries();
    }
}
