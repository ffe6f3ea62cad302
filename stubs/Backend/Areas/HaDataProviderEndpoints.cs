// Stand-in for the rt-app API's data-provider endpoints: the partner (FenroRen) consent and wearing-time pushes.
using System.Text;
using System.Text.Json.Nodes;

namespace Backend.Areas;

/// <summary>
/// Takes the partner consent and wearing-time pushes under Basic authentication with the store's
/// partner credentials (<c>HaDataProvider</c>). The consent is kept per hearing-aid pair (its serial
/// numbers) under <c>PartnerConsents</c>; wearing time is kept under <c>WearingTimes</c>, and only
/// for hearing aids whose consent is granted.
/// </summary>
public static class HaDataProviderEndpoints
{
    /// <summary>
    /// Maps the pushes.
    /// </summary>
    public static void MapHaDataProvider(this WebApplication app)
    {
        app.MapPost("/api/data-provider/fenroren/consent", (HttpRequest request, JsonObject consent, BackendStore store) =>
        {
            if (!IsAuthorized(request, store))
            {
                return Results.Unauthorized();
            }

            var left = (string)consent["LeftSerialNumber"];
            var right = (string)consent["RightSerialNumber"];
            if (string.IsNullOrEmpty(left) && string.IsNullOrEmpty(right) || consent["IsConsentGranted"] == null)
            {
                return Results.BadRequest("A consent names the hearing aids and whether it is granted");
            }

            store.Write(data => BackendStore.ObjectOf(data, "PartnerConsents")[$"{left}|{right}"] = consent.DeepClone());
            return Results.Ok();
        });

        app.MapPost("/api/data-provider/fenroren/wearing-time", (HttpRequest request, JsonObject wearingTime, BackendStore store) =>
        {
            if (!IsAuthorized(request, store))
            {
                return Results.Unauthorized();
            }

            var serialNumbers = wearingTime.Select(entry => (string)entry.Value?["SerialNumber"]).ToList();
            var stored = store.Write(data =>
            {
                var granted = BackendStore.ObjectOf(data, "PartnerConsents").Select(entry => entry.Value)
                    .Where(consent => (bool?)consent["IsConsentGranted"] == true)
                    .SelectMany(consent => new[] { (string)consent["LeftSerialNumber"], (string)consent["RightSerialNumber"] })
                    .ToHashSet();
                if (serialNumbers.Count == 0 || serialNumbers.Any(serialNumber => !granted.Contains(serialNumber)))
                {
                    return null;
                }

                BackendStore.ArrayOf(data, "WearingTimes").Add(wearingTime.DeepClone());
                return wearingTime;
            });
            return stored == null
                ? Results.Problem("No granted consent for these hearing aids", statusCode: StatusCodes.Status403Forbidden)
                : Results.Ok();
        });
    }

    private static bool IsAuthorized(HttpRequest request, BackendStore store)
    {
        var credentials = store.Read(data => data["HaDataProvider"]);
        return credentials != null && request.Headers.Authorization == "Basic " + Convert.ToBase64String(
            Encoding.UTF8.GetBytes($"{(string)credentials["Username"]}:{(string)credentials["Password"]}"));
    }
}
