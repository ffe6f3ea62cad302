namespace Component.DigitalAssistant.Configuration;

/// <summary>
/// View paths of the assistant's pages.
/// </summary>
public static class DigitalAssistantNavigationPaths
{
    public const string DA_PAGE = "/digitalassistant/chat";
    public const string DA_HELP_WIH_UI_PAGE = "/digitalassistant/helpwithui";
    public const string DA_VIDEO_PAGE = "/digitalassistant/video";
    public const string DA_FIT_BIT_DATA_PAGE = "/digitalassistant/fitbitdata";
    public const string DA_ONBOARDING_PAGE = "/digitalassistant/onboarding";
}
