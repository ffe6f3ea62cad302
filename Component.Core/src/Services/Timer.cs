using Component.Contracts;

namespace Component.Core.Services
{
    /// <summary>
    /// System timer behind ITimer.
    /// </summary>
    public class Timer : System.Timers.Timer, ITimer
    {
    }
}
