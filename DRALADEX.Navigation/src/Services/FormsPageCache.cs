namespace DRALADEX.Navigation.Services;

/// <summary>
/// FormsPageCache of the app.
/// </summary>
public class FormsPageCache : IFormsPageCache
{
}
