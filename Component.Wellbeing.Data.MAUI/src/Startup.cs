using System;
using System.IO;
using Microsoft.Extensions.DependencyInjection;
using SQLite;
using DeviceReadoutStartup = Component.Wellbeing.Data.DeviceReadout.Startup;
using ProcessingStartup = Component.Wellbeing.Data.Processing.Startup;

namespace Component.Wellbeing.Data.MAUI;

/// <summary>
/// Registers and starts the wellbeing data parts: the database, the processing and the readout
/// from the hearing aids.
/// </summary>
public static class Startup
{
    private const string DatabaseFileName = "Wellbeing.db";

    /// <summary>
    /// Registers the database connection and the services of the processing and readout parts.
    /// </summary>
    public static void ConfigureServices(IServiceCollection services)
    {
        services.AddSingleton(_ => new SQLiteConnection(Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), DatabaseFileName)));
        ProcessingStartup.ConfigureServices(services);
        DeviceReadoutStartup.ConfigureServices(services);
    }

    /// <summary>
    /// Starts the processing and readout parts once the container is built.
    /// </summary>
    public static void Configure(IServiceProvider serviceProvider)
    {
        ProcessingStartup.Configure(serviceProvider);
        DeviceReadoutStartup.Configure(serviceProvider);
    }
}
