using Microsoft.Extensions.DependencyInjection;

namespace DRALADEX.Core.ReadOutDataLogging;

/// <summary>
/// Registers the ReadOutDataLogging feature.
/// </summary>
public static class Startup
{
    /// <summary>
    /// Adds the feature's services.
    /// </summary>
    public static void AddReadOutDataLogging(IServiceCollection services)
    {
    }
}
