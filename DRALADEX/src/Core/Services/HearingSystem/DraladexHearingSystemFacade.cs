namespace DRALADEX.Core.Services.HearingSystem;

/// <summary>
/// DraladexHearingSystemFacade of the app.
/// </summary>
public class DraladexHearingSystemFacade : IDraladexHearingSystemFacade
{
}
