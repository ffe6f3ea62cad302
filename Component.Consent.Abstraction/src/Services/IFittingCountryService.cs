/*
 * Contract for storing and clearing the fitting country and for checking a country's data
 * collection rules.
 */
namespace Component.Consent.Abstraction.Services;

using System.Collections.Generic;
using System.Threading.Tasks;
using Models;

public interface IFittingCountryService
{
    Task<IsoCountry> GetFittingCountry();

    Task<IEnumerable<IsoCountry>> GetAllCountries();

    Task SaveFittingCountry(IsoCountry fittingCountry);

    Task ClearFittingCountry();

    /// <summary>
    /// The nullable result allows a third answer besides allowed and disallowed.
    /// </summary>
    Task<bool?> IsDataCollectionAllowed(IsoCountry fittingCountry);

    Task<bool> IsCountryBlacklisted(IsoCountry fittingCountry);

    Task<bool> IsAnonymousDataCollectionAllowed(IsoCountry fittingCountry);
}
