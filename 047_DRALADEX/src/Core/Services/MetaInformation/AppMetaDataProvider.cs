using Component.Contracts;

namespace DRALADEX.Core.Services.MetaInformation;

/// <summary>
/// AppMetaDataProvider of the app.
/// </summary>
public class AppMetaDataProvider
{
}
