using System.Threading.Tasks;
using Component.Consent.Abstraction;
using Component.Consent.Abstraction.Models.Payloads;
using Refit;

namespace Component.Consent.Apis;

/// <summary>
/// Consent backend: data-collection legal texts and fitting-country rules.
/// </summary>
public interface IDataCollectionApi
{
    /// <summary>
    /// The legal texts of a service, per two-letter language, for the country.
    /// </summary>
    [Get("/api/legal-text/{serviceNameLink}")]
    Task<DataCollectionTextResponse> GetDataCollectionLegalText(string serviceNameLink, [AliasAs("country")] string countryCode);

    /// <summary>
    /// Which kinds of data collection the country allows.
    /// </summary>
    [Get("/api/fitting-country/{countryCode}")]
    Task<FittingCountryStatusResponse> GetFittingCountryStatus(string countryCode);
}
