/*
 * Drives the create-new-connection flow for one strategy. It prepares connectivity and
 * permissions, shows the strategy's loading text and creates the connection. On success it
 * dismisses the loading view and navigates to the remote control screen. A false result from any
 * step ends Start quietly, leaving error reporting to the steps themselves.
 */
using Component.Telecare.Connection.Services.Interfaces;

namespace Component.Telecare.Connection.Services;

public class EntryPointService : IEntryPointService
{
    private readonly ILogger<EntryPointService> _logger;
    private readonly IConnectionStepsService _connectionStepsService;
    private readonly IUserInterfaceService _userInterfaceService;

    public EntryPointService(IConnectionStepsService connectionStepsService, IUserInterfaceService userInterfaceService, ILogger<EntryPointService> logger)
    {
        _logger = logger;
        _connectionStepsService = connectionStepsService;
        _userInterfaceService = userInterfaceService;
        _logger = logger;
    }

    /// <summary>
    /// Returns nothing, so the outcome shows only through navigation. On a non-exception failure
    /// the loading view is not dismissed here; ErrorCodeService and PreparationService dismiss it
    /// before showing their dialogs.
    /// </summary>
    public async Task Start(IConnectionWaySpecificStrategy specificStrategy)
    {
        var connectionWay = specificStrategy.ConnectionWay;
        _logger.LogTrace($"{LogMessages.TelecareConnectionFlowTrace} {connectionWay}; Method name: Start START;");
        
        try
        {
            if (!await _connectionStepsService.PrepareConnectionFlow(connectionWay))
            {
                return;
            }

            await _userInterfaceService.ShowLoadingView(specificStrategy.LocalizationTextLoadingView);

            var isConnected = await _connectionStepsService.StartCreateNewConnectionFlow(specificStrategy);

            if (isConnected)
            {
                await _userInterfaceService.DismissLoadingView();
                await _userInterfaceService.NavigateToRemoteControl();
            }
        }
        catch (Exception ex)
        {
            // On an unexpected exception the loading view is dismissed so the screen is not left
            // blocked. The exception is logged, not rethrown.
            await _userInterfaceService.DismissLoadingView();
            _logger.LogError($"{LogMessages.TelecareConnectionFlowTrace} {connectionWay}; Exception when starting to connect: {ex?.Message}");
        }

        _logger.LogTrace($"{LogMessages.TelecareConnectionFlowTrace}  {connectionWay}; Method name: Start END");
    }
}
