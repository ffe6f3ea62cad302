using System.Text.Json.Nodes;
using Component.Telecare.Lessons;
using Component.Telecare.Lessons.MAUI.Views;
using Component.Telecare.Lessons.Models;
using Component.Telecare.Lessons.ViewModels;

namespace DRALADEX.Maui.Tests;

/// <summary>
/// The hearing lessons of the started app against the backend stand-in.
/// </summary>
[Collection(nameof(StartedApp))]
public class TelecareLessonsTests(StartedApp app)
{
    [Fact]
    public async Task ALessonFromTheServerIsOpenedAndItsRatingStoredOnTheServer()
    {
        await TelecareConnection.ConnectAsync(app);

        await app.Platform.NavigateAsync(NavigationPaths.HearingLessons);
        var lessons = (HearingLessonsViewModel)(await app.WaitForPageAsync<HearingLessonsPage>()).BindingContext;
        await StartedApp.WaitAsync(() => Task.FromResult(lessons.CurrentHearingLessons?.Any() == true));
        var lesson = lessons.CurrentHearingLessons.First();
        Assert.Equal("Dinner with friends", lesson.Title);

        await app.Platform.MainThread.InvokeOnMainThreadAsync(() => lessons.HearingLessonTappedCommand.Execute(lesson));
        var detail = (HearingLessonDetailsViewModel)(await app.WaitForPageAsync<HearingLessonDetailPage>()).BindingContext;
        await app.Platform.MainThread.InvokeOnMainThreadAsync(() => detail.SubmitRatingCommand.ExecuteAsync(Rating.ThumbsUp));

        await app.WaitForPageAsync<HearingLessonsPage>();
        var store = JsonNode.Parse(await BackendAdmin.Client.GetStringAsync("/admin/store"));
        var rating = store["Patients"][0]["LessonRatings"].AsArray().Last();
        Assert.Equal(lesson.LessonId, (int)rating["LessonId"]);
        Assert.Equal((int)Rating.ThumbsUp, (int)rating["Rating"]);
        Assert.True(lesson.IsRated);

        await TelecareConnection.BackHomeAsync(app);
    }
}
