namespace DRALADEX.Navigation.Services;

/// <summary>
/// ModalNavigationService of the app.
/// </summary>
public interface IModalNavigationService
{
}
