/*
 * A single awaitable operation that shows the welcome popup.
 */
using System.Threading.Tasks;

namespace Component.Wellbeing.ActiveHealth.Interfaces
{
    public interface IWellbeingOnboardingService
    {
        Task ShowWelcomePopup();
    }
}
