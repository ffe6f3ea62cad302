/*
 * Keeps a list of observers, without nulls or duplicates, and notifies them in registration order
 * when remote fitting starts or completes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Component.CloudProMobile.CloudProgrammer.Contracts;

namespace Component.CloudProMobile.CloudProgrammer.Services
{
    public class RemoteFittingNotifier : IRemoteFittingNotifier
    {
        private readonly IList<IRemoteFittingObserver> _observers;

        public RemoteFittingNotifier()
        {
            _observers = new List<IRemoteFittingObserver>();
        }

        public void StartRemoteFitting()
        {
            // Iterates a snapshot, so a callback may add or remove observers without breaking the
            // enumeration.
            foreach (var observer in _observers.ToArray())
            {
                observer.OnRemoteFittingStarted();
            }
        }

        public async Task StopRemoteFitting()
        {
            foreach (var observer in _observers.ToArray())
            {
                // Awaits each observer in turn, so one finishes before the next starts; an
                // exception stops the rest.
                await observer.OnRemoteFittingCompleted();
            }
        }

        public void AddObserver(IRemoteFittingObserver observer)
        {
            if (observer == null || _observers.Contains(observer))
                return;

            _observers.Add(observer);
        }

        public void RemoveObserver(IRemoteFittingObserver observer)
        {
            if (observer == null)
                return;

            _observers.Remove(observer);
        }
    }
}
