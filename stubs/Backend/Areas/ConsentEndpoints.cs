// Stand-in for the consent backend: data-collection legal texts per service and country, and the fitting countries' data-collection rules.
using System.Text.Json.Nodes;

namespace Backend.Areas;

/// <summary>
/// The consent backend's reads: the legal texts of a service in every language the store holds for
/// the country (the service's texts for all countries, <c>*</c>, where the country has none of its
/// own), and which kinds of data collection a fitting country allows (none for a country the store
/// does not list). Each request is kept under <c>ConsentRequests</c>.
/// </summary>
public static class ConsentEndpoints
{
    /// <summary>
    /// Maps the consent endpoints.
    /// </summary>
    public static void MapConsent(this WebApplication app)
    {
        app.MapGet("/api/legal-text/{serviceNameLink}", (string serviceNameLink, string country, BackendStore store) =>
        {
            var texts = store.Write(data =>
            {
                Record(data, "legal-text", serviceNameLink, country);
                var service = BackendStore.ObjectOf(data, "LegalTexts")[serviceNameLink] as JsonObject;
                return (country != null ? service?[country.ToUpperInvariant()] : null) ?? service?["*"];
            });
            return texts == null
                ? Results.NotFound()
                : Results.Json(new JsonObject { ["Identifier"] = serviceNameLink, ["LegalText"] = texts });
        });

        app.MapGet("/api/fitting-country/{countryCode}", (string countryCode, BackendStore store) =>
        {
            var code = countryCode.ToUpperInvariant();
            var rules = store.Write(data =>
            {
                Record(data, "fitting-country", code, null);
                return BackendStore.ObjectOf(data, "FittingCountries")[code];
            });
            return Results.Json(new JsonObject
            {
                ["CountryCode"] = code,
                ["IsPseudonymousDataCollectionAllowed"] = (bool?)rules?["IsPseudonymousDataCollectionAllowed"] ?? false,
                ["IsAnonymousDataCollectionAllowed"] = (bool?)rules?["IsAnonymousDataCollectionAllowed"] ?? false
            });
        });
    }

    private static void Record(JsonObject data, string call, string subject, string country) =>
        BackendStore.ArrayOf(data, "ConsentRequests").Add(new JsonObject
        {
            ["Call"] = call,
            ["Subject"] = subject,
            ["Country"] = country,
            ["At"] = DateTime.UtcNow
        });
}
