namespace Component.DigitalAssistant.Wrapper.Model;

/// <summary>
/// A value and whether it is valid.
/// </summary>
public class Result<T>
{
    public bool IsValid { get; set; }

    public T Object { get; set; }
}
