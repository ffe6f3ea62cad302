using Component.Contracts;
using Component.Contracts.Models;
using Component.Telecare.Connection.Contracts;
using DRALADEX.Core.Models;

namespace DRALADEX.Core.Services.MetaInformation;

/// <summary>
/// The app's metadata: version and package of the app, the phone's system, the Telecare login
/// as the wearer and an id made once per installation.
/// </summary>
public class AppMetaDataProvider : IAppMetaDataProvider
{
    private static readonly ConfigurationKey<string> InstallationIdKey = new("DRALADEX.MetaInformation", "InstallationId");

    private readonly Microsoft.Maui.ApplicationModel.IAppInfo _appInfo;
    private readonly Microsoft.Maui.Devices.IDeviceInfo _deviceInfo;
    private readonly IConfigurationService _configurationService;
    private readonly IUserCredentialLocalDataManager _userCredentialLocalDataManager;

    /// <summary>
    /// Reads the app, the phone, the configuration and the stored Telecare login.
    /// </summary>
    public AppMetaDataProvider(Microsoft.Maui.ApplicationModel.IAppInfo appInfo, Microsoft.Maui.Devices.IDeviceInfo deviceInfo,
        IConfigurationService configurationService, IUserCredentialLocalDataManager userCredentialLocalDataManager)
    {
        _appInfo = appInfo;
        _deviceInfo = deviceInfo;
        _configurationService = configurationService;
        _userCredentialLocalDataManager = userCredentialLocalDataManager;
    }

    /// <summary>
    /// The current metadata.
    /// </summary>
    public async Task<IAppMetaData> GetAppMetaData()
    {
        var userCredentials = await _userCredentialLocalDataManager.LoadUserCredential();
        return new AppMetaData
        {
            SoftwareVersion = _appInfo.VersionString,
            SoftwareIdentification = _appInfo.PackageName,
            OsType = _deviceInfo.Platform.ToString(),
            OsVersion = _deviceInfo.VersionString,
            ConsenteeId = userCredentials?.UserName,
            InstallationId = await GetInstallationIdAsync()
        };
    }

    private async Task<string> GetInstallationIdAsync()
    {
        var installationId = await _configurationService.GetConfiguration(InstallationIdKey);
        if (string.IsNullOrEmpty(installationId))
        {
            installationId = Guid.NewGuid().ToString();
            await _configurationService.SetConfiguration(InstallationIdKey, installationId);
        }

        return installationId;
    }
}
