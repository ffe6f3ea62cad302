namespace DRALADEX.Core.Services.HearingSystem;

/// <summary>
/// HearingSystemStorageService of the app.
/// </summary>
public interface IHearingSystemStorageService
{
}
