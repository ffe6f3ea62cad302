/*
 * Turns a logger message into a display row. The constructor copies the timestamp, type and
 * content, then asks the configurator for that type's settings, which decide the text color, a
 * faint background and whether the row is shown.
 */
using Microsoft.Maui.Graphics;
using RENBEVIA.Foundation.Logger;

namespace DRALADEX.Core.DebugPages.Models;

public class LogEntry
{
    private const double TenPercent = 0.1;

    public Color BackgroundColor { get; set; }

    public string Content { get; set; }

    public bool IsVisible { get; set; }

    public Color TextColor { get; set; }

    public string Timestamp { get; set; }

    public string Type { get; set; }

    public LogEntry(LogMessage logMessage, ILogEntryConfigurator logEntryConfigurator)
    {
        // The custom format keeps milliseconds and separates them from the seconds with a colon,
        // not a dot.
        Timestamp = logMessage.Timestamp.ToString("yyyy-MM-dd - HH:mm:ss:fff");
        Type = logMessage.Type;
        Content = logMessage.Content;
        ApplyConfiguration(logEntryConfigurator);
    }

    private void ApplyConfiguration(ILogEntryConfigurator logEntryConfigurator)
    {
        LogEntryConfiguration configuration = logEntryConfigurator.ResolveConfiguration(Type);

        TextColor = Color.FromArgb(configuration.ColorCode);
        // The background is the text color with its alpha scaled to a tenth, so an opaque color at
        // alpha 1 becomes the same color at alpha 0.1.
        BackgroundColor = TextColor.MultiplyAlpha((float)TenPercent);

        IsVisible = configuration.ShouldShowInLog;
    }
}
