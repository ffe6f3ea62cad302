namespace DRALADEX.Core.Services.AuthenticationProvider;

/// <summary>
/// TelecareAuthenticationTokenProvider of the app.
/// </summary>
public class TelecareAuthenticationTokenProvider
{
}
