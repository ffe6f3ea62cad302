using Component.Contracts;
using Component.Contracts.Models;
using DRALADEX.Core.Services.DBManager.FoundationDB.FoundationConfigurationDB;

namespace DRALADEX.Core.Services.PairingManager;

/// <summary>
/// The pairing type stored in the app's configuration.
/// </summary>
public class PairingTypeService : IPairingTypeService
{
    private readonly IFoundationConfigurationManager _foundationConfigurationManager;

    public PairingTypeService(IFoundationConfigurationManager foundationConfigurationManager)
    {
        _foundationConfigurationManager = foundationConfigurationManager;
    }

    /// <inheritdoc />
    public PairingType GetPairingType() => _foundationConfigurationManager.PairingType;
}
