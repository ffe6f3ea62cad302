namespace Component.Wellbeing.Contracts;

/// <summary>
/// Navigation paths of the wellbeing pages and popups.
/// </summary>
public static class NavigationPaths
{
    public const string Onboarding = "/wellbeing/onboarding";
    public const string InfoPopup = "/wellbeing.activehealth/infopopup";
    public const string DebugMenuView = "/wellbeing.demo/debugmenu";
    public const string HearingActivityDashboard = "/wellbeing.activehealth/hearingactivitydashboard";
    public const string PhysicalActivityDashboard = "/wellbeing.activehealth/physicalactivitydashboard";
    public const string SocialActivityDashboard = "/wellbeing.activehealth/socialactivitydashboard";
    public const string StepCounterDashboard = "/wellbeing.activehealth/stepcounterdashboard";
    public const string DeviceReadoutDebugPage = "/wellbeing.demo/devicereadoutdebugpage";
    public const string FitbitPackagePage = "/wellbeing.demo/fitbitpackagepage";
    public const string SyncReminderDebugPage = "/wellbeing.demo/syncreminderdebugpage";
    public const string AboutPage = "/wellbeing.demo/aboutpage";
}
