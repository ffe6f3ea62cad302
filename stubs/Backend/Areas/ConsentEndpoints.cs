// Stand-in for the product's backend servers: the consent server (fitting-country rules and legal texts).
using System.Text.Json.Nodes;

namespace Backend.Areas;

/// <summary>
/// Which data collection a fitting country allows (the seed's rules of the country, else its
/// default rules) and the legal texts of a service.
/// </summary>
public static class ConsentEndpoints
{
    /// <summary>
    /// Maps the fitting-country and legal-text calls.
    /// </summary>
    public static void MapConsent(this WebApplication app)
    {
        app.MapGet("/api/fitting-country/{countryCode}", (string countryCode, BackendStore store) =>
            Results.Json(store.Read(data =>
            {
                var rules = BackendStore.ObjectOf(data, "FittingCountries");
                var status = (JsonObject)(rules[countryCode.ToUpperInvariant()] ?? rules["Default"] ?? new JsonObject()).DeepClone();
                status["CountryCode"] = countryCode;
                return status;
            })));

        app.MapGet("/api/legal-text/{serviceNameLink}", (string serviceNameLink, BackendStore store) =>
        {
            var legalText = store.Read(data => BackendStore.ObjectOf(data, "LegalTexts")[serviceNameLink]);
            return legalText == null ? Results.NotFound() : Results.Json(legalText);
        });
    }
}
