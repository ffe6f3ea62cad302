using Component.Branding.Abstractions;
using Component.Branding.Abstractions.Constants;
using Component.Contracts.Models;
using DRALADEX.Core.Services.AppRating;
using DRALADEX.Core.Services.RateTheApp;

namespace DRALADEX.Core.Services;

/// <summary>
/// The app's rating requests.
/// </summary>
public class AppRatingService(IBrandingService brandingService, IUpdateInfoService updateInfoService,
    IRateTheAppManager rateTheAppManager, INativeAppRatingPopupService nativeAppRatingPopupService) : IAppRatingService
{
    /// <inheritdoc />
    public async Task RequestUserRating()
    {
        if (await brandingService.GetFeatureStatus(ToggleFeatureConstantKeys.UserRatingRequest) != FeatureStatus.Enabled)
        {
            return;
        }

        if (await updateInfoService.IsUpdateAvailable())
        {
            await rateTheAppManager.LaunchStore();
        }
        else
        {
            await nativeAppRatingPopupService.RequestReview();
        }
    }
}
