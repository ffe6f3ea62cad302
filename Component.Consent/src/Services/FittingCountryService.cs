using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Component.Consent.Abstraction.Models;
using Component.Consent.Abstraction.Models.Payloads;
using Component.Consent.Abstraction.Services;
using Component.Consent.Apis;
using Component.Contracts;
using Component.Contracts.Models;

namespace Component.Consent.Services;

/// <summary>
/// The user's fitting country and what data collection the consent backend allows there. The
/// backend's answer is kept per country, so checks also work offline once fetched.
/// </summary>
internal class FittingCountryService : IFittingCountryService
{
    private const string ConfigurationKeyServiceName = "Component.Consent.FittingCountryService";
    private static readonly ConfigurationKey<IsoCountry> FittingCountryKey = new(ConfigurationKeyServiceName, "FittingCountry", null);
    private readonly IConfigurationService _configurationService;
    private readonly IRestClientService _restClientService;
    private readonly IInternetConnectivityWatchdog _internetConnectivityWatchdog;

    public FittingCountryService(IConfigurationService configurationService, IRestClientService restClientService,
        IInternetConnectivityWatchdog internetConnectivityWatchdog)
    {
        _configurationService = configurationService;
        _restClientService = restClientService;
        _internetConnectivityWatchdog = internetConnectivityWatchdog;
    }

    public Task<IsoCountry> GetFittingCountry() => _configurationService.GetConfiguration(FittingCountryKey);

    /// <summary>
    /// Every country the runtime knows, by English name.
    /// </summary>
    public Task<IEnumerable<IsoCountry>> GetAllCountries()
    {
        var countries = CultureInfo.GetCultures(CultureTypes.SpecificCultures)
            .Select(culture => new RegionInfo(culture.Name))
            .Where(region => region.TwoLetterISORegionName.Length == 2 && char.IsLetter(region.TwoLetterISORegionName[0]))
            .GroupBy(region => region.TwoLetterISORegionName)
            .Select(group => new IsoCountry { Alpha2Code = group.Key, EnglishShortName = group.First().EnglishName })
            .OrderBy(country => country.EnglishShortName);
        return Task.FromResult<IEnumerable<IsoCountry>>(countries.ToList());
    }

    public Task SaveFittingCountry(IsoCountry fittingCountry) => _configurationService.SetConfiguration(FittingCountryKey, fittingCountry);

    public Task ClearFittingCountry() => _configurationService.DeleteConfiguration(FittingCountryKey);

    /// <summary>
    /// Whether pseudonymous data collection is allowed; null while the country's rules are unknown.
    /// </summary>
    public async Task<bool?> IsDataCollectionAllowed(IsoCountry fittingCountry) =>
        (await GetCountryStatus(fittingCountry))?.IsPseudonymousDataCollectionAllowed;

    /// <summary>
    /// A country that allows neither kind of data collection.
    /// </summary>
    public async Task<bool> IsCountryBlacklisted(IsoCountry fittingCountry)
    {
        var status = await GetCountryStatus(fittingCountry);
        return status != null && !status.IsPseudonymousDataCollectionAllowed && !status.IsAnonymousDataCollectionAllowed;
    }

    public async Task<bool> IsAnonymousDataCollectionAllowed(IsoCountry fittingCountry) =>
        (await GetCountryStatus(fittingCountry))?.IsAnonymousDataCollectionAllowed ?? false;

    private async Task<FittingCountryStatusResponse> GetCountryStatus(IsoCountry fittingCountry)
    {
        if (string.IsNullOrWhiteSpace(fittingCountry?.Alpha2Code))
        {
            return null;
        }

        var statusKey = new ConfigurationKey<FittingCountryStatusResponse>(ConfigurationKeyServiceName + ":Status", fittingCountry.Alpha2Code);
        var status = await _configurationService.GetConfiguration(statusKey);
        if (status == null && await _internetConnectivityWatchdog.IsInternetConnected())
        {
            status = await _restClientService.CreateClient<IDataCollectionApi>().GetFittingCountryStatus(fittingCountry.Alpha2Code);
            await _configurationService.SetConfiguration(statusKey, status);
        }

        return status;
    }
}
