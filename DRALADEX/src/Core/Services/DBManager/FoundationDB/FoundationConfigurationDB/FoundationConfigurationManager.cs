using Component.Contracts.Models;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace DRALADEX.Core.Services.DBManager.FoundationDB.FoundationConfigurationDB;

/// <summary>
/// The foundation's configuration, read from and written to the configuration row of the app's
/// database. Before the row exists the versions read null and the enums their first value.
/// </summary>
public class FoundationConfigurationManager : IFoundationConfigurationManager
{
    private readonly IFoundationConfigurationRepository _repository;

    public FoundationConfigurationManager(IFoundationConfigurationRepository repository)
    {
        _repository = repository;
    }

    /// <inheritdoc />
    public string AppVersion
    {
        get => _repository.Get()?.AppVersion;
        set => _repository.Update(configuration => configuration.AppVersion = value);
    }

    /// <inheritdoc />
    public string DatabaseVersion
    {
        get => _repository.Get()?.DatabaseVersion;
        set => _repository.Update(configuration => configuration.DatabaseVersion = value);
    }

    /// <inheritdoc />
    public PairingType PairingType
    {
        get => _repository.Get()?.PairingType ?? default;
        set => _repository.Update(configuration => configuration.PairingType = value);
    }

    /// <inheritdoc />
    public Brand AppBrand
    {
        get => _repository.Get()?.AppBrand ?? default;
        set => _repository.Update(configuration => configuration.AppBrand = value);
    }
}
