namespace DRALADEX.Navigation.Services;

/// <summary>
/// FormsNavigationEventWrapper of the app.
/// </summary>
public interface IFormsNavigationEventWrapper
{
}
