/*
 * Drives the hearing lessons screen. It asks the audiologist repository whether lessons are
 * activated, fetches all lessons, shows those of the selected tab and feeds a circular chart with
 * the share of rated lessons. On navigation it checks activation first and calls
 * UpdateHearingLessons only when lessons are enabled; that update runs the fetch, tab filter,
 * header and chart steps inside a loader shown on the UI thread. _allHearingLessons holds the last
 * fetched list, and the filtered lessons, header and progress are all derived from it. A
 * configuration change with the IsLessonRestarted flag set to true triggers another update while
 * that subscription is active.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Component.Contracts;
using Component.Core.Navigation;
using Component.Telecare.Lessons.Models;
using Component.Telecare.Lessons.Services;
using Component.Telecare.Lessons.ViewModels.Charts;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Component.Contracts.Models;
using Component.Http.Services.HttpManager;
using Component.Telecare.Core.Abstractions;
using Component.Telecare.Lessons.Services.Interfaces;

namespace Component.Telecare.Lessons.ViewModels
{
    public partial class HearingLessonsViewModel : ObservableObject, INavigable
    {
        private readonly IActivityLoaderService _activityLoaderService;
        private readonly IAudiologistRepository _audiologistRepository;
        private readonly IConfigurationService _configurationService;
        private readonly IInternetConnectivityWatchdog _connectivityWatchdog;
        private readonly IDialogService _dialogService;
        private readonly IHearingLessonDataRepository _hearingLessonDataRepository;
        private readonly ILocalizationService _localizationService;
        private readonly ILogger<HearingLessonsViewModel> _logger;
        private readonly INavigationService _navigationService;
        private readonly IApplicationLifecycle _applicationLifecycle;
        private readonly IUiThreadService _uiThreadService;

        /// <summary>
        /// Holds localization keys, not texts; ShowErrorDialog resolves them when the dialog is
        /// built.
        /// </summary>
        private readonly ErrorMessageMapping _noInternetConnectionErrorMessageMapping = new(
            LocalizationKeys.HttpErrorMessagesShowNoInternetConnectionTitle,
            LocalizationKeys.HttpErrorMessagesShowNoInternetConnectionMessage
        );
        
        /// <summary>
        /// Full list from the last fetch. CurrentHearingLessons is only the subset for the selected
        /// tab, so progress and header lookups read from here.
        /// </summary>
        private IList<HearingLessonDetail> _allHearingLessons = new List<HearingLessonDetail>();
        
        /// <summary>
        /// The toolkit generates public notifying properties from these fields, such as
        /// CurrentHearingLessons and LessonsEnabled. LessonsEnabled starts true, so it keeps that
        /// value if the activation check fails.
        /// </summary>
        [ObservableProperty] private ObservableCollection<HearingLessonDetail> _currentHearingLessons = new();
        [ObservableProperty] private CircularProgressChartViewModel _circularProgressChartViewModel;
        [ObservableProperty] private bool _lessonsEnabled = true;
        [ObservableProperty] private ObservableCollection<GroupViewModel> _hearingLessonGroups;
        [ObservableProperty] private Category _currentHearingLessonGroup;
        
        public HearingLessonsViewModel(INavigationService navigationService, 
            IHearingLessonDataRepository hearingLessonDataRepository,
            IInternetConnectivityWatchdog connectivityWatchDog,
            ILocalizationService localizationService,
            IConfigurationService configurationService,
            IActivityLoaderService activityLoaderService,
            ILogger<HearingLessonsViewModel> logger,
            IDialogService dialogService,
            IAudiologistRepository audiologistRepository,
            CircularProgressChartViewModel circularProgressChartViewModel,
            IApplicationLifecycle applicationLifecycle,
            IUiThreadService uiThreadService)
        {
            _navigationService = navigationService;
            _hearingLessonDataRepository = hearingLessonDataRepository;
            _connectivityWatchdog = connectivityWatchDog;
            _configurationService = configurationService;
            _localizationService = localizationService;
            _activityLoaderService = activityLoaderService;
            _logger = logger;
            _dialogService = dialogService;
            _audiologistRepository = audiologistRepository;
            // Assigned to the field directly, so no property change is raised during construction.
            _circularProgressChartViewModel = circularProgressChartViewModel;
            _applicationLifecycle = applicationLifecycle;
            _uiThreadService = uiThreadService;
            // The lifecycle subscription is made once here and removed in OnNavigatedFrom. After
            // the page is left, background and foreground changes no longer toggle the
            // configuration subscription.
            _applicationLifecycle.LifecycleStateChanged += OnLifecycleStateChanged;
            // Must run in the constructor. UpdateHearingLessons and TabItemTapped read
            // HearingLessonGroups and would fail on a null collection.
            InitializeTabItems();
        }

        public Task OnNavigatingTo(INavigationParameters parameters)
        {
            return Task.CompletedTask;
        }

        public async Task OnNavigatedTo(INavigationParameters parameters)
        {
            // Subscribed on each arrival and removed in OnNavigatedFrom, so configuration changes
            // refresh the list only while the page is shown.
            _configurationService.ConfigurationChanged += OnConfigurationChanged;
            // Activation is checked before fetching. When lessons are disabled, no fetch happens
            // and the lists keep whatever they held before.
            await CheckLessonsEnabled();
            if (LessonsEnabled)
            {
                await UpdateHearingLessons();
            }
        }

        public Task OnNavigatingFrom(INavigationParameters parameters)
        {
            return Task.CompletedTask;
        }
        
        public Task OnNavigatedFrom(INavigationParameters parameters)
        {
            _configurationService.ConfigurationChanged -= OnConfigurationChanged;
            _applicationLifecycle.LifecycleStateChanged -= OnLifecycleStateChanged;
            return Task.CompletedTask;
        }

        [RelayCommand]
        private void HearingLessonTapped(HearingLessonDetail lessonDetail)
        {
            var parameters = new NavigationParameters();
            // The lesson detail is passed under this key for the details page to read.
            parameters.Add("HearingLessonDetails", lessonDetail);
            
            _navigationService.NavigateAsync(NavigationPaths.LessonDetails, parameters);
        }
        
        [RelayCommand]
        private void TabItemTapped(GroupType tabName)
        {
            // Marks only the tapped tab as selected. UpdateHearingLessons later finds the active
            // tab through this flag.
            foreach (var lessonGroup in HearingLessonGroups)
            {
                lessonGroup.IsSelected = lessonGroup.GroupType.Equals(tabName);
            }
            
            FilterLessonsByGroup(tabName);
            SetGroupHeader(tabName);
        }
        
        private async Task CheckLessonsEnabled()
        {
            try
            {
                var audiologistHcpInformation = await _audiologistRepository.GetAsync();
                // Any exception from the repository call or the property chain is caught below and
                // only logged.
                var isEnabled = audiologistHcpInformation.HcpInformation.IsTelecareLessonActivated;
                

                LessonsEnabled = isEnabled;
            }
            catch (Exception ex)
            {
                _logger.LogInformation("Audiologist Repository : Get Hcp information : {ex}", ex.Message);
            }
        }
        
        private void OnLifecycleStateChanged(object sender, LifecycleState e)
        {
            // States other than Background and Foreground leave the subscription unchanged.
            switch (e)
            {
                case LifecycleState.Background:
                    _configurationService.ConfigurationChanged -= OnConfigurationChanged;
                    break;
                case LifecycleState.Foreground:
                    _configurationService.ConfigurationChanged += OnConfigurationChanged;
                    break;
            }
        }
        
        /// <summary>
        /// An async void handler's exceptions cannot be awaited by the event raiser, so they are
        /// caught and logged here.
        /// </summary>
        private async void OnConfigurationChanged(object sender, ConfigurationChangedEventArgs e)
        {
            try
            {
                // Refreshes only when the key is present and true; a change without the key, or
                // with false, is ignored.
                if (e.TryGetValue<bool>(ConfigurationKeys.IsLessonRestarted, out bool isLessonRestarted) && isLessonRestarted)
                {
                    await UpdateHearingLessons();
                }
            }
            catch (Exception exception)
            {
                _logger.LogError("{message}", exception.Message);
            }
        }

        private async Task UpdateHearingLessons()
        {
            // The loader is shown before the fetch and hidden once the update ends, even on failure.
            await ShowLoader(_localizationService.GetLocalizedString(LocalizationKeys.HearingLessonsGetLessonsAlert));
            
            try
            {
                await GetHearingLessons();
                // First throws if no tab is selected, so this relies on one tab keeping
                // IsSelected. Errors in GetHearingLessons return without throwing, so filtering
                // and drawing still run on the list it stored.
                FilterLessonsByGroup(HearingLessonGroups.First(x => x.IsSelected).GroupType);
                SetGroupHeader(HearingLessonGroups.First(x => x.IsSelected).GroupType);
                DrawProgressBar(CalculateLessonProgress());
            }
            finally
            {
                await HideLoader();
            }
        }

        private void SetGroupHeader(GroupType groupType)
        {
            // The header is null when no lesson has this category, including when the list is
            // empty.
            CurrentHearingLessonGroup = _allHearingLessons
                .FirstOrDefault(x => x.LessonCategory.CategoryName.Equals(groupType))
                ?.LessonCategory;
        }
        
        /// <summary>
        /// Clears and refills the same collection instead of replacing it, so bound views get item
        /// notifications. Rated lessons come first, then ascending LessonId. For example, ids 3
        /// rated, 1 unrated and 2 rated are shown as 2, 3, 1.
        /// </summary>
        private void FilterLessonsByGroup(GroupType groupType)
        {
            CurrentHearingLessons.Clear();

            foreach (var lesson in _allHearingLessons
                         .Where(x => x.LessonCategory.CategoryName.Equals(groupType))
                         .OrderByDescending(x=> x.IsRated)
                         .ThenBy(x=> x.LessonId)
                         .ToList())
            {
                CurrentHearingLessons.Add(lesson);
            }
        }

        private void InitializeTabItems()
        {
            // Defines the four tabs in display order. Only the Group entry passes the extra true
            // argument.
            HearingLessonGroups = new ObservableCollection<GroupViewModel>
            {
                new GroupViewModel(GroupType.Group, "\ue101", _localizationService.GetLocalizedString(LocalizationKeys.HearingLessonsTabGroup), true),
                new GroupViewModel(GroupType.OneToOne, "\ue105", _localizationService.GetLocalizedString(LocalizationKeys.HearingLessonsTabOneToOne)),
                new GroupViewModel(GroupType.Surroundings, "\ue107", _localizationService.GetLocalizedString(LocalizationKeys.HearingLessonsTabSurrounding)),
                new GroupViewModel(GroupType.Lifestyle, "\ue104", _localizationService.GetLocalizedString(LocalizationKeys.HearingLessonsTabLifestyle))
            };
        }
        
        private async Task ShowLoader(string message)
        {
            // The loader call is marshalled to the UI thread, and the outer await waits for the
            // inner asynchronous show.
            await _uiThreadService.ExecuteOnUiThread(async () =>
                await _activityLoaderService.ShowLoader(message));
        }
        
        /// <summary>
        /// Public, unlike ShowLoader, and also called from the finally block of
        /// UpdateHearingLessons.
        /// </summary>
        public async Task HideLoader()
        {
            await _uiThreadService.ExecuteOnUiThread(async () => 
                await _activityLoaderService.HideLoader());
        }

        private async Task GetHearingLessons()
        {
            var data = await _hearingLessonDataRepository.GetAllLesson();
            // Stored before the result checks, so whatever list comes back is used for filtering
            // and progress even when an error dialog is shown.
            _allHearingLessons = data.HearingLessons;
            var isInternetConnected = await _connectivityWatchdog.IsInternetConnected();

            // The no-connection dialog appears only when the result state is not Default. A
            // Default result while offline falls through to the remaining checks.
            if (isInternetConnected is false && data.ResultState != HttpOperationResultState.Default)
            {
                await ShowErrorDialog(_noInternetConnectionErrorMessageMapping);
                
                return;
            }
            
            // Any state other than Default or Ok counts as an error. Its message mapping is looked
            // up by result state.
            if (data.ResultState is not (HttpOperationResultState.Default or HttpOperationResultState.Ok))
            {
                var errorMessage = HttpErrorCodeMapper.ErrorCodeToMessageMapping
                    .GetValueOrDefault(data.ResultState);

                await ShowErrorDialog(errorMessage);
                
                return;
            }

            // The restart flag is cleared only after lessons came from the server, so a load that
            // did not reach the server leaves a pending restart set.
            if (_hearingLessonDataRepository.IsHearingLessonsFetchedFromServer)
            {
                var isLessonRestarted = await _configurationService.GetConfiguration<bool>(ConfigurationKeys.IsLessonRestarted);
                if (isLessonRestarted)
                {
                    await _configurationService.SetConfiguration(ConfigurationKeys.IsLessonRestarted, false);
                }
            }
        }

        /// <summary>
        /// Called after every update, so the chart always matches the list just stored.
        /// </summary>
        private void DrawProgressBar(int percentage)
        {
            CircularProgressChartViewModel.Initialize(percentage);
        }
        
        private int CalculateLessonProgress()
        {
            // Percentage of rated lessons, rounded by Convert.ToInt32 to the nearest even integer
            // on a tie: 3 of 8 rated gives 37.5 and shows 38, 1 of 8 gives 12.5 and shows 12. With
            // no lessons the progress is 0.
            return _allHearingLessons.Count == 0 ? 0 : Convert.ToInt32((double)_allHearingLessons.Count(x => x.IsRated) / _allHearingLessons.Count * 100);
        }
        
        private async Task ShowErrorDialog(ErrorMessageMapping errorMessageMapping)
        {
            // The mapping's title and message are localization keys, resolved here at the time the
            // dialog is shown.
            var dialog = _dialogService
                .CreateDialog()
                .WithTitle(_localizationService.GetLocalizedString(errorMessageMapping.Title))
                .WithMessage(_localizationService.GetLocalizedString(errorMessageMapping.Message))
                .WithPopup(PopupType.Error)
                .Build();
            
            await _dialogService.ShowDialog(dialog);
        }
    }
}
