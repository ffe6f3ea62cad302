namespace DRALADEX.Core.Services.MetaInformation;

/// <summary>
/// LoadedAssembliesMetaInformationManager of the app.
/// </summary>
public class LoadedAssembliesMetaInformationManager : ILoadedAssembliesMetaInformationManager
{
}
