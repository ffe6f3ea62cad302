namespace DRALADEX.Core.Services.Backend;

/// <summary>
/// DraladexUseCaseApiService of the app.
/// </summary>
public class DraladexUseCaseApiService : IDraladexUseCaseApiService
{
}
