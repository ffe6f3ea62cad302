/*
 * Contract for attaching a consent configuration to a feature key and removing it.
 */
namespace Component.Consent.Abstraction;

using System.Threading.Tasks;
using Models;

public interface IConsentRegistrationService
{
    Task<bool> Register(string featureKey, IConsentConfiguration consentConfiguration);
    
    Task<bool> DeRegister(string featureKey);
}
