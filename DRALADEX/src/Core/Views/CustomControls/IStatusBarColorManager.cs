namespace DRALADEX.Core.Views.CustomControls;

/// <summary>
/// Colours the platform's status bar.
/// </summary>
public interface IStatusBarColorManager
{
    /// <summary>
    /// Applies the brand's colour to the status bar.
    /// </summary>
    void UpdateStatusBarColor();
}
