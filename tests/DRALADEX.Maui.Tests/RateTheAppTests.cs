using DRALADEX.Core.Services.AppRating;
using DRALADEX.Core.Services.RateTheApp;
using RENBEVIA.Foundation.Locator.Basic;
using Xamarin.Google.Android.Play.Core.AppUpdate;
using Xamarin.Google.Android.Play.Core.Review;

namespace DRALADEX.Maui.Tests;

/// <summary>
/// The started app's rating and update services on the store stand-in.
/// </summary>
[Collection(nameof(StartedApp))]
public class RateTheAppTests(StartedApp app)
{
    [Fact]
    public async Task Store_ReportsAnUpdateAndShowsTheReviewOnlyWhenItOffersThem_AndOpensAtTheAppsPage()
    {
        var updateInfo = BasicLocator.CurrentBasic.Resolve<IUpdateInfoService>();
        var review = BasicLocator.CurrentBasic.Resolve<INativeAppRatingPopupService>();
        var reviews = ReviewManagerFactory.LaunchedReviewFlows;
        try
        {
            Assert.False(await updateInfo.IsUpdateAvailable());
            await review.RequestReview();
            Assert.Equal(reviews, ReviewManagerFactory.LaunchedReviewFlows);

            AppUpdateManagerFactory.AvailableVersionCode = 42;
            ReviewManagerFactory.ReviewFlowAvailable = true;
            Assert.True(await updateInfo.IsUpdateAvailable());
            await review.RequestReview();
            Assert.Equal(reviews + 1, ReviewManagerFactory.LaunchedReviewFlows);
        }
        finally
        {
            AppUpdateManagerFactory.AvailableVersionCode = null;
            ReviewManagerFactory.ReviewFlowAvailable = false;
        }

        await BasicLocator.CurrentBasic.Resolve<IRateTheAppManager>().LaunchStore();
        Assert.Equal("market://details?id=com.privatelabel.app", app.Platform.Activity.StartedActivities[^1].Data.ToString());
    }
}
