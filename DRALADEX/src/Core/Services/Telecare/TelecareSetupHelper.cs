using DRALADEX.Core.Interfaces.ViewModels.PairingSetup.Telecare;

namespace DRALADEX.Core.Services.Telecare;

/// <summary>
/// TelecareSetupHelper of the app.
/// </summary>
public class TelecareSetupHelper : ITelecareSetupHelper
{
}
