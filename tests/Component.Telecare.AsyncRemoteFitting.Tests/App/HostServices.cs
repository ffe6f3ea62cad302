using System.Reflection;
using System.Text;
using Component.Consent.Abstraction;
using Component.Consent.Abstraction.Enum;
using Component.Contracts;
using Component.Contracts.Models;
using Component.Http.Abstractions;
using Component.Telecare.AsyncRemoteFitting.Contracts;

namespace Component.Telecare.AsyncRemoteFitting.Tests.App;

/// <summary>
/// The app's side of the remote fitting, recorded: navigation, popups, tracking, tokens, texts,
/// pairing and consent.
/// </summary>
internal sealed class HostServices : INavigationService, IPopupNavigationService, IFeatureTrackingService, IAuthenticationService,
    ICorrelationService, ILocalizationService, IPairingTypeService, IAsyncRemoteFittingActionService
{
    public List<(string Path, INavigationParameters Parameters)> Navigations { get; } = new();

    public List<(string Path, object ViewModel)> Popups { get; } = new();

    public List<DataTrackingEvent> Events { get; } = new();

    public List<string> Actions { get; } = new();

    public PairingType PairingType { get; set; } = PairingType.Telecare;

    public ConsentStatus TelecareConsent { get; set; } = ConsentStatus.Consented;

    /// <summary>
    /// An unsigned JWT carrying the patient id claim.
    /// </summary>
    public string Token { get; set; } = Jwt("{\"patientUuId\":\"patient-1\"}");

    public static string Jwt(string payload) =>
        $"{Base64Url("{\"alg\":\"none\",\"typ\":\"JWT\"}")}.{Base64Url(payload)}.";

    private static string Base64Url(string text) => Convert.ToBase64String(Encoding.UTF8.GetBytes(text)).TrimEnd('=').Replace('+', '-').Replace('/', '_');

    public IConsentService ConsentService => ConsentProxy.Create(this);

    public Task NavigateAsync(string viewPath, INavigationParameters parameters = null)
    {
        Navigations.Add((viewPath, parameters));
        return Task.CompletedTask;
    }

    public Task ShowPopupAsync(string viewPath, object viewModel = null, bool animate = true)
    {
        Popups.Add((viewPath, viewModel));
        return Task.CompletedTask;
    }

    public Task RemovePopupAsync()
    {
        Actions.Add("RemovePopup");
        return Task.CompletedTask;
    }

    public Task TrackEvent(Consent.Abstraction.Enum.DataTrackingContext dataTrackingContext, DataTrackingEvent dataTrackingEvent)
    {
        lock (Events)
        {
            Events.Add(dataTrackingEvent);
        }

        return Task.CompletedTask;
    }

    public Task<AuthenticationToken> GetToken(string scope, bool silent = false) =>
        Task.FromResult(new AuthenticationToken { Token = scope == "Telecare" ? Token : null });

    public IDictionary<string, string> GetCorrelationHeader() => new Dictionary<string, string> { { "X-Correlation-Id", "test" } };

    public IDictionary<string, string> GetCorrelationHeader(string operationName) => GetCorrelationHeader();

    public string GetLocalizedString(string key) => $"[{key}]";

    public PairingType GetPairingType() => PairingType;

    public Task NavigateToPostFittingPageAsync()
    {
        Actions.Add("PostFittingPage");
        return Task.CompletedTask;
    }

    public Task UpdateFittingCompletedFlagsAsync()
    {
        Actions.Add("CompletedFlags");
        return Task.CompletedTask;
    }

    public event EventHandler<PopupNavigationEventArgs> Pushed;
    public event EventHandler<PopupNavigationEventArgs> Popped;
    public Task GoBackAsync() => throw new NotSupportedException();
    public Task<bool> IsPageOnNavigationStack(string viewPath) => throw new NotSupportedException();
    public Task GoBackToPageAsync(string viewPath, INavigationParameters parameters = null) => throw new NotSupportedException();
    public Task SetRootView(string viewPath, INavigationParameters parameters = null) => throw new NotSupportedException();
    public Task PopToRootAsync() => throw new NotSupportedException();
    public Task RemovePopupAsync(bool animate) => throw new NotSupportedException();
    public Task RemovePopupAsync(IPopupPage popupPage) => throw new NotSupportedException();
    public Task RemovePopupAsync(IPopupPage popupPage, bool animate) => throw new NotSupportedException();
    public Task RemoveAllPopupAsync(bool animate = true) => throw new NotSupportedException();
    public Task SendDataToRemote(bool forceSend) => throw new NotSupportedException();
    public Task RegisterTokenProvider<TTokenProvider>(string scope) where TTokenProvider : IAuthenticationTokenProvider => throw new NotSupportedException();
    public Task RegisterLogoutProvider<T>(string scope) where T : ILogoutProvider => throw new NotSupportedException();
    public Task<AuthenticationResult> Logout(string scope) => throw new NotSupportedException();
    public Task RegisterDeleteAccountProvider<T>(string scope) where T : IDeleteAccountProvider => throw new NotSupportedException();
    public Task<AuthenticationResult> DeleteAccount(string scope) => throw new NotSupportedException();
    public string GetLocalizedStringByExplicitCultureInfo(System.Globalization.CultureInfo cultureInfo, string key) => throw new NotSupportedException();

    /// <summary>
    /// The consent service: answers the Telecare consent status; any other call is not expected.
    /// </summary>
    public class ConsentProxy : DispatchProxy
    {
        private HostServices _host;

        public static IConsentService Create(HostServices host)
        {
            var proxy = Create<IConsentService, ConsentProxy>();
            ((ConsentProxy)(object)proxy)._host = host;
            return proxy;
        }

        protected override object Invoke(MethodInfo targetMethod, object[] args) =>
            targetMethod.Name == nameof(IConsentService.GetConsentStatus) && (string)args[0] == "Telecare"
                ? Task.FromResult(_host.TelecareConsent)
                : throw new NotSupportedException(targetMethod.Name);
    }
}
