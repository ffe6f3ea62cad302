using System.Threading.Tasks;
using Component.Contracts.Models;

namespace Component.Onboarding
{
    /// <summary>
    /// Collects the onboarding pages of the app and its features and shows them.
    /// </summary>
    public interface IOnboardingService
    {
        /// <summary>
        /// Shows the onboarding pages of the scope.
        /// </summary>
        Task Show(OnboardingScope scope);

        /// <summary>
        /// Registers a feature's onboarding pages, in the order they are shown.
        /// </summary>
        Task RegisterOnboardingPages(string feature, string[] pages);

        /// <summary>
        /// Registers the page shown first when the scope includes the welcome.
        /// </summary>
        Task RegisterWelcomePage(string page);
    }
}
