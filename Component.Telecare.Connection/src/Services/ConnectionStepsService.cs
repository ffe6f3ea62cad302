/*
 * Runs the individual steps of setting up a Telecare connection, and each step returns a bool that
 * tells the caller whether to go on. PrepareConnectionFlow checks internet access and requests
 * permissions. StartCreateNewConnectionFlow connects with a freshly generated password, stores the
 * result and configures the hearing device. UseExistingConnection instead reuses stored
 * credentials through the keep-existing service. AlreadyConnected and
 * CheckIfUserWantsToStayConnected let a caller choose between those two paths. The three flow
 * methods log exceptions and turn them into false rather than rethrowing.
 */
using Component.Telecare.Connection.Contracts;
using Component.Telecare.Connection.Models;
using Component.Telecare.Connection.Services.Interfaces;
using Component.Contracts;
using Component.Telecare.Core.Abstractions;
using Component.Telecare.Core.Abstractions.Models;

namespace Component.Telecare.Connection.Services;

public class ConnectionStepsService : IConnectionStepsService
{
    private readonly IDataStoreService _dataStoreService;
    private readonly IHearingAidsService _hearingAidsService;
    private readonly IPreparationService _preparationService;
    private readonly ILogger<ConnectionStepsService> _logger;
    private readonly IUserCredentialLocalDataManager _userCredentialLocalDataManager;
    private readonly ILocalizationService _localizationService;
    private readonly IKeepExistingConnectionService _keepExistingConnectionService;
    private readonly IErrorCodeService _errorCodeService;
    private readonly IDialogService _dialogService;
    private readonly IUserInterfaceService _userInterfaceService;

    public ConnectionStepsService(IDataStoreService dataStoreService,
        IHearingAidsService hearingAidsService,
        IPreparationService preparationService,
        ILogger<ConnectionStepsService> logger,
        IUserCredentialLocalDataManager userCredentialLocalDataManager,
        ILocalizationService localizationService,
        IKeepExistingConnectionService keepExistingConnectionService,
        IErrorCodeService errorCodeService,
        IDialogService dialogService,
        IUserInterfaceService userInterfaceService)
    {
        _dataStoreService = dataStoreService;
        _hearingAidsService = hearingAidsService;
        _preparationService = preparationService;
        _logger = logger;
        _userCredentialLocalDataManager = userCredentialLocalDataManager;
        _localizationService = localizationService;
        _keepExistingConnectionService = keepExistingConnectionService;
        _errorCodeService = errorCodeService;
        _dialogService = dialogService;
        _userInterfaceService = userInterfaceService;
    }

    /// <summary>
    /// Returns false without requesting permissions when there is no internet.
    /// IsInternetConnectionAvailable shows its own dialog in that case, so no further message is
    /// raised here.
    /// </summary>
    public async Task<bool> PrepareConnectionFlow(TelecareConnectionWay connectionWay)
    {
        _logger.LogTrace(
            $"{LogMessages.TelecareConnectionFlowTrace} {connectionWay}; Method name: PrepareConnectionFlow START;");
        try
        {
            if (!await _preparationService.IsInternetConnectionAvailable())
            {
                return false;
            }

            await _preparationService.RequestMobileAppUserPermissions();

            _logger.LogTrace(
                $"{LogMessages.TelecareConnectionFlowTrace}  {connectionWay}; Method name: PrepareConnectionFlow END");
            
            return true;
        }
        catch (Exception exception)
        {
            _logger.LogError($"{LogMessages.TelecareConnectionFlowTrace} {connectionWay}; Exception when starting to connect: {exception.Message}");
            return false;
        }
    }

