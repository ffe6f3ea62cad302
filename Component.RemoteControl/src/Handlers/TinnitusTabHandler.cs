/*
 * Chain link that sets the shared parent tab to tinnitus when visible, then defers onward.
 */
using Component.RemoteControl.Enums;
using Component.RemoteControl.Models;

namespace Component.RemoteControl.Handlers;

internal class TinnitusTabHandler : TabHandler
{
	internal override Tab ExecuteRule(HomeModel homeModel)
	{
		if (homeModel.IsTinnitusTabVisible)
		{
			ParentTab = Tab.Tinnitus;
		}
		return  base.ExecuteRule(homeModel);
	}
}
