using CommunityToolkit.Mvvm.ComponentModel;

namespace DRALADEX.Navigation.MVVM
{
    /// <summary>
    /// Base view model raising PropertyChanged when a property really changes (ObservableObject's
    /// SetProperty), so its view models can also use the toolkit's generated properties and commands.
    /// </summary>
    public abstract class PropertyChangedHandlerBase : ObservableObject
    {
    }
}
