// Stand-in for PancakeViewCompat (the PancakeView control for MAUI; not served by the registry).
namespace Maui.PancakeView
{
    /// <summary>
    /// A content view with rounded corners, borders and shadows; the app styles it as a plain coloured line.
    /// </summary>
    public class PancakeView : ContentView
    {
    }
}
