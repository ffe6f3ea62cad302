namespace DRALADEX.Navigation.Services;

/// <summary>
/// FormsNavigationEventWrapper of the app.
/// </summary>
public class FormsNavigationEventWrapper : IFormsNavigationEventWrapper, IPlatformNavigationEventProvider
{
}
