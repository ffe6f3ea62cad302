namespace DRALADEX.Core.Services.SendLogs;

/// <summary>
/// SendLogFeatureConfiguration of the app.
/// </summary>
public interface ISendLogFeatureConfiguration
{
}
