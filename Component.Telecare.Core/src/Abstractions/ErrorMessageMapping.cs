namespace Component.Telecare.Core.Abstractions;

/// <summary>
/// The localization keys of an error dialog's title and message.
/// </summary>
public class ErrorMessageMapping(string title, string message)
{
    public string Title { get; } = title;

    public string Message { get; } = message;
}
