// Stands in for the rt-app API's data-provider endpoints: the partner (FenroRen) consent and wearing-time pushes.
using System.Collections.Concurrent;
using System.Text;
using System.Text.Json.Nodes;

namespace Backend.Areas;

/// <summary>
/// Takes the partner consent and wearing-time pushes under Basic authentication with the seed's
/// credentials; the consent is kept per hearing-aid pair (its serial numbers), and wearing time
/// is accepted only for a pair whose consent is granted.
/// </summary>
public static class HaDataProviderEndpoints
{
    private static readonly ConcurrentDictionary<string, JsonObject> Consents = new();
    private static readonly ConcurrentQueue<JsonObject> WearingTimes = new();

    /// <summary>
    /// Maps the pushes and their admin reads.
    /// </summary>
    public static WebApplication MapHaDataProvider(this WebApplication app)
    {
        app.MapPost("/api/data-provider/fenroren/consent", (HttpRequest request, JsonObject consent) =>
        {
            if (!IsAuthorized(request))
            {
                return Results.Unauthorized();
            }

            var left = consent["LeftSerialNumber"]?.GetValue<string>();
            var right = consent["RightSerialNumber"]?.GetValue<string>();
            if (string.IsNullOrEmpty(left) && string.IsNullOrEmpty(right) || consent["IsConsentGranted"] is null)
            {
                return Results.BadRequest("A consent names the hearing aids and whether it is granted");
            }

            Consents[PairKey(left, right)] = consent;
            return Results.Ok();
        });
        app.MapPost("/api/data-provider/fenroren/wearing-time", (HttpRequest request, JsonObject wearingTime) =>
        {
            if (!IsAuthorized(request))
            {
                return Results.Unauthorized();
            }

            var serialNumbers = wearingTime.Select(entry => entry.Value?["SerialNumber"]?.GetValue<string>()).ToList();
            var granted = Consents.Values.Where(consent => consent["IsConsentGranted"]?.GetValue<bool>() == true)
                .SelectMany(consent => new[] { consent["LeftSerialNumber"]?.GetValue<string>(), consent["RightSerialNumber"]?.GetValue<string>() })
                .ToHashSet();
            if (serialNumbers.Count == 0 || serialNumbers.Any(serialNumber => !granted.Contains(serialNumber)))
            {
                return Results.Problem("No granted consent for these hearing aids", statusCode: StatusCodes.Status403Forbidden);
            }

            WearingTimes.Enqueue(wearingTime);
            return Results.Ok();
        });
        app.MapGet("/admin/data-provider/consents", () => Results.Ok(Consents.Values.ToArray()));
        app.MapGet("/admin/data-provider/wearing-times", () => Results.Ok(WearingTimes.ToArray()));
        return app;
    }

    private static string PairKey(string left, string right) => $"{left}|{right}";

    private static bool IsAuthorized(HttpRequest request)
    {
        var credentials = Seed.Section("haDataProvider");
        var expected = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(
            $"{credentials?["username"]?.GetValue<string>()}:{credentials?["password"]?.GetValue<string>()}"));
        return credentials != null && request.Headers.Authorization == expected;
    }
}
