namespace DRALADEX.Core.Services.WearingTime.HIOperationTime;

/// <summary>
/// The platform of the connected hearing aids.
/// </summary>
public interface IHiPlatformService
{
    /// <summary>
    /// Whether the hearing aids' platform is newer than D10.
    /// </summary>
    bool IsPlatformHigherThanD10();
}
