/*
 * Exposes one check reporting whether accessibility support is enabled.
 */
namespace Component.RemoteControl.Helpers;

public interface IAccessibilityHelper
{
    bool IsAccessibilityEnabled();
}
