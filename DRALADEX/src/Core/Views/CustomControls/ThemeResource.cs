namespace DRALADEX.Core.Views.CustomControls;

/// <summary>
/// Applies the theme's values to the navigation menu.
/// </summary>
public static class ThemeResource
{
    /// <summary>
    /// Gives the navigation menu the theme's colours.
    /// </summary>
    public static void UpdateNavigationMenu()
    {
    }

    /// <summary>
    /// Gives the menu items the theme's colours.
    /// </summary>
    public static void UpdateMenuItems()
    {
    }
}
