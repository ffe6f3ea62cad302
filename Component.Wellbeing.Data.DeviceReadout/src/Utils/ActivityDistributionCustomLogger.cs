/*
 * Counts flagged packages and writes each count as an Information log entry whose message text is
 * also the single custom-dimension key. Each Log method counts with LINQ, then calls its matching
 * public Get helper to build the one-entry dictionary. The helpers can be called alone to get the
 * same key and value.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Component.Wellbeing.Contracts.Models;
using Component.Wellbeing.Data.DeviceReadout.Services.ActivityHandling;
using Microsoft.Extensions.Logging;

namespace Component.Wellbeing.Data.DeviceReadout.Utils;

public class ActivityDistributionCustomLogger
{
    /// <summary>
    /// Serves as both the log message and the dimension key, so editing the text also renames the
    /// key.
    /// </summary>
    private const string ArtificialPackagesCreatedFromDistibutor = "Artificial packages created from distibutor";
    private const string EstimatedPackagesReadFromHaMessage = "Estimated packages read from HA before calculation of missing activity";
    private readonly ILogger<ActivityDistributionHandler> _logger;
    
    public ActivityDistributionCustomLogger(ILogger<ActivityDistributionHandler> logger)
    {
        _logger = logger;
    }
    
    public void LogTotalArtificialEstimatedPackages(IEnumerable<FitbitPackage> distributedMissedActivityPackages)
    {
        // Only the Artificial flag is checked. For example, five packages with two artificial give
        // the value "2".
        var totalArtificialEstimatedPackages = distributedMissedActivityPackages.Count(x => x.Artificial);
        
        _logger.LogWithCustomDimensions(
            LogLevel.Information,
            ArtificialPackagesCreatedFromDistibutor,
            GetArtificiaPackagesCreatedFromDistibutorLoggerKeysValues(totalArtificialEstimatedPackages));
    }
    
    public IDictionary<string, string> GetArtificiaPackagesCreatedFromDistibutorLoggerKeysValues(
        int totalArtificialEstimatedPackages) => new Dictionary<string, string>
        {
            {ArtificialPackagesCreatedFromDistibutor, totalArtificialEstimatedPackages.ToString(CultureInfo.InvariantCulture)}
        };
    
    public void LogNumberOfEstimatedPackages(List<FitbitPackage> packetsToSave)
    {
        // Only the Estimated flag is counted here; the Artificial flag is ignored.
        var totalEstimatedPackages = packetsToSave.Count(x => x.Estimated);
            
        _logger.LogWithCustomDimensions(
            LogLevel.Information,
            EstimatedPackagesReadFromHaMessage,
            GetEstimatedPackagesReadFromHaLoggerKeysValues(totalEstimatedPackages)
            );
    }

    public IDictionary<string, string> GetEstimatedPackagesReadFromHaLoggerKeysValues(
        int totalEstimatedPackages) => new Dictionary<string, string>
        {
            { EstimatedPackagesReadFromHaMessage, totalEstimatedPackages.ToString(CultureInfo.InvariantCulture) }
        };
}
