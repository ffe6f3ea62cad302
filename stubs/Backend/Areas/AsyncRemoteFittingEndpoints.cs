// Stand-in for the product's backend servers: the asynchronous remote fitting server.
using System.Text.Json.Nodes;

namespace Backend.Areas;

/// <summary>
/// The fitting the professional left for the patient: its meta data (404 when there is none), the
/// file, and the report that the app applied it. A call for another patient than the token's is
/// refused (403).
/// </summary>
public static class AsyncRemoteFittingEndpoints
{
    /// <summary>
    /// Maps the fitting calls.
    /// </summary>
    public static void MapAsyncRemoteFitting(this WebApplication app)
    {
        var api = app.MapGroup("/api/asyncremotefitting/{patientUuid}").RequireToken();

        api.MapGet("/meta-data", (string patientUuid, HttpContext context, BackendStore store) =>
            Fitting(patientUuid, context, store, fitting => fitting["MetaData"]));

        api.MapGet("", (string patientUuid, HttpContext context, BackendStore store) =>
            Fitting(patientUuid, context, store, fitting => fitting["MetaData"]["FittingDeleted"]!.GetValue<bool>() ? null : fitting["File"]));

        api.MapPut("", (string patientUuid, HttpContext context, BackendStore store) =>
            Fitting(patientUuid, context, store, fitting =>
            {
                fitting["MetaData"]["FittingApplied"] = true;
                fitting["MetaData"]["FittingAppliedOn"] = DateTime.UtcNow;
                return fitting["MetaData"];
            }));
    }

    private static IResult Fitting(string patientUuid, HttpContext context, BackendStore store, Func<JsonObject, JsonNode> use)
    {
        if (!string.Equals((string)context.Claims()["patientUuId"], patientUuid, StringComparison.OrdinalIgnoreCase))
        {
            return Results.StatusCode(StatusCodes.Status403Forbidden);
        }

        var result = store.WritePatient(patientUuid, patient => patient["Fitting"] is JsonObject fitting ? use(fitting) : null);
        return result == null ? Results.NotFound() : Results.Json(result);
    }
}
