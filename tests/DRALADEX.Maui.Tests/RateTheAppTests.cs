using Component.Branding;
using Component.Contracts;
using DRALADEX.Core.DebugPages.ViewModels;
using DRALADEX.Core.DebugPages.Views;
using DRALADEX.Core.Views.RateTheApp;
using DRALADEX.Navigation.Contracts;
using Microsoft.Maui.Controls;
using RENBEVIA.Foundation.Locator.Basic;
using Xamarin.Google.Android.Play.Core.AppUpdate;
using Xamarin.Google.Android.Play.Core.Review;

namespace DRALADEX.Maui.Tests;

/// <summary>
/// The user rating request of the started app's debug menu, on the store stand-in.
/// </summary>
[Collection(nameof(StartedApp))]
public class RateTheAppTests(StartedApp app)
{
    [Fact]
    public async Task UserRatingRequest_ShowsTheReviewWhereTheBrandAsksForIt_TheStoreWhenAnUpdateIsOffered_AndNothingUnderTheDefaultBrand()
    {
        await app.WaitForPageAsync<Views.Home.HomePage>();
        await app.Platform.NavigateAsync(DraladexViewPaths.DebugPage);
        var debug = (DebugViewModel)(await app.WaitForPageAsync<DebugPage>()).BindingContext;
        await app.Platform.MainThread.InvokeOnMainThreadAsync(() => debug.SelectedOption = debug.Options.Single(option => option.Title == "User Rating Request"));
        var button = (Button)(await app.WaitForPageAsync<UserRatingRequestDebugPage>()).Content;
        var configuration = BasicLocator.CurrentBasic.Resolve<IConfigurationService>();
        var reviews = ReviewManagerFactory.LaunchedReviewFlows;
        var storeOpenings = app.Platform.Activity.StartedActivities.Count;
        Task PressAsync() => app.Platform.MainThread.InvokeOnMainThreadAsync(() => ((IButtonController)button).SendClicked());
        ReviewManagerFactory.ReviewFlowAvailable = true;
        try
        {
            await PressAsync();
            await Task.Delay(500);
            Assert.Equal(reviews, ReviewManagerFactory.LaunchedReviewFlows);

            await configuration.SetConfiguration(ConfigurationKeys.SubBrandKey, "dravenia");
            await PressAsync();
            await StartedApp.WaitAsync(() => Task.FromResult(ReviewManagerFactory.LaunchedReviewFlows == reviews + 1));

            AppUpdateManagerFactory.AvailableVersionCode = 42;
            await PressAsync();
            await StartedApp.WaitAsync(() => Task.FromResult(app.Platform.Activity.StartedActivities.Count == storeOpenings + 1));
            Assert.Equal("market://details?id=com.privatelabel.app", app.Platform.Activity.StartedActivities[^1].Data.ToString());
            Assert.Equal(reviews + 1, ReviewManagerFactory.LaunchedReviewFlows);
        }
        finally
        {
            AppUpdateManagerFactory.AvailableVersionCode = null;
            ReviewManagerFactory.ReviewFlowAvailable = false;
            await configuration.SetConfiguration(ConfigurationKeys.SubBrandKey, string.Empty);
            await TelecareConnection.BackHomeAsync(app);
        }
    }
}
