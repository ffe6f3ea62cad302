/*
 * Contract for a countdown that runs a set callback, can be extended, and can be cancelled within
 * a timeout.
 */
using System;

namespace Component.CloudProMobile.SignalRClient.Contracts
{ 

    public interface IDelayedCallback
    {
        void SetCallback(Action callback);

        void BeginCountdown();

        void ExtendCountdown();

        bool BlockingTryCancelCountDown(int timeoutMs);
    }
}
