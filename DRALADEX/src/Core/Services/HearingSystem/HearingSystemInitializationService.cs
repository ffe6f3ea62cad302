namespace DRALADEX.Core.Services.HearingSystem;

/// <summary>
/// HearingSystemInitializationService of the app.
/// </summary>
public class HearingSystemInitializationService : IHearingSystemInitializationService
{
}
