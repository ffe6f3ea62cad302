namespace DRALADEX.Core.Services.SendLogs;

/// <summary>
/// SendLogFeature of the app.
/// </summary>
public class SendLogFeature
{
}
