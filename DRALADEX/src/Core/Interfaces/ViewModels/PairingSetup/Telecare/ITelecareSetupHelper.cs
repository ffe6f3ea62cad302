namespace DRALADEX.Core.Interfaces.ViewModels.PairingSetup.Telecare;

/// <summary>
/// TelecareSetupHelper of the app.
/// </summary>
public interface ITelecareSetupHelper
{
}
