/*
 * Shared base for services that reach hearing systems through an injected provider and logger. The
 * two hearing-system properties read the provider on every access instead of caching, so they
 * reflect whatever it currently holds. The register and unregister helpers run caller-supplied
 * delegates and log InvalidHearingSystemException instead of propagating it.
 */
using Component.HearingAidConnection.Abstractions;
using Microsoft.Extensions.Logging;
using RENBEVIA.Foundation.Shared.Abstractions.Exceptions;
using IArcHearingSystem = RENBEVIA.Foundation.Acoustic.Abstractions.IHearingSystem;
using IBleHearingSystem = RENBEVIA.Foundation.Bluetooth.Abstractions.IHearingSystem;

namespace Component.RemoteControl.Services;

internal class BaseService
{
    protected ILogger Logger { get; }

    protected IHearingSystemProvider HearingSystemProvider { get; }

    protected IArcHearingSystem ArcHearingSystem => HearingSystemProvider.ArcHearingSystem;

    protected IBleHearingSystem BleHearingSystem => HearingSystemProvider.BleHearingSystem;

    protected BaseService(IHearingSystemProvider hearingSystemProvider, ILogger logger)
    {
        HearingSystemProvider = hearingSystemProvider;

        Logger = logger;
    }

    protected void SafeRegisterBluetoothEvents(Action register)
    {
        try
        {
            register();
        }
        catch (InvalidHearingSystemException e)
        {
            // Other exception types still propagate; only this one is logged and swallowed, so the
            // service continues without those events.
            Logger.LogError(exception: e, message: "Unable to register bluetooth events");
        }
    }

    protected void SafeUnregisterBluetoothEvents(Action unregister)
    {
        try
        {
            unregister();
        }
        catch (InvalidHearingSystemException e)
        {
            Logger.LogError(exception: e, message: "Unable to unregister bluetooth events");
        }
    }
}
