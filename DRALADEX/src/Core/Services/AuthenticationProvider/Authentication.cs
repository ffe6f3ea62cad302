namespace DRALADEX.Core.Services.AuthenticationProvider;

/// <summary>
/// Authentication of the app.
/// </summary>
public class Authentication
{
}
