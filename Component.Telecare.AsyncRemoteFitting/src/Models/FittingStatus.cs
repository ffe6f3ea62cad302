namespace Component.Telecare.AsyncRemoteFitting.Models;

/// <summary>
/// How far a side's fitting update is.
/// </summary>
public enum FittingStatus
{
    NotUndergoing,
    Updating,
    Updated
}
