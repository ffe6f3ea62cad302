/*
 * Holds the resource keys that the sidebar passes to the localization service, for example
 * BluetoothOffTitle into DialogBuilder.WithLocalizedTitle. The values are lookup keys, not display
 * text, so changing a value breaks the lookup unless the resource entry is renamed as well. Most
 * entries are static readonly fields, which are read at run time. Two are internal constants,
 * which the compiler copies into each place in the assembly that uses them.
 */
namespace DRALADEX.Sidebar.Localization;

public static class LocalizationKeys
{
    /// <summary>
    /// This is an expression-bodied property rather than a field, so every read runs the getter;
    /// callers get the same key either way.
    /// </summary>
    public static string TryAgain => "BrandSelection_TryAgain";
    public static readonly string CallControlTitle = "Call_Control_Title";
    public static readonly string CallControlTappingTitle = "Call_Control_Tapping_Title";
    public static readonly string CallControlTappingDescription = "Call_Control_Tapping_Description";
    public static readonly string CallControlMechanicalDescription = "Call_Control_Mechanical_Description";
    public static readonly string CallControlMechanicalDescriptionDisabled = "Call_Control_Mechanical_Description_Disabled";
    public static readonly string CallControlSoundFeedbackDescription = "Call_Control_SoundFeedback_Description";
    public static readonly string CallControlMechanicalTitle = "Call_Control_Mechanical_Title";
    public static readonly string CallControlConnectionError = "Call_Control_Connection_Error";
    public static readonly string CallControlSoundFeedbackTappingDescription = "Call_Control_SoundFeedback_Tapping_Description";
    public static readonly string HandsFreeTitle = "Headset_Title";
    public static readonly string HandsFreeSpeakerOnlyTitle = "Headset_HearOnly_Title";
    public static readonly string HandsFreeActiveTitle = "Headset_HearSpeak_Title";
    public static readonly string HandsFreeInactiveTitle = "Headset_HeadsetOff_Title";
    public static readonly string HandsFreeActiveInfo = "Headset_HearSpeak_Info";
    public static readonly string HandsFreeSpeakerOnlyInfo = "Headset_HearOnly_Info";
    public static readonly string HandsFreeInactiveInfo = "Headset_HeadsetOff_Info";
    public static readonly string HandsFreeDuringCallErrorTitle = "Headset_DuringCall_Error_Title";
    public static readonly string HandsFreeDuringCallErrorMessage = "Headset_DuringCall_Error_Info";
    public static readonly string TvSoundUnpairTitle = "Unpair_TvSound_Title";
    public static readonly string TvSoundUnpairText = "Unpair_TvSound_Text";
    public static readonly string TvSoundUnpairButtonText = "Unpair_TvSound_Button_Text";
    public static readonly string TvSoundUnpairFailedTitle = "Unpair_TvSound_Failed_Title";

    public static readonly string TvSoundListFailureDesc = "TvSound_List_Failure_Desc";

    public static readonly string TvSoundUnpairingText = "Tv_Sound_Unpairing_Text";

    public static readonly string TvSoundLoadingText = "TvSound_Loading_Text";

    public static readonly string TvSoundListFailureTitle = "TvSound_List_Failure_Title";

    /// <summary>
    /// The Interval keys follow a numbered pattern. The suffix is part of the resource name, so a
    /// new option needs both a field here and a matching resource entry.
    /// </summary>
    public static readonly string Interval1 = "Interval_1";

    public static readonly string Interval3 = "Interval_3";

    public static readonly string Interval5 = "Interval_5";

    public static readonly string Interval7 = "Interval_7";

    /// <summary>
    /// Because this is declared const, it can be used where a compile-time constant is required,
    /// such as attribute arguments or case labels. Code in the assembly that uses it must be
    /// rebuilt to see a change.
    /// </summary>
    internal const string AccessibilitySelected = "Accessibility_Selected";

    internal const string AccessibilityUnSelected = "Accessibility_UnSelected ";

    public static readonly string AccessibilityOn = "Accessibility_On";

    public static readonly string AccessibilityOff = "Accessibility_Off";

    /// <summary>
    /// The POD interval keys run 0, 6, 12 and 18, with separate info and hint keys nearby. As with
    /// the other interval keys, the suffix is matched literally against the resource name.
    /// </summary>
    public static readonly string PodInterval0 = "POD_Interval_0";

    public static readonly string PodIntervalInfo = "POD_Interval_Info";

    public static readonly string PodInterval6 = "POD_Interval_6";

    public static readonly string PodInterval12 = "POD_Interval_12";

    public static readonly string PodInterval18 = "POD_Interval_18";

    public static readonly string Cancel = "Cancel";

    public static readonly string PodIntervalHint = "POD_Interval_Hint";

    public static readonly string Interval = "Interval";

    public static readonly string HearingAidSettingsBluetoothMode = "HearingAidSettings_BluetoothMode";

    public static readonly string HearingAidSettingsBluetoothModeTurnOff = "HearingAidSettings_BluetoothMode_TurnOff";

    public static readonly string HearingAidSettingsBluetoothModeTurnOn = "HearingAidSettings_BluetoothMode_TurnOn";
    /// <summary>
    /// The four keys from here down feed the pop-ups in BluetoothSwitchPopUpManager: a title and
    /// message for Bluetooth off, and a title and message for disconnected hearing aids.
    /// </summary>
    public static readonly string BluetoothOffTitle = "Bluetooth_Off_Title";
    public static readonly string BluetoothOffMessage = "Bluetooth_Off_Message";
    public static readonly string HearingAidsDisconnectedTitle = "Hearing_Aids_Disconnected_Title";
    public static readonly string HearingAidsDisconnectedMessage = "Hearing_Aids_Disconnected_Message";
}
