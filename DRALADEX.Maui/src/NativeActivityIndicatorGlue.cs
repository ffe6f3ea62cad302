using DRALADEX.Sidebar.Glue;

namespace DRALADEX.Maui;

/// <summary>
/// The app's loading indicator for the sidebar's long operations.
/// </summary>
public class NativeActivityIndicatorGlue : INativeActivityIndicatorGlue
{
    /// <summary>
    /// Whether the loading indicator is shown.
    /// </summary>
    public static bool IsLoading { get; private set; }

    /// <summary>
    /// The message shown with the loading indicator.
    /// </summary>
    public static string LoadingMessage { get; private set; }

    /// <inheritdoc />
    public void ShowLoadingView(string message = "", bool pageInitializationRequired = false)
    {
        LoadingMessage = message;
        IsLoading = true;
    }

    /// <inheritdoc />
    public void DismissLoadingView()
    {
        IsLoading = false;
        LoadingMessage = null;
    }
}
