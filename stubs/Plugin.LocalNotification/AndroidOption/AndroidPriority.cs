// Stand-in for the Plugin.LocalNotification package (not served by the registry).
namespace Plugin.LocalNotification.AndroidOption
{
    /// <summary>
    /// Android notification priority.
    /// </summary>
    public enum AndroidPriority
    {
        Default,
        High
    }
}
