/*
 * Internal store mapping feature keys to consent configurations, with lookup, insert-or-update and
 * delete.
 */
namespace Component.Consent.Abstraction.Repositories;

using System.Threading.Tasks;
using Component.Consent.Abstraction.Models;

internal interface IConfigurationRepository
{
    Task<IConsentConfiguration> Get(string featureKey);

    Task InsertOrUpdate(string featureKey, IConsentConfiguration consentConfiguration);

    Task Delete(string featureKey);
}
