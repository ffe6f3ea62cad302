namespace Component.Telecare.AsyncRemoteFitting.Models;

/// <summary>
/// The reason a remote fitting cannot go on.
/// </summary>
public enum ErrorType
{
    Unknown,
    UsedFile,
    FileNotFound,
    InvalidFormat,
    TelecareNotEnabled,
    BatteryPercentageNotEnough,
    SidesNotAvailable,
    HaSerialNumberMissMatched,
    HearingAidsNotConnected
}
