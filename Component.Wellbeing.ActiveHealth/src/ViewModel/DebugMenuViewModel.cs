/*
 * Builds the debug menu list and the actions behind its entries: page navigation, popups, the
 * onboarding page and a simulated data readout. Several entries call CloseAction directly
 * afterwards, so the view must set it before those entries run. The readout simulation drives the
 * data-readout lifecycle from a timer: a start call with the packet count, one progress call per
 * tick, then an end call after the last packet. CurrentReadoutProgress is the counter shared by
 * the start, tick and stop steps.
 */
using System.Collections.Generic;
using Component.Command;
using Component.Contracts;
using Component.Contracts.Commands;
using Component.Contracts.Models;
using Component.Wellbeing.ActiveHealth.Helper;
using Component.Wellbeing.Contracts;
using Component.Wellbeing.Contracts.Services;
using ICommand = Component.Contracts.Commands.ICommand;

namespace Component.Wellbeing.ActiveHealth.ViewModel
{
    public class DebugMenuViewModel : ViewModelBase
    {
        private readonly INavigationService _navigationService;
        private readonly IPopupNavigationService _popupNavigationService;
        private readonly IDataReadoutLifecycle _dataReadoutLifecycle;
        private readonly IOnboardingService _onboardingService;
        private readonly ITimer _debugTimer;
        private ICommand _closeDebugMenuCommand;
        private IList<DebugMenuItem> _debugMenuEntries;

        private int _currentReadoutProgress;

        /// <summary>
        /// Number of ticks per simulation; with 10, the progress values 0 through 9 are reported.
        /// </summary>
        private const int PacketsToSimulate = 10;

        public IList<DebugMenuItem> DebugMenuEntries
        {
            get => _debugMenuEntries;
            set => SetValue(ref _debugMenuEntries, value);
        }

        public ICommand CloseDebugMenuCommand
        {
            get => _closeDebugMenuCommand;
            set => SetValue(ref _closeDebugMenuCommand, value);
        }

        public int CurrentReadoutProgress
        {
            get => _currentReadoutProgress;
            private set => SetValue(ref _currentReadoutProgress, value);
        }

        public Action CloseAction { get; set; }

        public DebugMenuViewModel(
            IUiThreadService uiThreadService,
            INavigationService navigationService,
            IPopupNavigationService popupNavigationService,
            IDataReadoutLifecycle dataReadoutLifecycle,
            ITimerFactory timerFactory,
            IOnboardingService onboardingService) : base(uiThreadService)
        {
            _navigationService = navigationService;
            _popupNavigationService = popupNavigationService;
            _dataReadoutLifecycle = dataReadoutLifecycle;
            _onboardingService = onboardingService;
            // The null-conditional call makes closing do nothing until the view sets CloseAction.
            CloseDebugMenuCommand = new Command.Command(_ => CloseAction?.Invoke());
            // The timer is created once here and reused for every simulation run.
            _debugTimer = timerFactory?.GetTimer();

            InitializeDebugMenuEntries();
        }

        private void InitializeDebugMenuEntries()
        {
            // The order of this list is the order in which the entries are shown.
            var menuList = new List<DebugMenuItem>
            {
                new (WellbeingDebugMenuEntries.WellbeingDebugPage, "Show Wellbeing Debug Page",
                    new AsyncCommand(_ => NavigateToWellbeingDebugPage())),
                new (WellbeingDebugMenuEntries.DeviceReadoutDebugPage, "Show DeviceReadout Debug Page",
                    new AsyncCommand(_ => NavigateToDeviceReadoutDebugPage())),
                new (WellbeingDebugMenuEntries.SyncReminderDebugPage, "Show SyncReminder Debug Page",
                    new AsyncCommand(_ => NavigateToSyncReminderDebugPage())),
                new (WellbeingDebugMenuEntries.ChangeTheme, "Change Theme",
                    new AsyncCommand(_ => ChangeTheme())),
                new (WellbeingDebugMenuEntries.SimulateDataReadout, "Simulate Data Readout",
                    new Command.Command(_ => SimulateDataReadout())),
                new (WellbeingDebugMenuEntries.WellbeingFeatureToggle, "Wellbeing Configuration Board",
                    new Command.Command(_ => OpenFeatureToggle())),
                new (WellbeingDebugMenuEntries.WellbeingOnboardingPage, "Show Onboarding Page",
                    new Command.Command(_ => ShowOnboardingPage())),
                new (WellbeingDebugMenuEntries.WellbeingAboutPage, "Show Wellbeing About Page",
                    new Command.Command(_ => ShowAboutPage())),
                new (WellbeingDebugMenuEntries.DebugDataPopup, "Debug Data Page",
                    new Command.Command(_ => OpenDebugDataPopup()))
            };
            
            DebugMenuEntries = menuList;
        }

