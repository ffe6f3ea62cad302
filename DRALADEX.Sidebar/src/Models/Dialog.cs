using Microsoft.Maui.Graphics;
using System.Diagnostics.CodeAnalysis;

namespace DRALADEX.Sidebar.Models;

/// <summary>
/// Represents a dialog in the sidebar with a specific message and title.
/// </summary>
public class Dialog
{
    /// <summary>
    /// Gets or sets the message of the dialog.
    /// </summary>
    public string Message { get; set; }

    /// <summary>
    /// Gets or sets the title of the dialog.
    /// </summary>
    public string Title { get; set; }

    /// <summary>
    /// Gets or sets the name of the icon.
    /// </summary>
    public string IconName { get; set; }

    /// <summary>
    /// Gets or sets the text for the confirm button.
    /// </summary>
    public string ConfirmButtonText { get; set; }

    /// <summary>
    /// Gets or sets the text for the cancel button.
    /// </summary>
    public string CancelButtonText { get; set; }

    /// <summary>
    /// Gets or sets the confirm action.
    /// </summary>
    public Action ConfirmAction { get; set; }

    /// <summary>
    /// Gets or sets the cancel action.
    /// </summary>
    public Action CancelAction { get; set; }

    /// <summary>
    /// Gets the button layout.
    /// </summary>
    /// <value><c>true</c> is vertical layout.</value>
    public bool IsVerticalLayout { get; set; }
}
