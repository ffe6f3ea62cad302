namespace DRALADEX.Core.Resources.HearingAidSetup;

/// <summary>
/// The hearing-aid setup's list templates; the app's pages look up none of its keys yet.
/// </summary>
public class HearingAidSetupListViewDataTemplateResourceDictionary : ResourceDictionary
{
}
