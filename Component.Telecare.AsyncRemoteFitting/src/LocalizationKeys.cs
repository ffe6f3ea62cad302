/*
 * Supplies the string keys that other code uses to look up localized text for this component's
 * update, tuning and error screens. Each field is static readonly, so its value is read at run
 * time instead of being copied into calling assemblies at compile time as a const would be.
 * Callers reference a field rather than retyping the key, which keeps each key's text in one
 * place.
 */
using System.Diagnostics.CodeAnalysis;

namespace Component.Telecare.AsyncRemoteFitting;

/// <summary>
/// The attribute keeps this class out of code coverage measurement, since it holds only field
/// initializers.
/// </summary>
[ExcludeFromCodeCoverage]
public static class LocalizationKeys
{
    /// <summary>
    /// Most keys take an Arf_ prefix plus an underscore-split form of the field name; for example,
    /// ArfNewUpdateAvailableHeader holds "Arf_NewUpdateAvailable_Header". Shared keys such as Date,
    /// Cancel and Retry have no prefix.
    /// </summary>
    public static readonly string ArfNewUpdateAvailableHeader = "Arf_NewUpdateAvailable_Header";
    public static readonly string ArfRemoteFineTuningTitle = "Arf_RemoteFineTuning_Title";
    public static readonly string Date = "Date";
    public static readonly string ArfNewUpdateAvailableSubTitle = "Arf_NewUpdateAvailable_SubTitle";
    public static readonly string ArfNewUpdateAvailableMessage1 = "Arf_NewUpdateAvailable_Message1";
    public static readonly string ArfNewUpdateAvailableMessage2 = "Arf_NewUpdateAvailable_Message2";
    public static readonly string ArfNewUpdateAvailableMessage3 = "Arf_NewUpdateAvailable_Message3";
    public static readonly string Cancel = "Cancel";
    public static readonly string ArfUpdateSettingButtonText = "Arf_UpdateSetting_Button_Text";
    public static readonly string ArfUpdateLaterButtonText = "Arf_UpdateLater_Button_Text";
    public static readonly string ArfUpdateHaSettingTitle = "Arf_UpdateHaSetting_Title";
    public static readonly string ArfUpdateHaSettingMessage1 = "Arf_UpdateHaSetting_Message1";
    public static readonly string ArfUpdateHaSettingMessage2 = "Arf_UpdateHaSetting_Message2";
    public static readonly string ArfUpdateButtonText = "Arf_Update_Button_Text";

    /// <summary>
    /// Holds the same key as Cancel, so both fields resolve to the same text, but changing one
    /// field's value does not change the other.
    /// </summary>
    public static readonly string NewUpdateAvailablePageCancelHeader = "Cancel";
    public static readonly string ArfDismissUpdateTitle = "Arf_DismissUpdate_Title";
    public static readonly string ArfDismissUpdateMessage1 = "Arf_DismissUpdate_Message1";
    public static readonly string ArfDismissUpdateMessage2 = "Arf_DismissUpdate_Message2";
    public static readonly string ArfContinueUpdatingButtonText = "Arf_ContinueUpdating_Button_Text";
    public static readonly string Retry = "Retry";
    public static readonly string ArfTuningMessage1 = "Arf_Tuning_Message1";
    public static readonly string ArfTuningMessage2 = "Arf_Tuning_Message2";
    public static readonly string Left = "Left";
    public static readonly string Right = "Right";
    public static readonly string BluetoothConnected = "Bluetooth_Connected";
    public static readonly string StatusWindowBluetoothDisconnected = "StatusWindow_BluetoothDisconnected";
    public static readonly string WellbeingUpdating = "Wellbeing_Updating";
    public static readonly string Updated = "Updated";
    public static readonly string ArfErrorMessageHaNotConnected = "Arf_ErrorMessage_HA_NotConnected";
    public static readonly string ArfUpdatingMessage = "Arf_Updating_Message";
    public static readonly string ArfUpdateLaterMessage = "Arf_UpdateLater_Message";
    public static readonly string ArfUpdateLaterFromSettingsMessage = "Arf_UpdateLaterFromSettings_Message";

    /// <summary>
    /// The value "Arf_GoToControls" does not follow the field name, so search by value when tracing
    /// where this text comes from.
    /// </summary>
    public static readonly string ArfErrorPageButtonText = "Arf_GoToControls";
    public static readonly string ArfErrorPageFileNotFoundMessage = "Arf_ErrorPage_File_Not_Found_Message";
    public static readonly string ArfErrorPageFileInvalidMessage = "Arf_ErrorPage_File_Invalid_Message";
    public static readonly string ArfErrorPageFileUsedMessage = "Arf_ErrorPage_File_Used_Message";
    public static readonly string ArfErrorPageTelecareNotEnabledMessage = "Arf_ErrorPage_Telecare_Not_Enabled_Message";
    /// <summary>
    /// Points at a key from the HttpErrorMessages set rather than an Arf_ key, so this text is
    /// shared with that set.
    /// </summary>
    public static readonly string ArfErrorPageUnknownErrorMessage = "HttpErrorMessages_HttpRequestError_Message";
    public static readonly string ArfErrorPageBatteryPercentageNotEnoughMessage = "Arf_ErrorPage_BatteryPercentage_NotEnough_Message";
    public static readonly string ArfErrorPageSidesNotAvailableMessage = "Arf_ErrorPage_SidesNotAvailable_Message";

    /// <summary>
    /// These two keys use an "Arf_Error_Page_" prefix, unlike the "Arf_ErrorPage_" prefix of the
    /// keys above, so the spelling differs between the groups.
    /// </summary>
    public static readonly string ArfErrorPageSerialNumberMissMatchedMessage = "Arf_Error_Page_SerialNumberMissMatched_Message";
    public static readonly string ArfErrorPageHearingAidsNotConnectedMessage = "Arf_Error_Page_HearingAidsNotConnected_Message";
}
