using Component.Contracts;
using Component.Contracts.Models;
using Component.DigitalAssistant.Interfaces;

namespace Component.DigitalAssistant.Services;

/// <summary>
/// Keeps the time of the assistant's last use in the configuration.
/// </summary>
public class DigitalAssistantUsageTracker : IDigitalAssistantUsageTracker
{
    private static readonly ConfigurationKey<DateTime?> LastUsage = new("DigitalAssistant", nameof(LastUsage));
    private readonly IConfigurationService _configurationService;
    private readonly IDateTimeProvider _dateTimeProvider;

    public DigitalAssistantUsageTracker(IConfigurationService configurationService, IDateTimeProvider dateTimeProvider)
    {
        _configurationService = configurationService;
        _dateTimeProvider = dateTimeProvider;
    }

    public Task TrackUsage()
    {
        return _configurationService.SetConfiguration(LastUsage, _dateTimeProvider.Now);
    }

    /// <summary>
    /// False when the assistant was never used.
    /// </summary>
    public async Task<bool> WasUsedWithin(TimeSpan timeSpan)
    {
        var lastUsage = await _configurationService.GetConfiguration(LastUsage);
        return lastUsage is not null && _dateTimeProvider.Now - lastUsage.Value <= timeSpan;
    }

    public Task Reset()
    {
        return _configurationService.DeleteConfiguration(LastUsage);
    }
}
