// Stand-in for the product's backend servers: the Telecare connection server (practice look-up and connect).
using System.Security.Cryptography;
using System.Text;
using System.Text.Json.Nodes;

namespace Backend.Areas;

/// <summary>
/// The practice of the patient whose hearing aids have the (hashed) serial numbers, and the connect
/// calls by web code or serial numbers: each stores the app's login and issues the token the later
/// calls carry.
/// </summary>
public static class TelecareConnectionEndpoints
{
    private const int ExpiresInSeconds = 3600;
    private const int RefreshTokenExpiresInSeconds = 30 * 24 * 3600;

    /// <summary>
    /// Maps the practice look-up and the two connect calls.
    /// </summary>
    public static void MapTelecareConnection(this WebApplication app)
    {
        app.MapGet("/api/patient/hcp-information-serialnumber", (string serialNumberLeft, string serialNumberRight, BackendStore store) =>
        {
            var practice = store.Read(data => PatientBySerialNumbers(data, serialNumberLeft, serialNumberRight) == null ? null : data["Practice"]);
            return practice == null ? Results.NotFound() : Results.Json(practice);
        });

        app.MapPost("/api/connection/connect", (JsonObject request, BackendStore store) =>
        {
            var code = (string)request["code"];
            if (string.IsNullOrWhiteSpace(code) || string.IsNullOrWhiteSpace((string)request["password"]))
            {
                return Results.BadRequest();
            }

            return Connect(store, data => BackendStore.ArrayOf(data, "Patients").OfType<JsonObject>().FirstOrDefault(patient => (string)patient["WebCode"] == code), request, Results.Unauthorized());
        });

        app.MapPost("/api/connection/connect/serialnumber", (JsonObject request, BackendStore store) =>
        {
            var left = (string)request["serialNumberLeft"];
            var right = (string)request["serialNumberRight"];
            if ((string.IsNullOrWhiteSpace(left) && string.IsNullOrWhiteSpace(right)) || string.IsNullOrWhiteSpace((string)request["password"]))
            {
                return Results.BadRequest();
            }

            return Connect(store, data => PatientBySerialNumbers(data, left, right), request, Results.Conflict());
        });
    }

    private static IResult Connect(BackendStore store, Func<JsonObject, JsonObject> findPatient, JsonObject request, IResult unknown)
    {
        var userName = $"app-{Guid.NewGuid():N}";
        var patientUuid = (string)store.Write(data =>
        {
            var patient = findPatient(data);
            if (patient == null)
            {
                return null;
            }

            BackendStore.ArrayOf(patient, "Logins").Add(new JsonObject
            {
                ["UserName"] = userName,
                ["Password"] = request["password"]?.DeepClone(),
                ["ConnectedOn"] = DateTime.UtcNow
            });
            return patient["PatientUuid"];
        });
        if (patientUuid == null)
        {
            return unknown;
        }

        return Results.Json(new JsonObject
        {
            ["AuthToken"] = store.IssueToken(new JsonObject { ["patientUuId"] = patientUuid, ["sub"] = userName }),
            ["RefreshToken"] = Convert.ToHexString(RandomNumberGenerator.GetBytes(32)),
            ["InstallationId"] = Guid.NewGuid().ToString(),
            ["ExpiresIn"] = ExpiresInSeconds,
            ["RefreshTokenExpiresIn"] = RefreshTokenExpiresInSeconds,
            ["GeneratedUsername"] = userName
        });
    }

    private static JsonObject PatientBySerialNumbers(JsonObject data, string hashedLeft, string hashedRight) =>
        BackendStore.ArrayOf(data, "Patients").OfType<JsonObject>().FirstOrDefault(patient =>
            Matches((string)patient["SerialNumberLeft"], hashedLeft) || Matches((string)patient["SerialNumberRight"], hashedRight));

    private static bool Matches(string serialNumber, string hashed) =>
        !string.IsNullOrWhiteSpace(serialNumber) && !string.IsNullOrWhiteSpace(hashed) &&
        string.Equals(Convert.ToHexStringLower(SHA256.HashData(Encoding.UTF8.GetBytes(serialNumber))), hashed, StringComparison.OrdinalIgnoreCase);
}
