using RENBEVIA.Foundation.General;

namespace Component.RemoteControl.Exceptions;

/// <summary>
/// Thrown when neither a Bluetooth nor an acoustic hearing system can be reached.
/// </summary>
public class HearingSystemNotAvailableException : AppBaseException
{
    /// <summary>
    /// Creates the exception.
    /// </summary>
    public HearingSystemNotAvailableException(string message)
        : base(message)
    {
    }
}
