namespace DRALADEX.Core.Services.PairingManager;

/// <summary>
/// SetupSelectionService of the app.
/// </summary>
public interface ISetupSelectionService
{
}
