/*
 * Base of a chain of tab rules. Each link may overwrite the shared ParentTab and then calls its
 * successor. The link with no successor returns the final value.
 */
using Component.RemoteControl.Enums;
using Component.RemoteControl.Models;

namespace Component.RemoteControl.Handlers;

internal class TabHandler
{
	private TabHandler? _nextTabHandler;
	/// <summary>
	/// Static, so all links write the same value, and it persists between runs. Volume is its
	/// initial value.
	/// </summary>
	internal static Tab ParentTab { get; set; } = Tab.Volume;

	internal void SetSuccessorRule(TabHandler nextTabHandler)
	{
		_nextTabHandler = nextTabHandler;
	}

	internal virtual Tab ExecuteRule(HomeModel homeModel)
	{
		if(_nextTabHandler is not null)
		{
			return _nextTabHandler.ExecuteRule(homeModel);
		}
		return ParentTab;
	}
}
