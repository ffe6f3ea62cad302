/*
 * Chain link that sets the shared parent tab to directional hearing when that tab is visible, then
 * defers onward.
 */
using Component.RemoteControl.Enums;
using Component.RemoteControl.Models;

namespace Component.RemoteControl.Handlers;

internal class DirectionalHearingTabHandler : TabHandler
{
	internal override Tab ExecuteRule(HomeModel homeModel)
	{
		if(homeModel.IsDirectionalHearingTabVisible)
		{
			ParentTab = Tab.DirectionalHearing;
		}
		return base.ExecuteRule(homeModel);
	}
}
