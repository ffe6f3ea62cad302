/*
 * Final chain link. When the volume tab is visible, it picks CrosBiCros if that tab is also
 * visible, and Volume otherwise. CrosBiCros visibility alone has no effect.
 */
using Component.RemoteControl.Enums;
using Component.RemoteControl.Models;

namespace Component.RemoteControl.Handlers;

internal class VolumeTabHandler : TabHandler
{
    internal override Tab ExecuteRule(HomeModel homeModel)
    {
        if (homeModel.IsVolumeTabVisible)
        {
            ParentTab = homeModel.IsCrosBiCrosTabVisible ? Tab.CrosBiCros : Tab.Volume;
        }
        return base.ExecuteRule(homeModel);
    }
}
