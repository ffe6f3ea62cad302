/*
 * Loads the wellbeing feature requirements stored as branding metadata under a fixed key.
 */
using Component.Branding.Abstractions;
using Component.Wellbeing.ActiveHealth.Interfaces;
using Component.Wellbeing.Abstractions.Models;
using System;
using System.Threading.Tasks;

namespace Component.Wellbeing.ActiveHealth.Services;

public class WellbeingFeatureRequirementsService: IWellbeingFeatureRequirementsService
{
    private readonly IBrandingService _brandingService;
    private const string WellbeingFeatureRequirementsKey = "WellbeingFeatureRequirements";

    public WellbeingFeatureRequirementsService(IBrandingService brandingService)
    {
        _brandingService = brandingService;
    }

    public async Task<WellbeingFeatureRequirements> GetWellbeingFeatureRequirements()
    {
        (var matches, var wellbeingFeatureRequirements) = await _brandingService.GetMetaDataIfExists<WellbeingFeatureRequirements>(WellbeingFeatureRequirementsKey);

        // Missing metadata is not returned as null but raised as ArgumentException, so callers
        // must handle the exception when the branding lacks this entry.
        if (!matches)
        {
            throw new ArgumentException("WellbeingFeatureRequirements does not exists!");
        }

        return wellbeingFeatureRequirements;
    }
}
