namespace Component.Core.MAUI.Behaviors;

/// <summary>
/// Takes the back button handling off the pages on the stack.
/// </summary>
public interface IRemoveBackButtonHandlingBehavior
{
    /// <summary>
    /// Removes every BackButtonBehavior from the pages on the stack.
    /// </summary>
    void RemoveBackButtonHandlingBehaviorFromPreviousPages();
}
