/*
 * Picks the chart builder for one category and passes it data and the chosen period. Initialize
 * resolves that builder from the service container and initializes it. Update stores the data,
 * then on the UI thread asks the builder for chart entries, which come back through
 * SetActivityChart into the two bindable collections. HandlePeriodChange stores a new period,
 * records a tracking event and calls Update again with the stored data. Update before Initialize
 * only stores the data, so charts appear once Initialize has run and Update is called again.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Threading.Tasks;
using Component.Command;
using Component.Contracts;
using Component.Contracts.Commands;
using Component.Wellbeing.ActiveHealth.Helper;
using Component.Wellbeing.ActiveHealth.ViewModel.HearingActivity;
using Component.Wellbeing.ActiveHealth.ViewModel.PhysicalActivity;
using Component.Wellbeing.ActiveHealth.ViewModel.SocialActivity;
using Component.Wellbeing.ActiveHealth.ViewModel.StepCounter;
using Component.Wellbeing.Contracts;
using Component.Wellbeing.Contracts.Models;
using Component.Wellbeing.Contracts.Services;
using Microcharts;
using Microsoft.Extensions.Logging;

namespace Component.Wellbeing.ActiveHealth.ViewModel
{
    /// <summary>
    /// Holds the chosen period and the latest data for one active-health category. Chart building
    /// is delegated to a category-specific HistoryContentViewModel.
    /// </summary>
    public class HistoryViewModel : ViewModelBase
    {
        /// <summary>
        /// Both collections are replaced wholesale by SetActivityChart with the ones the content
        /// view model returns, never edited in place.
        /// </summary>
        private ObservableCollection<ChartEntry> _primaryChartEntries;
        private ObservableCollection<ChartEntry> _secondaryChartEntries;
        private ActiveHealthCategory _currentActiveHealthCategory;
        private readonly IWellbeingDataTrackingService _wellbeingDataTrackingService;
        private HistoricPeriod _currentHistorySelection;
        /// <summary>
        /// Null until Initialize runs; Update checks for that with the null-conditional call.
        /// </summary>
        private HistoryContentViewModel _historyContentViewModel;
        /// <summary>
        /// The last data passed to Update, kept so a period change can redraw without new data.
        /// </summary>
        private WellbeingData _wellBeingHistoricData;

        public WellbeingData WellbeingHistoricData
        {
            get => _wellBeingHistoricData;
            set => SetValue(ref _wellBeingHistoricData, value);
        }

        public ActiveHealthCategory CurrentActiveHealthCategory
        {
            get => _currentActiveHealthCategory;
            set => SetValue(ref _currentActiveHealthCategory, value);
        }

        public ObservableCollection<ChartEntry> PrimaryChartEntries
        {
            get => _primaryChartEntries;
            set => SetValue(ref _primaryChartEntries, value);
        }

        public ObservableCollection<ChartEntry> SecondaryChartEntries
        {
            get => _secondaryChartEntries;
            set => SetValue(ref _secondaryChartEntries, value);
        }

        public HistoricPeriod CurrentHistorySelection
        {
            get => _currentHistorySelection;
            set => SetValue(ref _currentHistorySelection, value);
        }


        public IAsyncCommand<HistoricPeriod> HandlePeriodChange { get; private set; }



        public HistoryContentViewModel HistoryContentViewModel
        {
            get => _historyContentViewModel;
            set => SetValue(ref _historyContentViewModel, value);
        }


        /// <summary>
        /// The period defaults to the last seven days.
        /// </summary>
        public HistoryViewModel(IUiThreadService uiThreadService, IWellbeingDataTrackingService wellbeingDataTrackingService)
            : this(uiThreadService, wellbeingDataTrackingService, HistoricPeriod.LastSevenDays)
        {
        }

        public HistoryViewModel(IUiThreadService uiThreadService, IWellbeingDataTrackingService wellbeingDataTrackingService, HistoricPeriod initialHistoricSelection)
            : base(uiThreadService)
        {
            _wellbeingDataTrackingService = wellbeingDataTrackingService;
            // Assigned to the field, so the property's SetValue setter is not called during
            // construction.
            _currentHistorySelection = initialHistoricSelection;

            InitializeCommands();
        }

        /// <summary>
        /// The content view model is resolved from the container by category type. The cast and the
        /// null-forgiving operator assume every category type is registered there. SyncReminder has
        /// no history and throws.
        /// </summary>
        public virtual Task Initialize(ActiveHealthCategory activeHealthCategory)
        {
            CurrentActiveHealthCategory = activeHealthCategory;

            // For SyncReminder or an unknown value this throws before anything is resolved, but
            // CurrentActiveHealthCategory has already been set above.
            Type historyContenViewModelType = GetTypeOfHistoryContentViewModel(activeHealthCategory);
            HistoryContentViewModel = (HistoryContentViewModel)Startup.ServiceProvider.GetService(historyContenViewModelType)!;
            // This loads the content view model's colors, which its Update needs, so it must come
            // before any Update on that instance.
            HistoryContentViewModel.Initialize(activeHealthCategory);

            // All work above is synchronous; the Task return type only lets callers await it.
            return Task.CompletedTask;
        }

        /// <summary>
        /// Four categories map to their own content view model types, for example StepCounter to
        /// StepCounterHistoryContentViewModel. Every other value throws.
        /// </summary>
        private static Type GetTypeOfHistoryContentViewModel(ActiveHealthCategory activeHealthCategory)
        {
            Type historyContenViewModelType;
            switch (activeHealthCategory)
            {
                case ActiveHealthCategory.PhysicalActivity:
                    historyContenViewModelType = typeof(PhysicalActivityHistoryContentViewModel);
                    break;
                case ActiveHealthCategory.SocialActivity:
                    historyContenViewModelType = typeof(SocialActivityHistoryContentViewModel);
                    break;
                case ActiveHealthCategory.HearingActivity:
                    historyContenViewModelType = typeof(HearingActivityHistoryContentViewModel);
                    break;
                case ActiveHealthCategory.StepCounter:
                    historyContenViewModelType = typeof(StepCounterHistoryContentViewModel);
                    break;
                case ActiveHealthCategory.SyncReminder:
                default:
                    throw new InvalidEnumArgumentException(nameof(activeHealthCategory), (int)activeHealthCategory, typeof(ActiveHealthCategory));
            }

            return historyContenViewModelType;
        }

        public void Update(WellbeingData wellbeingData)
        {
            // The lambda below reads WellbeingHistoricData and CurrentHistorySelection when it
            // runs on the UI thread, not when it is queued, so a change made in between is used.
            WellbeingHistoricData = wellbeingData;

            // The content view model raises property changes and chart updates, so the call is
            // marshalled to the UI thread. Before Initialize runs, the content view model is null
            // and nothing happens.
            UiThreadService.ExecuteOnUiThread(() => HistoryContentViewModel?.Update(WellbeingHistoricData, SetActivityChart, CurrentHistorySelection));
        }

        /// <summary>
        /// Called by the content view model's Update with the dictionary from its GetChartEntries,
        /// on the UI thread because Update is marshalled there.
        /// </summary>
        private void SetActivityChart(Dictionary<string, ObservableCollection<ChartEntry>> chartEntries)
        {
            // A category without a secondary chart leaves SecondaryChartEntries at its previous
            // value. PrimaryEntriesKey must always be present, or the indexer throws.
            if (chartEntries.ContainsKey(HistoryContentViewModel.SecondaryEntriesKey))
            {
                SecondaryChartEntries = chartEntries[HistoryContentViewModel.SecondaryEntriesKey];
            }

            // Secondary is assigned first, so when PrimaryChartEntries changes, the secondary
            // collection from the same update is already in place.
            PrimaryChartEntries = chartEntries[HistoryContentViewModel.PrimaryEntriesKey];
        }

        private void InitializeCommands()
        {
            // The period is stored before tracking, so the event records the new value. The last
            // data received is then redrawn; no new data is fetched.
            HandlePeriodChange = new AsyncCommand<HistoricPeriod>(async historicPeriod =>
            {
                CurrentHistorySelection = historicPeriod;

                // The key is the category's tracking name and the value is the period. For
                // example, PhysicalActivity with CalendarWeek sends
                // PhysicalActivityHistoricPeriodChange mapped to CalendarWeek.
                await _wellbeingDataTrackingService.TrackEvent("WellbeingActiveHealth",
                                                               new Dictionary<string, object> { { GetDataTrackingName(), CurrentHistorySelection } });

                // The redraw waits for TrackEvent. If that call throws, no redraw happens, while
                // CurrentHistorySelection already holds the new period.
                Update(WellbeingHistoricData);
            });
        }

        /// <summary>
        /// nameof yields the member name as a plain string, so the tracking key is fixed text for
        /// each category.
        /// </summary>
        private string GetDataTrackingName()
        {
            switch (CurrentActiveHealthCategory)
            {
                case ActiveHealthCategory.PhysicalActivity:
                    return nameof(Tracking.PhysicalActivityHistoricPeriodChange);
                case ActiveHealthCategory.SocialActivity:
                    return nameof(Tracking.SocialActivityHistoricPeriodChange);
                case ActiveHealthCategory.HearingActivity:
                    return nameof(Tracking.HearingActivityHistoricPeriodChange);
                case ActiveHealthCategory.StepCounter:
                    return nameof(Tracking.StepCounterHistoricPeriodChange);
                default:
                    // Reached for SyncReminder and for any value outside the four chart
                    // categories.
                    throw new InvalidEnumArgumentException(nameof(CurrentActiveHealthCategory), (int)CurrentActiveHealthCategory, typeof(ActiveHealthCategory));
            }
        }
    }
}
