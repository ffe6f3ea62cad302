/*
 * Chain link that sets the shared parent tab to sound balance when that tab is visible, then
 * passes control onward.
 */
using Component.RemoteControl.Enums;
using Component.RemoteControl.Models;

namespace Component.RemoteControl.Handlers;

internal class SoundBalanceTabHandler: TabHandler
{
    internal override Tab ExecuteRule(HomeModel homeModel)
    {
        if (homeModel.IsSoundBalanceTabVisible)
        {
            ParentTab = Tab.SoundBalance;
        }
        return base.ExecuteRule(homeModel);
    }
}
