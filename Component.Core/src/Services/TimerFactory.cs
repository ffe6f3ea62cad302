/*
 * Hands out timers that are shared per named scope and fresh ones when no scope is given.
 */
using System.Collections.Generic;
using Component.Contracts;

namespace Component.Core.Services
{
    public class TimerFactory : ITimerFactory
    {
        private readonly Dictionary<string, ITimer> _timers = new Dictionary<string, ITimer>();

        public ITimer GetTimer(string scope = null)
        {
            // A null, empty or whitespace scope gives a new unshared timer on each call. Calling
            // GetTimer("sync") twice returns one cached instance, which is kept for the factory's
            // lifetime.
            if (string.IsNullOrWhiteSpace(scope))
                return new Timer();

            if (!_timers.ContainsKey(scope))
                _timers[scope] = new Timer();

            return _timers[scope];
        }
    }
}
