/*
 * Debug page view model that loads sync-reminder settings from the configuration service, lets a
 * view edit them and writes them back. Initialize splits the stored latest-packet timestamp into a
 * date and a time of day for separate editing. SaveCommand recombines them as UTC, saves all four
 * values in sequence, then navigates back. Every property setter raises PropertyChanged so
 * bindings refresh.
 */
using Component.Command;
using Component.Contracts;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Component.Contracts.Commands;
using Component.Wellbeing.Contracts;

namespace Component.Wellbeing.Data.Processing.ViewModels.DebugPages
{
    using ConfigurationKeys = Component.Wellbeing.Contracts.ConfigurationKeys;

    public class SyncReminderDebugPageViewModel : INotifyPropertyChanged
    {
        private readonly IConfigurationService _configurationService;
        private readonly INavigationService _navigationService;
        /// <summary>
        /// Holds only the date part of the stored timestamp, with the time of day kept in
        /// _latestFitPacketReceivedTimeSpan until SaveCommand adds them back together.
        /// </summary>
        private DateTime _latestFitPacketReceived;
        private TimeSpan _latestFitPacketReceivedTimeSpan;
        private double _elapsedDaysSincePreviousSync;
        private double _missedOperationTimeHours;
        private double _popupShownForMissedOperationTimeHours;

        public DateTime LatestFitPacketReceived
        {
            get => _latestFitPacketReceived;
            set
            {
                _latestFitPacketReceived = value;
                OnPropertyChanged();
            }
        }
        
        public double ElapsedDaysSincePreviousSync
        {
            get => _elapsedDaysSincePreviousSync;
            set
            {
                _elapsedDaysSincePreviousSync = value;
                OnPropertyChanged();
            }
        }
        
        public TimeSpan LatestFitPacketReceivedTimeSpan
        {
            get => _latestFitPacketReceivedTimeSpan; 
            set
            {
                _latestFitPacketReceivedTimeSpan = value;
                OnPropertyChanged();
            }
        }

        public double MissedOperationTimeHours
        {
            get => _missedOperationTimeHours;
            set
            {
                _missedOperationTimeHours = value;
                OnPropertyChanged();
            }
        }

        public double PopupShownForMissedOperationTimeHours
        {
            get => _popupShownForMissedOperationTimeHours;
            set
            {
                _popupShownForMissedOperationTimeHours = value;
                OnPropertyChanged();
            }
        }
        
        public IAsyncCommand SaveCommand { get; }

        public SyncReminderDebugPageViewModel(IConfigurationService configurationService,
            INavigationService navigationService)
        {
            _configurationService = configurationService;
            _navigationService = navigationService;
            // The command reads the backing fields, so it saves whatever the bound properties hold
            // when it executes, not what Initialize loaded.
            SaveCommand = new AsyncCommand(async _ =>
            {
                // Example: a date of the 5th at 00:00 plus 13:45 gives the 5th 13:45 marked UTC.
                // SpecifyKind only relabels the kind and does not shift the clock.
                var newLatestFitPacketReceived = DateTime.SpecifyKind(_latestFitPacketReceived + _latestFitPacketReceivedTimeSpan, DateTimeKind.Utc);
                var newElapsedDaysSincePreviousSync = Convert.ToDouble(_elapsedDaysSincePreviousSync);
                var newMissedOperationTimeHours = Convert.ToDouble(_missedOperationTimeHours);
                var newPopupShownForMissedOperationTimeHours = Convert.ToDouble(_popupShownForMissedOperationTimeHours);
                await _configurationService.SetConfiguration(ConfigurationKeys.LatestFitPackageReceived, newLatestFitPacketReceived);
                await _configurationService.SetConfiguration(ConfigurationKeys.ElapsedDaysSincePreviousSync, newElapsedDaysSincePreviousSync);
                await _configurationService.SetConfiguration(ConfigurationKeys.MissedOperationTimeHours, newMissedOperationTimeHours);
                // This value uses ConsumedConfigurationKeys rather than the component's own
                // ConfigurationKeys, matching the key Initialize reads it from.
                await _configurationService.SetConfiguration(ConsumedConfigurationKeys.PopupShownForMissedOperationTimeHours, newPopupShownForMissedOperationTimeHours);
                // Navigation happens only after all four writes complete. If a write throws, the
                // remaining writes and the navigation are skipped.
                await _navigationService.GoBackAsync();
            });
        }

        public async Task Initialize()
        {
            var latestFitPacketReceived =
                await _configurationService.GetConfiguration<DateTime>(ConfigurationKeys.LatestFitPackageReceived);
            // Splitting with Date and TimeOfDay lets the view edit date and time separately, and
            // the sum rebuilt in SaveCommand is always stored with UTC kind.
            LatestFitPacketReceived = latestFitPacketReceived.Date;
            LatestFitPacketReceivedTimeSpan = latestFitPacketReceived.TimeOfDay;
            // The three numeric settings are read with GetConfiguration<double> and assigned in
            // turn, each raising its own change notification.
            ElapsedDaysSincePreviousSync = await _configurationService.GetConfiguration<double>(ConfigurationKeys.ElapsedDaysSincePreviousSync);
            MissedOperationTimeHours =
                await _configurationService.GetConfiguration<double>(ConfigurationKeys.MissedOperationTimeHours);
            PopupShownForMissedOperationTimeHours =
                await _configurationService.GetConfiguration<double>(ConsumedConfigurationKeys
                    .PopupShownForMissedOperationTimeHours);
        }
        
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null) => 
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
