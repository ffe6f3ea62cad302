// Stand-in for the Plugin.LocalNotification package (not served by the registry).
namespace Plugin.LocalNotification.iOSOption
{
    /// <summary>
    /// iOS-only notification options.
    /// </summary>
    public class iOSOptions
    {
        public bool ApplyBadgeValue { get; set; }

        public iOSPriority Priority { get; set; }

        public double RelevanceScore { get; set; }
    }
}
