// Stand-in for the product's backend servers: the check that a call carries a token issued at connect.
using System.Text.Json.Nodes;

namespace Backend;

/// <summary>
/// Refuses calls without a bearer token that the store issued (401) and hands the token's claims
/// to the endpoint.
/// </summary>
public static class TokenFilter
{
    private const string ClaimsKey = "Backend.Claims";

    /// <summary>
    /// Lets the group's calls through only with an issued token.
    /// </summary>
    public static TBuilder RequireToken<TBuilder>(this TBuilder builder) where TBuilder : IEndpointConventionBuilder =>
        builder.AddEndpointFilter(async (context, next) =>
        {
            var header = context.HttpContext.Request.Headers.Authorization.ToString();
            var token = header.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase) ? header["Bearer ".Length..].Trim() : null;
            var claims = context.HttpContext.RequestServices.GetRequiredService<BackendStore>().ClaimsOf(token);
            if (claims == null)
            {
                return Results.Unauthorized();
            }

            context.HttpContext.Items[ClaimsKey] = claims;
            return await next(context);
        });

    /// <summary>
    /// The claims of the call's token.
    /// </summary>
    public static JsonObject Claims(this HttpContext context) => (JsonObject)context.Items[ClaimsKey];
}
