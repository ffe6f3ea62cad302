namespace Component.Telecare.Connection;

/// <summary>
/// Resource keys of the connection texts.
/// </summary>
public static class LocalizationKeys
{
    public static readonly string AccessibilityTelecareSetupLaterButton = "Accessibility_TelecareSetup_LaterButton";
    public static readonly string AppName = "AppName";
    public static readonly string AudiologistHearingAidDataFetchingText = "Audiologist_HearingAidDataFetching_Text";
    public static readonly string CancelTeleCareBtn = "TeleCare_Cancel_Btn";
    public static readonly string CancelTelecareButtonText = "Telecare_CancelButton_Text";
    public static readonly string HiCategorySelectionPageTitle = "HiCategorySelectionPage_Title";
    public static readonly string OkTelecareButtonText = "Telecare_OkButton_Text";
    public static readonly string PracticeInfoPageHeader = "PracticeInfoPage_Header";
    public static readonly string SerialNumberConnectBtn = "SerialNumber_Connect_Btn";
    public static readonly string SetUpTelecareButtonText = "Telecare_SetUpButton_Text";
    public static readonly string SetupSelectionTCAlertMessage = "SetupSelection_TCAlert_Message";
    public static readonly string SetupSelectionTCAlertOptionEnterNewCode = "SetupSelection_TCAlert_OptionEnterNewCode";
    public static readonly string SetupSelectionTCAlertOptionStayConnected = "SetupSelection_TCAlert_OptionStayConnected";
    public static readonly string SetupSelectionTCAlertTitle = "SetupSelection_TCAlert_Title";
    public static readonly string SkipTeleCareBtn = "TeleCare_Skip_Btn";
    public static readonly string TeleCareConsentPageAudioVideoText = "TeleCareConsentPage_AudioVideo_Text";
    public static readonly string TeleCareConsentPageChatText = "TeleCareConsentPage_Chat_Text";
    public static readonly string TeleCareConsentPageConsentText = "TeleCareConsentPage_Consent_Text";
    public static readonly string TeleCareConsentPageFeatureDescription = "TeleCareConsentPage_FeatureDescription";
    public static readonly string TeleCareConsentPageHearingLessonsText = "TeleCareConsentPage_HearingLessons_Text";
    public static readonly string TeleCareConsentPageRemoteFittingText = "TeleCareConsentPage_RemoteFitting_Text";
    public static readonly string TeleCareSetupPageHeader = "TeleCareSetupPage_Header";
    public static readonly string TelecareCodeSetupBackendType = "TelecareCodeSetup_BackendType";
    public static readonly string TelecareNoInternetMessage1 = "Telecare_NoInternet_Message1";
    public static readonly string TelecareNoInternetMessage2 = "Telecare_NoInternet_Message2";
    public static readonly string TelecareNoInternetTitle = "Telecare_NoInternet_Title";
    public static readonly string TelecareSetupLaterButtonText = "TelecareSetup_LaterButton_Text";
    public static readonly string TelecareSetupNavHeaderText = "TelecareSetup_NavHeader_Text";
}
