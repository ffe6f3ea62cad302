namespace DRALADEX.Core.Services.DataAnalytics;

/// <summary>
/// MetaDataService of the app.
/// </summary>
public class MetaDataService : IMetaDataService
{
}
