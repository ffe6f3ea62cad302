using Component.Contracts;

namespace DRALADEX.Core.Services.PairingManager;

/// <summary>
/// PairingTypeService of the app.
/// </summary>
public class PairingTypeService
{
}
