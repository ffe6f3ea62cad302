using System.Timers;

namespace Component.Contracts
{
    /// <summary>
    /// A timer raising Elapsed every Interval milliseconds.
    /// </summary>
    public interface ITimer
    {
        double Interval { get; set; }
        bool AutoReset { get; set; }
        event ElapsedEventHandler Elapsed;
        void Start();
        void Stop();
        void Close();
    }
}
