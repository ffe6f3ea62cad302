/*
 * Chain link that sets the shared parent tab to streaming when visible, then defers onward.
 */
using Component.RemoteControl.Enums;
using Component.RemoteControl.Models;

namespace Component.RemoteControl.Handlers;

internal class StreamingTabHandler : TabHandler
{
	internal override Tab ExecuteRule(HomeModel homeModel)
	{
		if(homeModel.IsStreamingTabVisible)
		{
			ParentTab = Tab.Streaming;
		}
		return base.ExecuteRule(homeModel);
	}
}
