namespace DRALADEX.Core.Resources;

/// <summary>
/// The app's list view data template resources; the app's pages look up none of its keys yet.
/// </summary>
public class ListViewDataTemplateResourceDictionary : ResourceDictionary
{
}
