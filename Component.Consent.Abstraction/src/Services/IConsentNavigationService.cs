/*
 * Contract for navigating consent views by path, with optional parameters, and for ending a
 * consent flow with a status; a completion event reports a status through
 * ConsentRequestCompletedEventArgs.
 */
namespace Component.Consent.Abstraction.Services;

using System;
using System.Threading.Tasks;
using Component.Consent.Abstraction.Enum;
using Component.Consent.Abstraction.Models;
using Contracts.Models;

public interface IConsentNavigationService
{
    event EventHandler<ConsentRequestCompletedEventArgs> ConsentRequestCompleted;
    
    Task NavigateAsync(string viewpath);
    
    Task NavigateAsync(string viewpath, INavigationParameters navigationParameters);

    Task NavigateBackAsync();

    Task CompleteConsentAsync(ConsentStatus consentStatus);

    Task PopConsentSwitchPage();

    void ResetConsentNavigationStack();
}
