namespace DRALADEX.Core.Services.HearingSystem;

/// <summary>
/// HearingSystemInitializationService of the app.
/// </summary>
public interface IHearingSystemInitializationService
{
}
