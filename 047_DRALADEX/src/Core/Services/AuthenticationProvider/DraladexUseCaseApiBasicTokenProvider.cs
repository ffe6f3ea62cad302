namespace DRALADEX.Core.Services.AuthenticationProvider;

/// <summary>
/// DraladexUseCaseApiBasicTokenProvider of the app.
/// </summary>
public class DraladexUseCaseApiBasicTokenProvider
{
}
