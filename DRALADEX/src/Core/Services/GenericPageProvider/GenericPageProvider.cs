namespace DRALADEX.Core.Services.GenericPageProvider;

/// <summary>
/// GenericPageProvider of the app.
/// </summary>
public class GenericPageProvider : IGenericPageProvider
{
}
