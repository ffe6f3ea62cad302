namespace DRALADEX.Core.Services.HearingSystem;

/// <summary>
/// HearingSystemStorageService of the app.
/// </summary>
public class HearingSystemStorageService : IHearingSystemStorageService
{
}
