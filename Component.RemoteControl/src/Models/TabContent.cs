/*
 * Pairs a tab, fixed at construction, with a view model that can be replaced later or left null.
 */
using Component.RemoteControl.Enums;
using Component.RemoteControl.Helpers.Tab;

namespace Component.RemoteControl.Models;

internal class TabContent(Tab selectedTab)
{
    public Tab SelectedTab { get; } = selectedTab;

    internal TabViewModel? CurrentViewModel { get; set; }
}
