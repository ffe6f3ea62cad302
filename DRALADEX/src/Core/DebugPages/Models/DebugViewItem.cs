/*
 * Describes one debug menu entry: a title, an async action run when it is opened, and a
 * risk-relevant flag, which the two-argument factory leaves false.
 */
namespace DRALADEX.Core.DebugPages.Models;

public class DebugViewItem
{
    public bool IsRiskRelevant { get; set; }

    public Func<Task> Open { get; set; }

    public string Title { get; set; }

    public static DebugViewItem From(string title, Func<Task> openAsync)
    {
        return From(title, false, openAsync);
    }

    public static DebugViewItem From(string title, bool isRiskRelevant, Func<Task> openAsync)
    {
        return new DebugViewItem()
        {
            Title = title,
            IsRiskRelevant = isRiskRelevant,
            Open = openAsync,
        };
    }
}