    /// <summary>
    /// The order of steps matters: credentials are saved before the hearing device is configured. A
    /// configuration failure therefore returns false while the new credentials are already stored.
    /// </summary>
    public async Task<bool> StartCreateNewConnectionFlow(IConnectionWaySpecificStrategy specificStrategy)
    {
        _logger.LogTrace($"{LogMessages.TelecareConnectionFlowTrace} {specificStrategy.ConnectionWay}; Method name: StartCreateNewConnectionFlow START;");
        try
        {
            // This GUID string becomes the account password. It is sent with the connect call and
            // later stored next to the returned username, so the same value must reach both
            // places.
            var password = Guid.NewGuid().ToString();
            var connectionWrapper = await specificStrategy.ConnectAsync(password);

            // Any state other than Ok counts as failure. ShowErrorDialog maps the state to a
            // localized dialog and uses the generic HTTP error dialog for states it has no entry
            // for.
            if (connectionWrapper.ResultState != Http.Services.HttpManager.HttpOperationResultState.Ok)
            {
                _logger.LogError(
                    $"{LogMessages.TelecareConnectionFlowTrace} {specificStrategy.ConnectionWay}; Telecare connection failed with connection state: {connectionWrapper?.ResultState}; Message: {connectionWrapper?.Message}");
                _errorCodeService.ShowErrorDialog(connectionWrapper.ResultState);
                return false;
            }

            _dataStoreService.SaveAppData(specificStrategy.ConnectionWay, connectionWrapper, password);

            // A false result from ConfigureHearingDevice ends the flow with false, and no error
            // dialog is raised at this level.
            if (! await _hearingAidsService.ConfigureHearingDevice(specificStrategy.ConnectionWay))
            {
                return false;
            }

            _logger.LogInformation($"{LogMessages.TelecareConnectionFlowTrace} {specificStrategy.ConnectionWay}: Connection was successful: {connectionWrapper?.ResultState}; Message: {connectionWrapper?.Message}"); 
        }
        catch (Exception exception)
        {
            _logger.LogError($"{LogMessages.TelecareConnectionFlowTrace} {specificStrategy.ConnectionWay}; Exception when starting to connect: {exception?.Message}");
            return false;
        }
        _logger.LogTrace($"{LogMessages.TelecareConnectionFlowTrace}  {specificStrategy.ConnectionWay}; Method name: StartCreateNewConnectionFlow END");
        return true;
    }

    /// <summary>
    /// Any locally stored credential counts as an existing connection, and the server is not
    /// contacted.
    /// </summary>
    public async Task<bool> AlreadyConnected()
    {
        return await _userCredentialLocalDataManager.LoadUserCredential() is not null;
    }

    /// <summary>
    /// Returns whatever ShowDialog yields for a two-button popup. Its confirm button offers to stay
    /// connected and its cancel button offers to enter a new code.
    /// </summary>
    public async Task<bool> CheckIfUserWantsToStayConnected()
    {
        var dialog =  _dialogService.CreateDialog()
            .WithTitle(_localizationService.GetLocalizedString(LocalizationKeys.SetupSelectionTCAlertTitle))
            .WithMessage(_localizationService.GetLocalizedString(LocalizationKeys.SetupSelectionTCAlertMessage))
            .WithPopup(PopupType.TwoButtons)
            .WithConfirmButtonText(_localizationService.GetLocalizedString(LocalizationKeys.SetupSelectionTCAlertOptionStayConnected))
            .WithCancelButtonText(_localizationService.GetLocalizedString(LocalizationKeys.SetupSelectionTCAlertOptionEnterNewCode))
            .Build();
        
        // The loading view is dismissed before the dialog is shown.
        await _userInterfaceService.DismissLoadingView();
        return await _dialogService.ShowDialog(dialog);
    }
  
    /// <summary>
    /// Only TelecareConnectionState.Success from StayConnected yields true. An offline device
    /// returns false after the preparation service has shown its no-internet dialog.
    /// </summary>
    public async Task<bool> UseExistingConnection(TelecareConnectionWay connectionWay)
    {
        try
        {
            if (!await _preparationService.IsInternetConnectionAvailable())
            {
                return false;
            }

            _logger.LogTrace($"{LogMessages.TelecareConnectionFlowViaCode} Method name: StayConnectAsync START;");

            var connectionState = await _keepExistingConnectionService.StayConnected();
            _logger.LogInformation($"{LogMessages.TelecareConnectionFlowViaCode} StayConnected returned connection state: {connectionState}");

            _logger.LogTrace($"{LogMessages.TelecareConnectionFlowViaCode} Method name: StayConnectAsync END;");

            if (connectionState != TelecareConnectionState.Success)
            {
                _logger.LogError(
                    $"{LogMessages.TelecareConnectionFlowViaCode} Using existing connection failed with connection state: {connectionState}");
                // Every non-success connection state is shown with the generic HttpError dialog,
                // because ErrorCodeService only maps HTTP result states.
                _errorCodeService.ShowErrorDialog(Http.Services.HttpManager.HttpOperationResultState.HttpError);
                return false;
            }
        }
        catch (Exception exception)
        {
            _logger.LogError($"{LogMessages.TelecareConnectionFlowViaCode} Exception when using existing connection: " +
                             exception.Message);
            return false;
        }
        return true;
    }
}
