using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Component.Contracts;
using Component.Contracts.Models;
using Component.HearingAidConnection.Abstractions;
using Component.Wellbeing.Data.DeviceReadout.Interfaces.Utils;
using Component.Wellbeing.Data.DeviceReadout.Models;
using Microsoft.Extensions.Logging;

namespace Component.Wellbeing.Data.DeviceReadout.Utils;

/// <summary>
/// Holds the hearing system features by name and refreshes them whenever the hearing aids connect.
/// </summary>
internal class HearingSystemFeatureRegistry : IHearingSystemFeatureRegistry, IHearingSystemFeatureService
{
    private readonly Dictionary<string, BaseHearingSystemFeature> _features = new();
    private readonly ILogger<HearingSystemFeatureRegistry> _logger;

    public HearingSystemFeatureRegistry(IConnectionStateProvider connectionStateProvider, ILogger<HearingSystemFeatureRegistry> logger)
    {
        _logger = logger;
        connectionStateProvider.ConnectionStateChanged += OnConnectionStateChanged;
    }

    public void Register(BaseHearingSystemFeature feature, string name)
    {
        _features[name] = feature;
    }

    public Task<IHearingSystemFeature> GetHearingSystemFeature(string featureName)
    {
        return Task.FromResult<IHearingSystemFeature>(_features.GetValueOrDefault(featureName));
    }

    private async void OnConnectionStateChanged(object sender, ConnectionStateEventArgs e)
    {
        if (e.ConnectionState != ConnectionState.Connected)
        {
            return;
        }

        foreach (var feature in _features.Values)
        {
            try
            {
                await feature.Refresh();
            }
            catch (Exception exception)
            {
                _logger.LogError(exception, "Hearing system feature refresh failed");
            }
        }
    }
}
