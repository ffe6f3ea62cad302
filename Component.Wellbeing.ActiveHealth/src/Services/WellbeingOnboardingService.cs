using System.Threading.Tasks;
using Component.Contracts;
using Component.Wellbeing.ActiveHealth.Interfaces;
using Component.Wellbeing.ActiveHealth.ViewModel;

namespace Component.Wellbeing.ActiveHealth.Services
{
    /// <summary>
    /// Shows the welcome popup on the first visit of the wellbeing screens and remembers the visit.
    /// </summary>
    public class WellbeingOnboardingService : IWellbeingOnboardingService
    {
        private const string WelcomePopupPath = "/wellbeing.activehealth/welcomepopup";

        private readonly IConfigurationService _configurationService;
        private readonly IPopupNavigationService _popupNavigationService;
        private readonly IDateTimeProvider _dateTimeProvider;
        private readonly WelcomePopupViewModel _welcomePopupViewModel;

        /// <summary>
        /// Creates the service.
        /// </summary>
        public WellbeingOnboardingService(
            IConfigurationService configurationService,
            IPopupNavigationService popupNavigationService,
            IDateTimeProvider dateTimeProvider,
            WelcomePopupViewModel welcomePopupViewModel)
        {
            _configurationService = configurationService;
            _popupNavigationService = popupNavigationService;
            _dateTimeProvider = dateTimeProvider;
            _welcomePopupViewModel = welcomePopupViewModel;
        }

        /// <summary>
        /// Shows the welcome popup unless the wellbeing screens were visited before; records this
        /// visit either way.
        /// </summary>
        public async Task ShowWelcomePopup()
        {
            var isFirstVisit = !await _configurationService.ContainsConfiguration(ConfigurationKeys.LastWellbeingAccessTime);
            await _configurationService.SetConfiguration(ConfigurationKeys.LastWellbeingAccessTime, _dateTimeProvider.UtcNow);

            if (isFirstVisit)
            {
                await _popupNavigationService.ShowPopupAsync(WelcomePopupPath, _welcomePopupViewModel);
            }
        }
    }
}
