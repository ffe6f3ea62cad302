namespace DRALADEX.Core.DebugPages.Services;

/// <summary>
/// LoadedAssembliesService of the app.
/// </summary>
public class LoadedAssembliesService : ILoadedAssembliesService
{
}
