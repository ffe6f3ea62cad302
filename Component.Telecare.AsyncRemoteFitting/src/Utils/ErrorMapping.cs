using Component.Telecare.AsyncRemoteFitting.Models;

namespace Component.Telecare.AsyncRemoteFitting.Utils;

/// <summary>
/// The message shown for each reason a remote fitting stops.
/// </summary>
public static class ErrorMapping
{
    /// <summary>
    /// The localization key of the error's message.
    /// </summary>
    public static string GetErrorMessage(ErrorType errorType) => errorType switch
    {
        ErrorType.UsedFile => LocalizationKeys.ArfErrorPageFileUsedMessage,
        ErrorType.FileNotFound => LocalizationKeys.ArfErrorPageFileNotFoundMessage,
        ErrorType.InvalidFormat => LocalizationKeys.ArfErrorPageFileInvalidMessage,
        ErrorType.TelecareNotEnabled => LocalizationKeys.ArfErrorPageTelecareNotEnabledMessage,
        ErrorType.BatteryPercentageNotEnough => LocalizationKeys.ArfErrorPageBatteryPercentageNotEnoughMessage,
        ErrorType.SidesNotAvailable => LocalizationKeys.ArfErrorPageSidesNotAvailableMessage,
        ErrorType.HaSerialNumberMissMatched => LocalizationKeys.ArfErrorPageSerialNumberMissMatchedMessage,
        ErrorType.HearingAidsNotConnected => LocalizationKeys.ArfErrorPageHearingAidsNotConnectedMessage,
        _ => LocalizationKeys.ArfErrorPageUnknownErrorMessage
    };
}
