using System.Text.Json;
using System.Text.Json.Nodes;
using Microsoft.Maui.Networking;
using Component.Contracts;
using Component.Core.Navigation;
using Component.Telecare.DailySatisfaction;
using Component.Telecare.DailySatisfaction.Maui.Views;
using Component.Telecare.DailySatisfaction.Models;
using Component.Telecare.DailySatisfaction.Services.Interfaces;
using Component.Telecare.DailySatisfaction.ViewModels;
using RENBEVIA.Foundation.Locator.Basic;

namespace DRALADEX.Maui.Tests;

/// <summary>
/// The daily satisfaction questionnaire of the started app against the backend stand-in.
/// </summary>
[Collection(nameof(StartedApp))]
public class DailySatisfactionTests(StartedApp app)
{
    [Fact]
    public async Task QuestionsFromTheServerAreAnswered_AndTheAnswersStoredOnTheServer()
    {
        var (stored, given, kept) = await AnswerBothQuestionsAsync(Rating.Unhappy, _ => Task.CompletedTask);

        Assert.Equal(given, stored["QuestionAnswerResponses"].AsArray().Select(answer => ((int)answer["QuestionId"], (int)answer["OptionId"])));
        Assert.Equal((int)Rating.Unhappy, (int)stored["SatisfactionRating"]);
        Assert.Equal(Rating.Unhappy, kept);
    }

    [Fact]
    public async Task FinishTappedAgainAfterAnOfflineTry_PostsEachAnswerOnce()
    {
        var (stored, given, _) = await AnswerBothQuestionsAsync(Rating.Happy, async questionnaire =>
        {
            var connectivity = (global::Maui.Essentials.Host.HostConnectivity)BasicLocator.CurrentBasic.Resolve<IConnectivity>();
            var shown = Host.HostAlerts.Shown.Count;
            connectivity.NetworkAccess = NetworkAccess.None;
            try
            {
                await app.Platform.MainThread.InvokeOnMainThreadAsync(() => questionnaire.FinishCommand.ExecuteAsync(null));
                await StartedApp.WaitAsync(() => Task.FromResult(Host.HostAlerts.Shown.Count > shown));
            }
            finally
            {
                connectivity.NetworkAccess = NetworkAccess.Internet;
            }
        });

        Assert.Equal(given, stored["QuestionAnswerResponses"].AsArray().Select(answer => ((int)answer["QuestionId"], (int)answer["OptionId"])));
    }

    /// <summary>
    /// Connects, opens the questionnaire on the server's questions and answers the first with the option that leads to
    /// the second and the second with its last option, running the steps given before that last Finish. Returns the
    /// rating the server stored, the answers given and the rating the app kept, which is then put back.
    /// </summary>
    private async Task<(JsonNode Stored, (int, int)[] Given, Rating Kept)> AnswerBothQuestionsAsync(Rating rating, Func<DailySatisfactionQuestionnaireViewModel, Task> beforeLastFinish)
    {
        await TelecareConnection.ConnectAsync(app);
        var patient = await TelecareConnection.PatientUuidAsync(app);
        var store = JsonNode.Parse(await BackendAdmin.Client.GetStringAsync("/admin/store"));
        var questions = store["DailySatisfactionQuestions"].Deserialize<List<DailySatisfactionQuestion>>();
        var answered = store["Patients"].AsArray().Single(entry => (string)entry["PatientUuid"] == patient)["SatisfactionRatings"]?.AsArray().Count ?? 0;
        var localData = BasicLocator.CurrentBasic.Resolve<IDailySatisfactionLocalDataManager>();
        var ratingBefore = (await localData.Get()).Rating;

        var parameters = new NavigationParameters
        {
            { "DailySatisfactionRating", rating },
            { "DailySatisfaction", new Component.Telecare.DailySatisfaction.Models.DailySatisfaction { InitialQuestionId = questions[0].QuestionId, Questions = questions } }
        };
        await app.Platform.MainThread.InvokeOnMainThreadAsync(() =>
            BasicLocator.CurrentBasic.Resolve<INavigationService>().NavigateAsync(NavigationPaths.DailySatisfactionQuestionnaire, parameters));
        var questionnaire = (DailySatisfactionQuestionnaireViewModel)(await app.WaitForPageAsync<DailySatisfactionQuestionnairePage>()).BindingContext;
        await StartedApp.WaitAsync(() => Task.FromResult(questionnaire.QuestionText == questions[0].QuestionTitle));
        var first = questionnaire.QuestionnaireList.First(option => option.NextQuestionId == questions[1].QuestionId);
        await app.Platform.MainThread.InvokeOnMainThreadAsync(() =>
        {
            questionnaire.SelectItemCommand.Execute(first);
            return questionnaire.FinishCommand.ExecuteAsync(null);
        });
        Assert.Equal(questions[1].QuestionTitle, questionnaire.QuestionText);
        var last = questionnaire.QuestionnaireList.Last();
        await app.Platform.MainThread.InvokeOnMainThreadAsync(() => questionnaire.SelectItemCommand.Execute(last));
        await beforeLastFinish(questionnaire);
        await app.Platform.MainThread.InvokeOnMainThreadAsync(() => questionnaire.FinishCommand.ExecuteAsync(null));

        var stored = await BackendAdmin.WaitForStoredAsync(data =>
            data["Patients"].AsArray().Single(entry => (string)entry["PatientUuid"] == patient)["SatisfactionRatings"]?.AsArray().Skip(answered).FirstOrDefault());
        await app.WaitForPageAsync<Views.Home.HomePage>();
        var settings = await localData.Get();
        var kept = settings.Rating;
        settings.Rating = ratingBefore;
        await localData.Set(settings);
        return (stored, [(questions[0].QuestionId, first.OptionId), (questions[1].QuestionId, last.OptionId)], kept);
    }
}
