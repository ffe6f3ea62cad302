namespace DRALADEX.Navigation.Services;

/// <summary>
/// Helpers of the navigation services.
/// </summary>
public static class Utils
{
    /// <summary>
    /// A view model paired with the view that shows it.
    /// </summary>
    public record NavigationMapping<TViewModel, TView>(TViewModel ViewModel, TView View)
    {
        /// <summary>
        /// Pairs a view-model type with its view type.
        /// </summary>
        public static NavigationMapping<Type, Type> FromTypes(Type viewModelType, Type viewType) => new(viewModelType, viewType);
    }
}
