namespace Component.RemoteControl.Helpers;

/// <summary>
/// A value on success or an error on failure.
/// </summary>
internal readonly struct Result<TValue, TError>
{
    private Result(TValue value, TError error, bool isSuccessful)
    {
        Value = value;
        Error = error;
        IsSuccessful = isSuccessful;
    }

    /// <summary>
    /// Whether the result holds a value.
    /// </summary>
    public bool IsSuccessful { get; }

    /// <summary>
    /// The value of a successful result.
    /// </summary>
    public TValue Value { get; }

    /// <summary>
    /// The error of a failed result.
    /// </summary>
    public TError Error { get; }

    /// <summary>
    /// A successful result.
    /// </summary>
    public static implicit operator Result<TValue, TError>(TValue value) => new(value, default, true);

    /// <summary>
    /// A failed result.
    /// </summary>
    public static implicit operator Result<TValue, TError>(TError error) => new(default, error, false);
}
