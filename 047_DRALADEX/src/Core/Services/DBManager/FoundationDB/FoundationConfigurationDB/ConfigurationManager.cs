using Component.Telecare.Connection.Contracts;

namespace DRALADEX.Core.Services.DBManager.FoundationDB.FoundationConfigurationDB;

/// <summary>
/// ConfigurationManager of the app.
/// </summary>
public class ConfigurationManager
{
}
