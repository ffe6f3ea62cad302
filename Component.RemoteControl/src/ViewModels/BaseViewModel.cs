/*
 * Provides the base for the remote-control view models, holding the logger, the hearing system
 * provider and the program service. It exposes the Bluetooth hearing system through the provider.
 * It also wraps event registration and unregistration so that an InvalidHearingSystemException is
 * logged instead of thrown.
 */
using System;
using Component.HearingAidConnection.Abstractions;
using Component.RemoteControl.Contracts.Internals;
using Component.RemoteControl.Helpers;
using Microsoft.Extensions.Logging;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Shared.Abstractions.Exceptions;

namespace Component.RemoteControl.ViewModels;

internal class BaseViewModel : BindableBase
{
    protected BaseViewModel(IHearingSystemProvider hearingSystemProvider, IProgramService programService, ILogger logger)
    {
        HearingSystemProvider = hearingSystemProvider;
        ProgramService = programService;
        Logger = logger;
    }

    protected ILogger Logger { get; }

    protected IHearingSystemProvider HearingSystemProvider { get; }

    protected IProgramService ProgramService { get; }

    /// <summary>
    /// This reads through the provider on every access, so it reflects whatever system the provider
    /// currently holds.
    /// </summary>
    protected IHearingSystem BleHearingSystem => HearingSystemProvider.BleHearingSystem;

    /// <summary>
    /// Only InvalidHearingSystemException is caught, and any other exception propagates. If the
    /// delegate throws partway through, the subscriptions it already made remain in place.
    /// </summary>
    protected void SafeRegisterBluetoothEvents(Action register)
    {
        try
        {
            register();
        }
        catch (InvalidHearingSystemException e)
        {
            Logger.LogError(e, "Unable to register bluetooth events");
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
            Logger.LogError(e, "Unable to unregister bluetooth events");
        }
    }
}
