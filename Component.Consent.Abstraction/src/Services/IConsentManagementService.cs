/*
 * Contract for opening consent management for all features or for one, showing legal texts, and
 * handling a status with navigation parameters.
 */
namespace Component.Consent.Abstraction.Services;

using System.Threading.Tasks;
using Contracts.Models;

public interface IConsentManagementService
{
    Task ManageConsents();
    
    Task ManageConsents(string featureKey);
    
    Task ShowTermsAndConditions();

    Task ShowPrivacyNotice();
    
    Task ManageConsentStatus(string featureKey, INavigationParameters navigationParameters);
}
