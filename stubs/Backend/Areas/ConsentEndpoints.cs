// Stands in for the consent backend: data-collection legal texts per service and country, and the fitting countries' data-collection rules.
using System.Text.Json.Nodes;

namespace Backend.Areas;

/// <summary>
/// The consent backend's reads: the legal texts of a service in every language the server holds
/// for the country (the seed's texts for all countries where the country has none of its own),
/// and which kinds of data collection a fitting country allows. What the app asked is kept for
/// the professional's side to read.
/// </summary>
public static class ConsentEndpoints
{
    private static readonly List<string> Requests = new();

    /// <summary>
    /// Maps the consent endpoints and the admin read of the requests the app made.
    /// </summary>
    public static WebApplication MapConsent(this WebApplication app)
    {
        app.MapGet("/api/legal-text/{serviceNameLink}", (string serviceNameLink, string country) =>
        {
            Record($"legal-text {serviceNameLink} {country}");
            var service = Seed.Section("legalTexts")?[serviceNameLink];
            var texts = (country != null ? service?[country.ToUpperInvariant()] : null) ?? service?["*"];
            return texts is null
                ? Results.NotFound()
                : Results.Ok(new JsonObject { ["identifier"] = serviceNameLink, ["legalText"] = texts.DeepClone() });
        });
        app.MapGet("/api/fitting-country/{countryCode}", (string countryCode) =>
        {
            Record($"fitting-country {countryCode}");
            var rules = Seed.Section("fittingCountries")?[countryCode.ToUpperInvariant()];
            return Results.Ok(new
            {
                CountryCode = countryCode.ToUpperInvariant(),
                IsPseudonymousDataCollectionAllowed = rules?["pseudonymous"]?.GetValue<bool>() ?? false,
                IsAnonymousDataCollectionAllowed = rules?["anonymous"]?.GetValue<bool>() ?? false
            });
        });
        app.MapGet("/admin/consent/requests", () =>
        {
            lock (Requests)
            {
                return Results.Ok(Requests.ToArray());
            }
        });
        return app;
    }

    private static void Record(string request)
    {
        lock (Requests)
        {
            Requests.Add(request);
        }
    }
}
