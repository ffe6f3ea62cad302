namespace DRALADEX.Sidebar.Glue;

/// <summary>
/// Handles interaction with a native loading dialog.
/// </summary>
public interface INativeActivityIndicatorGlue
{
    /// <summary>
    /// Shows the native loading dialog.
    /// </summary>
    /// <param name="message">Message to be shown on the loading dialog.</param>
    /// <param name="pageInitializationRequired">Boolean value to indicate whether a page initialization is required when navigation is considered out of workflow, such as display AW notification or FTC pop-up.</param>
    void ShowLoadingView(string message = "", bool pageInitializationRequired = false);

    /// <summary>
    /// Dismisses the native loading dialog.
    /// </summary>
    void DismissLoadingView();
}
