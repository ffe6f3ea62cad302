// Stand-in for the Plugin.LocalNotification package (not served by the registry).
namespace Plugin.LocalNotification.AndroidOption
{
    /// <summary>
    /// Android-only notification options.
    /// </summary>
    public class AndroidOptions
    {
        public AndroidIcon IconSmallName { get; set; } = new();

        public AndroidIcon IconLargeName { get; set; } = new();

        public bool LaunchAppWhenTapped { get; set; }

        public AndroidPriority Priority { get; set; }
    }
}
