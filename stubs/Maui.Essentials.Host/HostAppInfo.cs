// Stand-in for the platform side of MAUI Essentials, which throws on plain net10.0 (the host supplies it).
namespace Maui.Essentials.Host
{
    /// <summary>
    /// The installed app's identity, as the host sets it.
    /// </summary>
    public class HostAppInfo : IAppInfo
    {
        public string PackageName { get; set; }

        public string Name { get; set; }

        public Version Version { get; set; } = new(1, 0);

        public string VersionString => Version.ToString();

        public string BuildString { get; set; } = "1";

        public AppTheme RequestedTheme { get; set; } = AppTheme.Light;

        public AppPackagingModel PackagingModel => AppPackagingModel.Packaged;

        public LayoutDirection RequestedLayoutDirection { get; set; } = LayoutDirection.LeftToRight;

        /// <summary>
        /// The host has no system settings screen to open.
        /// </summary>
        public void ShowSettingsUI()
        {
        }
    }
}
