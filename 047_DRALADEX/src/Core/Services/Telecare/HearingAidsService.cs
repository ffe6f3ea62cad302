using Component.Telecare.Connection.Contracts;

namespace DRALADEX.Core.Services.Telecare;

/// <summary>
/// HearingAidsService of the app.
/// </summary>
public class HearingAidsService
{
}