        private async Task OpenDebugDataPopup()
        {
            await _popupNavigationService.ShowPopupAsync("/wellbeing.demo/debug-data-popup");
        }

        private async Task NavigateToDeviceReadoutDebugPage()
        {
            await _navigationService.NavigateAsync(NavigationPaths.DeviceReadoutDebugPage);
            // The menu closes only after the navigation completes. CloseAction is called here
            // without a null check.
            CloseAction.Invoke();
        }

        private async Task NavigateToWellbeingDebugPage()
        {
            await _navigationService.NavigateAsync(NavigationPaths.FitbitPackagePage);
            CloseAction.Invoke();
        }

        private async Task NavigateToSyncReminderDebugPage()
        {
            await _navigationService.NavigateAsync(NavigationPaths.SyncReminderDebugPage);
            CloseAction.Invoke();
        }

        private async Task ChangeTheme()
        {
            await _popupNavigationService.ShowPopupAsync("/wellbeing.demo/brand-switch-page");
        }

        private async Task OpenFeatureToggle()
        {
            await _popupNavigationService.ShowPopupAsync("/wellbeing.demo/feature-toggle-page");
        }
        
        private async Task ShowOnboardingPage()
        {
            await _onboardingService.Show(OnboardingScope.Feature);
        }

        private async Task ShowAboutPage()
        {
            // All popups are removed before navigating, and CloseAction is not used for this
            // entry.
            await _popupNavigationService.RemoveAllPopupAsync();
            await _navigationService.NavigateAsync(NavigationPaths.AboutPage);
        }

        private void SimulateDataReadout()
        {
            // Resets the counter, so every run starts reporting from zero.
            CurrentReadoutProgress = 0;
            // Reports the packet count before any progress is reported.
            _dataReadoutLifecycle.InvokeDataReadoutStarted(PacketsToSimulate);
            // Sets the timer interval to 1000 before starting it.
            _debugTimer.Interval = 1000;
            _debugTimer.Start();
            _debugTimer.Elapsed += StartSimulatingDataReadout;
            CloseAction.Invoke();
        }

        /// <summary>
        /// Each tick reports the current value and then advances it. Trace: tick 1 reports 0 and
        /// sets 1, and tick 10 reports 9, sets 10 and stops.
        /// </summary>
        private void StartSimulatingDataReadout(object sender, System.Timers.ElapsedEventArgs e)
        {
            _dataReadoutLifecycle.InvokeDataReadoutProgress(CurrentReadoutProgress);
            CurrentReadoutProgress++;

            if (CurrentReadoutProgress == PacketsToSimulate)
            {
                StopSimulatingDataReadout();
            }
        }

        /// <summary>
        /// Detaches the tick handler so that a later run attaches it only once, then reports the
        /// readout as ended.
        /// </summary>
        private void StopSimulatingDataReadout()
        {
            _debugTimer.Stop();
            _debugTimer.Elapsed -= StartSimulatingDataReadout;
            _dataReadoutLifecycle.InvokeDataReadoutEnded();
        }
    }
}
