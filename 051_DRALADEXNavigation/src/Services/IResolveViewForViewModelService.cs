namespace DRALADEX.Navigation.Services;

/// <summary>
/// ResolveViewForViewModelService of the app.
/// </summary>
public interface IResolveViewForViewModelService
{
}
