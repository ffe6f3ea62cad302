namespace DRALADEX.Core.Services.HearingSystem;

/// <summary>
/// RulesetVersionInfoService of the app.
/// </summary>
public class RulesetVersionInfoService : IRulesetVersionInfoService
{
}
