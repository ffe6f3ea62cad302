using System.Globalization;
using System.Timers;
using Component.Branding.Abstractions;
using Component.Branding.Abstractions.ColorPalette;
using Component.Branding.Abstractions.Models;
using Component.Contracts;
using Component.Contracts.Models;
using Component.HearingAidConnection.Abstractions;
using Component.Http.Abstractions;
using Component.Telecare.Chat.Services.Interfaces;
using Component.Telecare.Core.Abstractions;
using Component.Telecare.Core.Abstractions.Models;
using Component.Telecare.Core.Services;
using Microsoft.Maui.Devices;
using ITimer = Component.Contracts.ITimer;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.Telecare.Chat.Tests.App;

/// <summary>
/// The app's side of the chat, recorded: tokens, connectivity, texts, dialogs (answered with
/// Answer), the loader, notifications, programs, the professional's details and the platform.
/// </summary>
internal sealed class ChatHost : IAuthenticationService, ICorrelationService, IInternetConnectivityWatchdog, ILocalizationService,
    IApplicationLifecycle, IPlatformNotificationManager, IActivityLoaderService, IDialogService, IAudiologistRepository,
    IProgramUtilities, IWriteProgramService, IConnectionStateProvider, IBleHearingSystemProvider, IArcHearingSystemProvider,
    Component.Branding.Abstractions.IBrandingService, ITimerFactory, IPhoneCallService, ICultureInfoService, IDateTimeHelper,
    INavigationService, ILaunchUrlService
{
    public List<string> Log { get; } = new();

    public List<Dialog> Dialogs { get; } = new();

    public bool Online { get; set; } = true;

    public bool Answer { get; set; } = true;

    public HcpInformation Hcp { get; set; } = new() { HcpName = "Dr. Ear", ImageLink = "ear.png" };

    public ConnectionState ConnectionState { get; set; } = ConnectionState.Connected;

    public CultureInfo Culture { get; set; } = CultureInfo.InvariantCulture;

    public bool TwentyFourHours { get; set; } = true;

    public Task<AuthenticationToken> GetToken(string scope, bool silent = false) => Task.FromResult(new AuthenticationToken { Token = $"{scope}-token" });

    public IDictionary<string, string> GetCorrelationHeader() => new Dictionary<string, string>();

    public IDictionary<string, string> GetCorrelationHeader(string operationName) => new Dictionary<string, string> { { "X-Operation", operationName } };

    public Task<bool> IsInternetConnected() => Task.FromResult(Online);

    public string GetLocalizedString(string key) => $"[{key}]";

    public void ClearBadgeCount() => Log.Add("ClearBadge");

    public void ClearAllAppNotifications() => Log.Add("ClearNotifications");

    public Task ShowLoader(string message) => Record($"ShowLoader {message}");

    public Task HideLoader() => Record("HideLoader");

    public IDialogBuilder CreateDialog() => new DialogBuilder();

    public Task<bool> ShowDialog(Dialog dialog)
    {
        Dialogs.Add(dialog);
        return Task.FromResult(Answer);
    }

    public Task ShowCancelableConfirmDialog(Dialog dialog) => ShowDialog(dialog);

    public Task ShowAutoTimeoutDialog(Dialog dialog, TimeSpan timeout) => ShowDialog(dialog);

    public Task CancelCurrentDialog() => Task.CompletedTask;

    public Task<HcpInformationWrapper> GetAsync() => Task.FromResult(new HcpInformationWrapper { HcpInformation = Hcp });

    public int GetNumberOfPrograms() => 2;

    public string GetProgramName(int programSlot) => $"P{programSlot + 1}";

    public ProgramId GetProgramId(int programSlot) => (ProgramId)programSlot;

    public Task<bool> WriteProgramAsync(ProgramId programId)
    {
        Log.Add($"WriteProgram {programId}");
        return Task.FromResult(true);
    }

    public RENBEVIA.Foundation.Bluetooth.Abstractions.IHearingSystem BleHearingSystem => null;

    public RENBEVIA.Foundation.Acoustic.Abstractions.IHearingSystem ArcHearingSystem => null;

    public Task<BrandInfo> GetBrandInfo() => Task.FromResult(new BrandInfo { DisplayId = Component.Branding.Abstractions.Enums.BrandDisplayId.Generic });

    public Task<IColorPalette> GetColorPalette() => Task.FromResult<IColorPalette>(new Component.Branding.Abstractions.ColorPalette.ColorPalette());

    /// <summary>
    /// Timers elapse as soon as they start.
    /// </summary>
    public ITimer GetTimer(string scope = null) => new ImmediateTimer();

    public void LaunchDialer(string phoneNumber) => Log.Add($"Dial {phoneNumber}");

    public void OpenUri(string uri) => Log.Add($"Open {uri}");

    public CultureInfo GetCurrentCulture() => Culture;

    public bool IsTimeTwentyFourHourFormat() => TwentyFourHours;

    public Task NavigateAsync(string viewPath, INavigationParameters parameters = null) => Record($"Navigate {viewPath}");

    private Task Record(string entry)
    {
        lock (Log)
        {
            Log.Add(entry);
        }

        return Task.CompletedTask;
    }

    public event EventHandler<LifecycleState> LifecycleStateChanged;
    public event EventHandler<InternetConnectivityState> InternetConnectivityChanged;
    public event EventHandler<ConnectionStateEventArgs> ConnectionStateChanged;
    public event EventHandler<BleHearingSystemChangedEventArgs> BleHearingSystemChanged;
    public event EventHandler<ArcHearingSystemChangedEventArgs> ArcHearingSystemChanged;
    public void RaiseLifecycle(LifecycleState state) => LifecycleStateChanged?.Invoke(this, state);
    public Task RegisterTokenProvider<TTokenProvider>(string scope) where TTokenProvider : IAuthenticationTokenProvider => throw new NotSupportedException();
    public Task RegisterLogoutProvider<T>(string scope) where T : ILogoutProvider => throw new NotSupportedException();
    public Task<AuthenticationResult> Logout(string scope) => throw new NotSupportedException();
    public Task RegisterDeleteAccountProvider<T>(string scope) where T : IDeleteAccountProvider => throw new NotSupportedException();
    public Task<AuthenticationResult> DeleteAccount(string scope) => throw new NotSupportedException();
    public string GetLocalizedStringByExplicitCultureInfo(CultureInfo cultureInfo, string key) => throw new NotSupportedException();
    public Task<System.Drawing.Color> GetColor(string colorName) => throw new NotSupportedException();
    public Task<FeatureStatus> GetFeatureStatus(string featureName) => throw new NotSupportedException();
    public Task<Tuple<bool, T>> GetMetaDataIfExists<T>(string key) => throw new NotSupportedException();
    public Task<string> GetBrandImageName(string imageName) => throw new NotSupportedException();
    public Task GoBackAsync() => throw new NotSupportedException();
    public Task<bool> IsPageOnNavigationStack(string viewPath) => throw new NotSupportedException();
    public Task GoBackToPageAsync(string viewPath, INavigationParameters parameters = null) => throw new NotSupportedException();
    public Task SetRootView(string viewPath, INavigationParameters parameters = null) => throw new NotSupportedException();
    public Task PopToRootAsync() => throw new NotSupportedException();

    private sealed class ImmediateTimer : ITimer
    {
        public double Interval { get; set; }
        public bool AutoReset { get; set; }
        public event ElapsedEventHandler Elapsed;
        public void Start() => Elapsed?.Invoke(this, null);
        public void Stop() { }
        public void Close() { }
    }
}
