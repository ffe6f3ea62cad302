namespace DRALADEX.Navigation.Services;

/// <summary>
/// Knows which view shows which view model.
/// </summary>
public interface IResolveViewForViewModelService
{
    /// <summary>
    /// Adds view-model to view pairs; a view model mapped again keeps its latest view.
    /// </summary>
    void AddMappings(IEnumerable<Utils.NavigationMapping<Type, Type>> mappings);
}
