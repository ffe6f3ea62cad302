/*
 * Defines route strings for the two audiologist chat views, both under the /telecare.chat prefix.
 */
namespace Component.Telecare.Chat;

public static class NavigationPaths
{
    public static readonly string AudiologistView = "/telecare.chat/audiologistview";
    public static readonly string AudiologistInfoView = "/telecare.chat/audiologistinfoview";
}
