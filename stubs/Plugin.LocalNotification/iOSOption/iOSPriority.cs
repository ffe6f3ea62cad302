// Stand-in for the Plugin.LocalNotification package (not served by the registry).
namespace Plugin.LocalNotification.iOSOption
{
    /// <summary>
    /// iOS interruption level.
    /// </summary>
    public enum iOSPriority
    {
        Active,
        Passive
    }
}
