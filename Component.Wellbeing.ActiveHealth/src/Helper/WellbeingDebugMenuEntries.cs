namespace Component.Wellbeing.ActiveHealth.Helper;

/// <summary>
/// The entries of the wellbeing debug menu.
/// </summary>
public enum WellbeingDebugMenuEntries
{
    WellbeingDebugPage,
    DeviceReadoutDebugPage,
    SyncReminderDebugPage,
    ChangeTheme,
    SimulateDataReadout,
    WellbeingFeatureToggle,
    WellbeingOnboardingPage,
    WellbeingAboutPage,
    DebugDataPopup
}
