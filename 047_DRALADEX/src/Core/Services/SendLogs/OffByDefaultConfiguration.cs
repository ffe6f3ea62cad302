namespace DRALADEX.Core.Services.SendLogs;

/// <summary>
/// OffByDefaultConfiguration of the app.
/// </summary>
public class OffByDefaultConfiguration : ISendLogFeatureConfiguration
{
}
