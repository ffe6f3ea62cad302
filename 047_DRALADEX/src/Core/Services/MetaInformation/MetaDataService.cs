namespace DRALADEX.Core.Services.MetaInformation;

/// <summary>
/// MetaDataService of the app.
/// </summary>
public class MetaDataService : IMetaDataService
{
}
