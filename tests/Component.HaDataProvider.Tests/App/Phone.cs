using System.Drawing;
using System.Globalization;
using Component.Contracts;
using Component.Contracts.Models;
using Component.HaDataProvider.Services;
using Component.HaDataProvider.Utils;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Bluetooth.Abstractions.Models;

namespace Component.HaDataProvider.Tests.App;

/// <summary>
/// The Android phone the page runs on: online with Bluetooth on unless a test says otherwise; it
/// records the settings pages, toasts and app launches asked of it and gives each text as its key.
/// </summary>
internal sealed class Phone : IInternetConnectivityWatchdog, IAdapter, IPlatformService, IApplicationLifecycle,
    IApplicationLaunchHelper, ISettingPageService, IToastMessageService, ILocalizationService
{
    public bool Online { get; set; } = true;

    public bool BluetoothOn { get; set; } = true;

    public List<string> SettingsOpened { get; } = new();

    public List<(string Message, Color Background, Color Text)> Toasts { get; } = new();

    public event EventHandler<InternetConnectivityState> InternetConnectivityChanged;

    public event EventHandler<AdapterState> AdapterStateChanged;

    public event EventHandler<LifecycleState> LifecycleStateChanged;

    public bool BluetoothAvailable => true;

    public void SetOnline(bool online)
    {
        Online = online;
        InternetConnectivityChanged?.Invoke(this, online ? InternetConnectivityState.Connected : InternetConnectivityState.Disconnected);
    }

    public void SetBluetooth(bool on)
    {
        BluetoothOn = on;
        AdapterStateChanged?.Invoke(this, on ? AdapterState.On : AdapterState.Off);
    }

    public Task<bool> IsInternetConnected() => Task.FromResult(Online);

    public Task<bool> IsBluetoothTurnedOnAsync(CancellationToken cancellationToken = default) => Task.FromResult(BluetoothOn);

    public bool IsAndroid() => true;

    public Task LaunchFenroRenOfficialAsync() => Task.CompletedTask;

    public void OpenBluetoothSettingPage() => SettingsOpened.Add("Bluetooth");

    public void OpenInternetSettingPage() => SettingsOpened.Add("Internet");

    public Task ShowToastMessage(string message, Color background, Color textColor, double durationMs)
    {
        Toasts.Add((message, background, textColor));
        return Task.CompletedTask;
    }

    public string GetLocalizedString(string key) => key;

    public string GetLocalizedStringByExplicitCultureInfo(CultureInfo cultureInfo, string key) => key;
}
