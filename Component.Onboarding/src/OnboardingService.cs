using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Component.Contracts;
using Component.Contracts.Models;

namespace Component.Onboarding
{
    /// <summary>
    /// Keeps the onboarding pages the features register and shows them in the order they were registered.
    /// </summary>
    public class OnboardingService : IOnboardingService
    {
        private readonly INavigationService _navigationService;
        private readonly List<KeyValuePair<string, string[]>> _featurePages = new();
        private readonly HashSet<string> _shownFeatures = new();
        private string _welcomePage;

        public OnboardingService(INavigationService navigationService)
        {
            _navigationService = navigationService;
        }

        /// <summary>
        /// Shows the welcome page where the scope asks for it, then the pages of every feature, or of the features
        /// not shown yet for OnboardingScope.New.
        /// </summary>
        public async Task Show(OnboardingScope scope)
        {
            var features = _featurePages.Where(feature => scope != OnboardingScope.New || !_shownFeatures.Contains(feature.Key)).ToList();
            var pages = features.SelectMany(feature => feature.Value).ToList();
            if (scope == OnboardingScope.AllWithWelcome && _welcomePage != null)
            {
                pages.Insert(0, _welcomePage);
            }

            foreach (var feature in features)
            {
                _shownFeatures.Add(feature.Key);
            }

            foreach (var page in pages)
            {
                await _navigationService.NavigateAsync(page);
            }
        }

        /// <summary>
        /// Registers a feature's pages; registering the feature again replaces its pages.
        /// </summary>
        public Task RegisterOnboardingPages(string feature, string[] pages)
        {
            _featurePages.RemoveAll(entry => entry.Key == feature);
            _featurePages.Add(new KeyValuePair<string, string[]>(feature, pages));
            return Task.CompletedTask;
        }

        /// <summary>
        /// Registers the page shown before the features' pages.
        /// </summary>
        public Task RegisterWelcomePage(string page)
        {
            _welcomePage = page;
            return Task.CompletedTask;
        }
    }
}
