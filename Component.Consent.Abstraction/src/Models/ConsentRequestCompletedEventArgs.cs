/*
 * Event data holding the final status of a consent request, fixed at construction.
 */
namespace Component.Consent.Abstraction.Models;

using System;
using Enum;

public class ConsentRequestCompletedEventArgs : EventArgs
{
    public ConsentRequestCompletedEventArgs(ConsentStatus consentStatus)
    {
        this.ConsentStatus = consentStatus;
    }

    public ConsentStatus ConsentStatus { get; }
}
