namespace DRALADEX.Navigation.Services;

/// <summary>
/// Keeps the view type of each view-model type.
/// </summary>
public class ResolveViewForViewModelService : IResolveViewForViewModelService
{
    private readonly Dictionary<Type, Type> _viewTypes = new();

    /// <inheritdoc />
    public void AddMappings(IEnumerable<Utils.NavigationMapping<Type, Type>> mappings)
    {
        foreach (var mapping in mappings)
        {
            _viewTypes[mapping.ViewModel] = mapping.View;
        }
    }

    /// <summary>
    /// The view type that shows the view model, or null when none is mapped.
    /// </summary>
    public Type GetViewType(Type viewModelType) => _viewTypes.GetValueOrDefault(viewModelType);
}
