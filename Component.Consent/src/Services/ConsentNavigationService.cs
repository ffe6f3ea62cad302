using System;
using System.Threading;
using System.Threading.Tasks;
using Component.Consent.Abstraction.Enum;
using Component.Consent.Abstraction.Models;
using Component.Consent.Abstraction.Services;
using Component.Contracts;
using Component.Contracts.Models;

namespace Component.Consent.Services;

/// <summary>
/// Shows the consent pages of one request and, when the user has decided, takes them off the
/// stack and reports the result.
/// </summary>
internal class ConsentNavigationService : IConsentNavigationService
{
    private readonly INavigationService _navigationService;
    private int _consentPageCount;

    public ConsentNavigationService(INavigationService navigationService)
    {
        _navigationService = navigationService;
    }

    public event EventHandler<ConsentRequestCompletedEventArgs> ConsentRequestCompleted;

    public Task NavigateAsync(string viewpath) => NavigateAsync(viewpath, null);

    public async Task NavigateAsync(string viewpath, INavigationParameters navigationParameters)
    {
        Interlocked.Increment(ref _consentPageCount);
        await _navigationService.NavigateAsync(viewpath, navigationParameters);
    }

    public async Task NavigateBackAsync()
    {
        await _navigationService.GoBackAsync();
        Interlocked.Decrement(ref _consentPageCount);
    }

    /// <summary>
    /// Goes back past every consent page shown for this request, then raises
    /// <see cref="ConsentRequestCompleted"/>.
    /// </summary>
    public async Task CompleteConsentAsync(ConsentStatus consentStatus)
    {
        var pages = Interlocked.Exchange(ref _consentPageCount, 0);
        for (var i = 0; i < pages; i++)
        {
            await _navigationService.GoBackAsync();
        }

        ConsentRequestCompleted?.Invoke(this, new ConsentRequestCompletedEventArgs(consentStatus));
    }

    public Task PopConsentSwitchPage() => _navigationService.GoBackAsync();

    /// <summary>
    /// Forgets the consent pages shown, e.g. after the user has left them another way.
    /// </summary>
    public void ResetConsentNavigationStack() => Interlocked.Exchange(ref _consentPageCount, 0);
}
