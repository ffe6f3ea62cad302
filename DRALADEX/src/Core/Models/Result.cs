namespace DRALADEX.Core.Models;

/// <summary>
/// A value with the message that explains it.
/// </summary>
public class Result<T>(T value, string message)
{
    /// <summary>
    /// The value.
    /// </summary>
    public T Value { get; } = value;

    /// <summary>
    /// Why the value is what it is.
    /// </summary>
    public string Message { get; } = message;
}
