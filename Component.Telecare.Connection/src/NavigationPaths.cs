namespace Component.Telecare.Connection;

/// <summary>
/// The routes of the connection pages.
/// </summary>
public static class NavigationPaths
{
    public static string TelecareSetupPage => "/telecare.connection/telecaresetup";

    public static string PracticeInfoPage => "/telecare.connection/practiceinfo";

    public static string CodeEntryPage => "/telecare.connection/codeentry";

    public static string EnvironmentSelection => "/telecare.connection/environmentselection";
}
