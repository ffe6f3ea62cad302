namespace DRALADEX.Core.Resources;

/// <summary>
/// The app's header control template resources; the app's pages look up none of its keys yet.
/// </summary>
public class HeaderControlTemplateResourceDictionary : ResourceDictionary
{
}
