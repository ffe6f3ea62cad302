/*
 * Holds the string keys used to look up localized text for the audiologist chat screens, remote
 * tuning, tuning confirmation prompts and HTTP error dialogs. Most keys follow a Section_Item
 * pattern, and several come as title and message or subtitle pairs. The fields are static readonly
 * strings rather than constants, so each use reads the field at run time.
 */
namespace Component.Telecare.Chat;

public static class LocalizationKeys
{
    public static readonly string AudiologistHcpDetailsAlertText = "Audiologist_HcpDetailsAlertText";

    // audiologist chat history
    public static readonly string AudiologistChatHistoryLoaderText = "Audiologist_ChatHistoryLoaderText";

    // audiologist program update
    public static readonly string AudiologistProgramUpdateTitle = "Audiologist_ProgramUpdate_Title";
    public static readonly string AudiologistProgramUpdateSubTitle = "Audiologist_ProgramUpdate_SubTitle";

    // remote tuning
    public static readonly string RemoteTuningInvalidSettingsMessage = "RemoteTuning_InvalidSettingsMessage";
    public static readonly string RemoteTuningInvalidSettingsTitle = "RemoteTuning_InvalidSettingsTitle";

    // confirm audiologist tuning
    public static readonly string AudiologistConfirmationTuneSubTilte = "Audiologist_ConfirmationTune_SubTilte";
    /// <summary>
    /// Only the string value acts as the key, so the field name can change without changing the
    /// text it selects.
    /// </summary>
    public static readonly string AudiologistConfirmationToneTitle = "Audiologist_ConfirmationTone_Tilte";
    /// <summary>
    /// Each of these three keys is its own member name via nameof, so the key text is exactly No,
    /// Yes and Ok and follows any rename of the field.
    /// </summary>
    public static readonly string No = $"{nameof(No)}";
    public static readonly string Yes = $"{nameof(Yes)}";
    public static readonly string Ok= $"{nameof(Ok)}";

    // Audiologist update string
    public static readonly string RemoteFittingUpdateMessage = "RemoteFitting_UpdateMessage";
    /// <summary>
    /// The successful update result is shown with a title and subtitle key pair.
    /// </summary>
    public static readonly string AudiologistUpdateSuccessfulSubTitle = "Audiologist_UpdateSuccessful_SubTitle";
    public static readonly string AudiologistUpdateSuccessfulTitle = "Audiologist_UpdateSuccessful_Title";

    // Generic HTTP Keys
    public static readonly string HttpErrorMessagesUnauthorizedRequestMessage = "HttpErrorMessages_UnauthorizedRequest_Message";
    public static readonly string HttpErrorMessagesUnauthorizedRequestTitle = "HttpErrorMessages_UnauthorizedRequest_Title";
    public static readonly string HttpErrorMessagesBadRequestMessage = "HttpErrorMessages_BadRequest_Message";
    public static readonly string HttpErrorMessagesBadRequestTitle = "HttpErrorMessages_BadRequest_Title";
    public static readonly string HttpErrorMessagesInternalServerErrorMessage = "HttpErrorMessages_InternalServerError_Message";
    public static readonly string HttpErrorMessagesInternalServerErrorTitle = "HttpErrorMessages_InternalServerError_Title";
    public static readonly string HttpErrorMessagesShowNoInternetConnectionMessage = "HttpErrorMessages_ShowNoInternetConnection_Message";
    public static readonly string HttpErrorMessagesShowNoInternetConnectionTitle = "HttpErrorMessages_ShowNoInternetConnection_Title";
    public static readonly string HttpErrorMessagesHttpRequestErrorMessage = "HttpErrorMessages_HttpRequestError_Message";
    public static readonly string HttpErrorMessagesHttpRequestErrorTitle = "HttpErrorMessages_HttpRequestError_Title";
}
