namespace DRALADEX.Navigation.Services;

/// <summary>
/// ResolveViewForViewModelService of the app.
/// </summary>
public class ResolveViewForViewModelService : IResolveViewForViewModelService
{
}
