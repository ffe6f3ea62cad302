using Component.Contracts;
using Component.Core.Navigation;
using Component.Telecare.Lessons.MAUI.Views;
using Component.Telecare.Lessons.Models;
using Component.Telecare.Lessons.Services.Interfaces;
using Component.Telecare.Lessons.ViewModels;
using DRALADEX.Maui.Tests;
using Telecare.Tests;

namespace Component.Telecare.Lessons.Tests;

[Collection(nameof(StartedApp))]
public class LessonsTests(StartedApp app)
{
    private async Task<(HearingLessonsPage Page, HearingLessonsViewModel Lessons)> OpenLessonsAsync()
    {
        await TelecareSteps.ConnectAsync(app);
        await app.Platform.NavigateAsync(NavigationPaths.HearingLessons);
        var page = await app.WaitForPageAsync<HearingLessonsPage>();
        var lessons = (HearingLessonsViewModel)page.BindingContext;
        await StartedApp.WaitAsync(() => Task.FromResult(lessons.CurrentHearingLessons?.Any() == true));
        return (page, lessons);
    }

    [Fact]
    public async Task LessonsShowByTab_ATabTapSwitchesTheGroup_TheProgressTakesTheBrandsColour_AndARestartPushReloadsThemWithTheRatedShare()
    {
        var configuration = TelecareSteps.Resolve<IConfigurationService>();
        var (page, lessons) = await OpenLessonsAsync();
        Assert.Equal(new[] { "Dinner with friends" }, lessons.CurrentHearingLessons.Select(lesson => lesson.Title));
        Assert.Equal("Talking with several people", lessons.CurrentHearingLessonGroup.Description);

        await app.Platform.MainThread.InvokeOnMainThreadAsync(() =>
        {
            var tabs = ((Border)((Grid)((Grid)page.Content).Children[0]).Children[2]).Content.GetVisualTreeDescendants().OfType<CollectionView>().Single();
            var lifestyleTab = (View)tabs.ItemTemplate.CreateContent();
            lifestyleTab.Parent = tabs;
            lifestyleTab.BindingContext = lessons.HearingLessonGroups[3];
            var tap = (TapGestureRecognizer)lifestyleTab.GestureRecognizers.Single();
            tap.Command.Execute(tap.CommandParameter);
        });
        Assert.Equal(new[] { "Watching television" }, lessons.CurrentHearingLessons.Select(lesson => lesson.Title));
        Assert.Equal(new[] { false, false, false, true }, lessons.HearingLessonGroups.Select(group => group.IsSelected));
        Assert.True(await TelecareSteps.HoldsTheBrandsPrimaryColourAsync(app, "Lessons.HearingLessonsProgressBarColor"));

        await app.Platform.MainThread.InvokeOnMainThreadAsync(() => lessons.HearingLessonTappedCommand.Execute(lessons.CurrentHearingLessons[0]));
        var detail = (HearingLessonDetailsViewModel)(await app.WaitForPageAsync<HearingLessonDetailPage>()).BindingContext;
        Assert.Equal(4, detail.HearingLessonDetail.LessonId);
        await app.Platform.MainThread.InvokeOnMainThreadAsync(() => detail.SubmitRatingCommand.ExecuteAsync(Rating.ThumbsDown));
        await app.WaitForPageAsync<HearingLessonsPage>();

        await configuration.SetConfiguration(ConfigurationKeys.IsLessonRestarted, true);

        await StartedApp.WaitAsync(async () => !await configuration.GetConfiguration(ConfigurationKeys.IsLessonRestarted));
        await StartedApp.WaitAsync(() => Task.FromResult(lessons.CircularProgressChartViewModel.CurrentProgress == 25));
        await TelecareSteps.BackHomeAsync(app);
    }

    [Fact]
    public async Task Offline_TheLessonsLastFetchedShow()
    {
        var (_, online) = await OpenLessonsAsync();
        var titles = online.CurrentHearingLessons.Select(lesson => lesson.Title).ToList();
        await TelecareSteps.BackHomeAsync(app);

        await TelecareSteps.OfflineAsync(async () =>
        {
            var (_, offline) = await OpenLessonsAsync();
            Assert.Equal(titles, offline.CurrentHearingLessons.Select(lesson => lesson.Title));
        });

        await TelecareSteps.BackHomeAsync(app);
    }

    [Fact]
    public async Task Offline_WithNoLessonsStored_ThePageOpensEmptyWithNoProgress()
    {
        await TelecareSteps.ConnectAsync(app);
        var stored = TelecareSteps.Resolve<IHearingLessonDetailLocalDataManager>();
        var kept = await stored.Get();
        await stored.Set(new List<HearingLessonDetail>());
        try
        {
            await TelecareSteps.OfflineAsync(async () =>
            {
                await app.Platform.NavigateAsync(NavigationPaths.HearingLessons);
                var lessons = (HearingLessonsViewModel)(await app.WaitForPageAsync<HearingLessonsPage>()).BindingContext;

                await StartedApp.WaitAsync(() => Task.FromResult(lessons.CircularProgressChartViewModel.ChartLineSize > 0));
                Assert.Empty(lessons.CurrentHearingLessons);
                Assert.Equal(0f, lessons.CircularProgressChartViewModel.CurrentProgress);
            });
        }
        finally
        {
            await stored.Set(kept);
            await TelecareSteps.BackHomeAsync(app);
        }
    }

    [Fact]
    public async Task ARatingTheServerRefuses_ShowsItsError_AndTheLessonStaysUnrated()
    {
        await TelecareSteps.ConnectAsync(app);
        var gone = new HearingLessonDetail { LessonId = 99, Title = "A lesson the server no longer has" };
        await app.Platform.MainThread.InvokeOnMainThreadAsync(() =>
            TelecareSteps.Resolve<INavigationService>().NavigateAsync(NavigationPaths.LessonDetails, new NavigationParameters { { "HearingLessonDetails", gone } }));
        var detail = (HearingLessonDetailsViewModel)(await app.WaitForPageAsync<HearingLessonDetailPage>()).BindingContext;
        var shownBefore = DRALADEX.Host.HostAlerts.Shown.Count;

        await app.Platform.MainThread.InvokeOnMainThreadAsync(() => detail.SubmitRatingCommand.ExecuteAsync(Rating.ThumbsUp));

        await TelecareSteps.AlertAsync(shownBefore, "HttpErrorMessages_HttpRequestError_Title");
        Assert.False(gone.IsRated);
        await app.WaitForPageAsync<HearingLessonDetailPage>();
        await TelecareSteps.BackHomeAsync(app);
    }
}
