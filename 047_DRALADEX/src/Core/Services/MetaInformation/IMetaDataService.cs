namespace DRALADEX.Core.Services.MetaInformation;

/// <summary>
/// MetaDataService of the app.
/// </summary>
public interface IMetaDataService
{
}
