/*
 * Maps HTTP result states to localized one-button error dialogs. The constructor fills a
 * dictionary that links each result state to an action showing the dialog for a pair of
 * localization keys. ShowErrorDialog looks up the state and runs the action. States without their
 * own entry fall back to the HttpError entry. Unauthorized, BadRequest, ServerError and Conflict
 * have their own texts, while HttpError and UnknownError share the generic request-error texts.
 */
using Component.Contracts;
using Component.Telecare.Core.Abstractions;
using Component.Telecare.Core.Abstractions.Models;

namespace Component.Telecare.Connection.Services;

public class ErrorCodeService : IErrorCodeService
{
    private readonly ILocalizationService _localizationService;
    private readonly IDialogService _dialogService;
    private readonly IUserInterfaceService _userInterfaceService;
    private readonly ILogger<ErrorCodeService> _logger;
    /// <summary>
    /// Built once in the constructor. It must keep an HttpError key, because ShowErrorDialog uses
    /// that entry as the fallback and the indexer would throw KeyNotFoundException without it.
    /// </summary>
    private Dictionary<Http.Services.HttpManager.HttpOperationResultState, Action> _httpErrorCodePointer;

    public ErrorCodeService(ILocalizationService localizationService,
        IDialogService dialogService,
        IUserInterfaceService userInterfaceService,
        ILogger<ErrorCodeService> logger)
    {
        _localizationService = localizationService;
        _dialogService = dialogService;
        _userInterfaceService = userInterfaceService;
        _logger = logger;

        SetupHttpErrorCodeFunctions();
    }
    
    /// <summary>
    /// Example: Ok has no entry, so passing Ok shows the generic HttpRequestError dialog. The
    /// action starts an async void method, so this returns before the dialog is displayed or
    /// closed.
    /// </summary>
    public void ShowErrorDialog(Http.Services.HttpManager.HttpOperationResultState resultState)
    {
        if (!_httpErrorCodePointer.TryGetValue(resultState, out var call))
        {
            call = _httpErrorCodePointer[Http.Services.HttpManager.HttpOperationResultState.HttpError];
        }
        call();
    }

    private void SetupHttpErrorCodeFunctions()
    {
        // Conflict is shown with the hearing-aids-not-supported texts rather than a generic HTTP
        // message.
        _httpErrorCodePointer = new Dictionary<Http.Services.HttpManager.HttpOperationResultState, Action>
        {
            { Http.Services.HttpManager.HttpOperationResultState.Unauthorized,
                () => ShowErrorConfirmDialog("HttpErrorMessages_UnauthorizedRequest_Message",
                    "HttpErrorMessages_UnauthorizedRequest_Title") },
            { Http.Services.HttpManager.HttpOperationResultState.BadRequest, 
                () => ShowErrorConfirmDialog("HttpErrorMessages_BadRequest_Message",
                    "HttpErrorMessages_BadRequest_Title") },
            { Http.Services.HttpManager.HttpOperationResultState.ServerError, 
                () => ShowErrorConfirmDialog("HttpErrorMessages_InternalServerError_Message",
                    "HttpErrorMessages_InternalServerError_Title") },
            { Http.Services.HttpManager.HttpOperationResultState.HttpError, 
                () => ShowErrorConfirmDialog("HttpErrorMessages_HttpRequestError_Message",
                    "HttpErrorMessages_HttpRequestError_Title") },
            { Http.Services.HttpManager.HttpOperationResultState.Conflict, 
                () => ShowErrorConfirmDialog("TelecareCodeSetup_HearingAidsNotSupported_Message",
                    "TelecareCodeSetup_HearingAidsNotSupported_Title") },
            {Http.Services.HttpManager.HttpOperationResultState.UnknownError,
                () => ShowErrorConfirmDialog("HttpErrorMessages_HttpRequestError_Message", "HttpErrorMessages_HttpRequestError_Title")}
        };
    }

    /// <summary>
    /// This method is async void because it runs from a plain Action. Nothing awaits it, so its
    /// exceptions are caught and logged here instead of reaching a caller.
    /// </summary>
    private async void ShowErrorConfirmDialog(string localizationMessageKey, string localizationTitleKey)
    {
        try
        {
            var dialogue = _dialogService.CreateDialog()
                .WithTitle(_localizationService.GetLocalizedString(localizationTitleKey))
                .WithMessage(_localizationService.GetLocalizedString(localizationMessageKey))
                .WithPopup(PopupType.OneButton)
                .Build();
            
            // The loading view is closed before the error dialog is shown.
            await _userInterfaceService.DismissLoadingView();
            await _dialogService.ShowDialog(dialogue);
        }
        catch (Exception exception)
        {
            _logger.LogError("Something went wrong while showing dialog! Exception: {Exception}", exception);
        }
    }
}
