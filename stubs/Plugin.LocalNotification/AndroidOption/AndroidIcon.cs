// Stand-in for the Plugin.LocalNotification package (not served by the registry).
namespace Plugin.LocalNotification.AndroidOption
{
    /// <summary>
    /// An icon named by its Android drawable resource.
    /// </summary>
    public class AndroidIcon
    {
        public string ResourceName { get; set; }
    }
}
