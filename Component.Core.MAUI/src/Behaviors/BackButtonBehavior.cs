using System.Windows.Input;
using Microsoft.Extensions.Logging;

namespace Component.Core.MAUI.Behaviors;

/// <summary>
/// Hands the page's back button, in the navigation bar and on the device, to a command instead of
/// the default back navigation.
/// </summary>
public class BackButtonBehavior : Behavior<Page>
{
    private readonly ILogger _logger;

    public BackButtonBehavior(ILogger logger)
    {
        _logger = logger;
    }

    /// <summary>
    /// Run when the back button is pressed.
    /// </summary>
    public ICommand Command { get; set; }

    protected override void OnAttachedTo(Page page)
    {
        base.OnAttachedTo(page);
        Shell.SetBackButtonBehavior(page, new Microsoft.Maui.Controls.BackButtonBehavior { Command = Command });
        _logger.LogDebug("Back button of {Page} handled by its view model", page.GetType());
    }

    protected override void OnDetachingFrom(Page page)
    {
        Shell.SetBackButtonBehavior(page, null);
        base.OnDetachingFrom(page);
    }
}
