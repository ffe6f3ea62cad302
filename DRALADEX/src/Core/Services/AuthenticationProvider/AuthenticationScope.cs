namespace DRALADEX.Core.Services.AuthenticationProvider;

/// <summary>
/// The scopes the app asks tokens for; the name of each is the scope's key.
/// </summary>
public enum AuthenticationScope
{
    DraladexUseCaseApi,
    Telecare
}
