using Component.Contracts.Models;
using Component.Telecare.Connection.Contracts;
using DRALADEX.Core.Services.Branding;
using IBrandingService = Component.Branding.Abstractions.IBrandingService;

namespace DRALADEX.Core.Services.DBManager.FoundationDB.FoundationConfigurationDB;

/// <summary>
/// The app's configuration: the app record of the active brand, and the Telecare tokens kept in
/// the configuration row of the app's database.
/// </summary>
public class ConfigurationManager : IConfigurationManager, IStoreAuthenticationInformationService
{
    private readonly IBrandingService _brandingService;
    private readonly IFoundationConfigurationRepository _repository;

    public ConfigurationManager(IBrandingService brandingService, IFoundationConfigurationRepository repository)
    {
        _brandingService = brandingService;
        _repository = repository;
    }

    /// <summary>
    /// The app record whose number the active brand's BrandInfo carries.
    /// </summary>
    public AppRecord AppRecord => (AppRecord)_brandingService.GetBrandInfo().GetAwaiter().GetResult().AppRecord;

    /// <summary>
    /// Stores the tokens and the installation id of a new Telecare connection; the lifetimes are
    /// seconds from now.
    /// </summary>
    public void StoreAuthenticationInformation(string authToken, string refreshToken, string installationId, int expiresIn, int refreshTokenExpiresIn)
    {
        var now = DateTime.UtcNow;
        _repository.Update(configuration =>
        {
            configuration.AuthToken = authToken;
            configuration.RefreshToken = refreshToken;
            configuration.InstallationId = installationId;
            configuration.AuthTokenExpiresAt = now.AddSeconds(expiresIn);
            configuration.RefreshTokenExpiresAt = now.AddSeconds(refreshTokenExpiresIn);
        });
    }
}
