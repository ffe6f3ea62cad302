namespace DRALADEX.Core.Services.SendLogs;

/// <summary>
/// Lets the user send the app's log once activated and its configuration has it on.
/// </summary>
public class SendLogFeature : ISendLogFeature
{
    private readonly ISendLogFeatureConfiguration _configuration;

    public SendLogFeature(ISendLogFeatureConfiguration configuration)
    {
        _configuration = configuration;
    }

    /// <summary>
    /// Whether the feature is switched on.
    /// </summary>
    public bool IsActive { get; private set; }

    /// <summary>
    /// Switches the feature on when its configuration has it on, off otherwise.
    /// </summary>
    public void Activate()
    {
        IsActive = _configuration.IsEnabled().GetAwaiter().GetResult();
    }
}
