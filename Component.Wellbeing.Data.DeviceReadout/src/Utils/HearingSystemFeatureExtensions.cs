using System;
using Component.Contracts;
using Component.Wellbeing.Data.DeviceReadout.Interfaces.Utils;
using Component.Wellbeing.Data.DeviceReadout.Models;
using Microsoft.Extensions.DependencyInjection;

namespace Component.Wellbeing.Data.DeviceReadout.Utils;

/// <summary>
/// Registers the hearing system features and makes them known by name.
/// </summary>
public static class HearingSystemFeatureExtensions
{
    public static IServiceCollection AddHearingSystemFeatures(this IServiceCollection services)
    {
        services.AddSingleton<OvdTrainingHearingSystemFeature>();
        services.AddSingleton<HearingSystemFeatureRegistry>();
        services.AddSingleton<IHearingSystemFeatureRegistry>(provider => provider.GetRequiredService<HearingSystemFeatureRegistry>());
        services.AddSingleton<IHearingSystemFeatureService>(provider => provider.GetRequiredService<HearingSystemFeatureRegistry>());
        return services;
    }

    public static IServiceProvider UseHearingSystemFeatures(this IServiceProvider serviceProvider)
    {
        var registry = serviceProvider.GetRequiredService<IHearingSystemFeatureRegistry>();
        registry.Register(serviceProvider.GetRequiredService<OvdTrainingHearingSystemFeature>(), nameof(OvdTrainingHearingSystemFeature));
        return serviceProvider;
    }
}
