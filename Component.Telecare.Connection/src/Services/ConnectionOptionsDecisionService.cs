/*
 * Decides, when a web-code connection is requested, whether to show code entry or reuse an
 * existing connection. It first asks the connection steps service whether a connection exists, and
 * without one it goes to the code entry page. With one, a prior Telecare pairing reuses it
 * directly. Otherwise the user is asked whether to stay connected: yes reuses it, and no returns
 * to code entry. Reuse shows a loading view, reconnects via code, configures the hearing device
 * and then navigates to remote control.
 */
using Component.Contracts;
using Component.Telecare.Connection.Contracts;
using Component.Telecare.Connection.Models;
using Component.Telecare.Connection.Services.Interfaces;
using Microsoft.Extensions.Logging;

namespace Component.Telecare.Connection.Services;

public class ConnectionOptionsDecisionService : IConnectionOptionsDecisionService
{
    private readonly ILogger<ConnectionOptionsDecisionService> _logger;
    private readonly IConnectionStepsService _connectionStepsService;
    private readonly IHearingAidsService _hearingAidsService;
    private readonly IUserInterfaceService _userInterfaceService;
    private readonly INavigationService _navigationService;
    private readonly ICheckTelecareStayConnected _checkTelecareStayConnected;

    public ConnectionOptionsDecisionService(ILogger<ConnectionOptionsDecisionService> logger,  IHearingAidsService hearingAidsService, IConnectionStepsService connectionStepsService, IUserInterfaceService userInterfaceService, INavigationService navigationService, ICheckTelecareStayConnected checkTelecareStayConnected)
    {
        _logger = logger;
        _hearingAidsService = hearingAidsService;
        _connectionStepsService = connectionStepsService;
        _userInterfaceService = userInterfaceService;
        _navigationService = navigationService;
        _checkTelecareStayConnected = checkTelecareStayConnected;
    }

    public async Task TryEstablishWebCodeConnectionAfterEvaluatingOptions()
    {
        // Any exception from the checks, pairing or navigation is logged and the loading view is
        // dismissed, so the caller never sees it. The dismiss runs even on paths that never showed
        // a loading view.
        try
        {
            var isAlreadyConnected = await _connectionStepsService.AlreadyConnected();
            if (!isAlreadyConnected)
            {
                //Path 1: Fresh Installation Flow - show code entry page
                await NavigateToTelecareCodeSetupPage();
                return;
            }
            // This is checked only once a connection is known to exist; a prior pairing skips the
            // stay-connected question.
            if (_checkTelecareStayConnected.WasAlreadyPairedWithTelecare())
            {
                //Path A: Reopen App - Perform pairing again
                await PerformPairingAndNavigateToRemoteControlPage();
                return;
            }

            //Path B: The app was not closed - ask how to proceed
            var stayConnectedOption = await _connectionStepsService.CheckIfUserWantsToStayConnected();
            if (stayConnectedOption)
            {
                //Path B: Perform pairing again
                await PerformPairingAndNavigateToRemoteControlPage();
                return;
            }
            
            // Path C: DisconnectAndStart New Connection
            await NavigateToTelecareCodeSetupPage();
        }
        catch (Exception ex)
        {
            await _userInterfaceService.DismissLoadingView();
            _logger.LogError("Something went wrong! Exception: {Exception}", ex);
        }
    }

    private async Task NavigateToTelecareCodeSetupPage()
    {
        await _navigationService.NavigateAsync(NavigationPaths.CodeEntryPage);
    }

    private async Task PerformPairingAndNavigateToRemoteControlPage()
    {
        await _userInterfaceService.ShowLoadingView(LocalizationKeys.AudiologistHearingAidDataFetchingText);
        var result = await _connectionStepsService.UseExistingConnection(TelecareConnectionWay.ViaCode);
        // A failed reuse stops here: the loading view is closed, and no device configuration or
        // navigation happens.
        if (result == false)
        {
            await _userInterfaceService.DismissLoadingView();
            return;
        }
        // Device configuration is awaited before the loading view closes, so the view covers the
        // whole fetch-and-configure step.
        await _hearingAidsService.ConfigureHearingDevice(TelecareConnectionWay.ViaCode);
        await _userInterfaceService.DismissLoadingView();

        //Always navigate at the end to avoid that setting up connection will move in front of remote control if continuing for already existing pairings    
        await _userInterfaceService.NavigateToRemoteControl();
    }
}
