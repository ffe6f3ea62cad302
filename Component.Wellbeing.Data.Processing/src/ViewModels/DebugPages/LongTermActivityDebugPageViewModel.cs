/*
 * Debug page view model that loads three long-term activity records (catched-up, total and
 * missing) from the configuration service and exposes them as bindable properties. Initialize must
 * be awaited after construction before the values are set. Any configuration read that returns
 * null is replaced with a fresh default instance. Every setter raises PropertyChanged with the
 * property's name so bound views refresh.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Component.Contracts;
using Component.Wellbeing.Contracts;
using Component.Wellbeing.Contracts.Models;

namespace Component.Wellbeing.Data.Processing.ViewModels.DebugPages
{
    using ConfigurationKeys = Component.Wellbeing.Contracts.ConfigurationKeys;

    public class LongTermActivityDebugPageViewModel : INotifyPropertyChanged
    {
        private readonly IConfigurationService _configurationService;
        private LongTermActivity _totalLongTermActivity;
        private LongTermActivity _catchedUpLongTermActivity;
        private MissingActivity _missingLongTermActivity;
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Each read creates a new instance, so every null fallback in Initialize gets its own
        /// object rather than a shared one.
        /// </summary>
        public LongTermActivity NewLongTermActivity => new LongTermActivity();
        public MissingActivity NewMissingActivity => new MissingActivity();
        
        public MissingActivity MissingLongTermActivity
        {
            get => _missingLongTermActivity;
            set
            {
                _missingLongTermActivity = value;
                OnPropertyChanged();
            }
        }

        public LongTermActivity CatchedUpLongTermActivity
        {
            get => _catchedUpLongTermActivity;
            set
            {
                _catchedUpLongTermActivity = value;
                OnPropertyChanged();
            }
        }

        public LongTermActivity TotalLongTermActivity
        {
            get => _totalLongTermActivity;
            set
            {
                _totalLongTermActivity = value;
                OnPropertyChanged();
            }
        }

        public LongTermActivityDebugPageViewModel(IConfigurationService configurationService)
        {
            _configurationService = configurationService;
        }

        /// <summary>
        /// The three reads run one after another, and each property is assigned, raising its change
        /// notification, as soon as its value arrives.
        /// </summary>
        public async Task Initialize()
        {
            var configuredCatchedUpLongTermActivity =
                await _configurationService.GetConfiguration<LongTermActivity>(
                    ConfigurationKeys.CatchedUpLongTermActivity);
            CatchedUpLongTermActivity = configuredCatchedUpLongTermActivity ?? NewLongTermActivity;

            var configuredTotalLongTermActivity =
                await _configurationService.GetConfiguration<LongTermActivity>(ConfigurationKeys.TotalLongTermActivity);
            TotalLongTermActivity = configuredTotalLongTermActivity ?? NewLongTermActivity;

            var configuredMissingLongTermActivity =
                await _configurationService.GetConfiguration<MissingActivity>(
                    ConfigurationKeys.MissingLongTermActivity);
            MissingLongTermActivity = configuredMissingLongTermActivity ?? NewMissingActivity;
        }
       
        /// <summary>
        /// CallerMemberName fills in the calling setter's name, so setters pass no argument. The
        /// null-conditional skips raising the event when nothing is subscribed.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null) => 
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
