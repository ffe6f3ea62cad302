namespace DRALADEX.Core.Services.HearingSystem;

/// <summary>
/// HearingSystemSettingsService of the app.
/// </summary>
public class HearingSystemSettingsService : IHearingSystemSettingsService
{
}
