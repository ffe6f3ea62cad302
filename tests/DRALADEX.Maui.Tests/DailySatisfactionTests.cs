using System.Text.Json;
using System.Text.Json.Nodes;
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
        await TelecareConnection.ConnectAsync(app);
        var patient = await TelecareConnection.PatientUuidAsync(app);
        var store = JsonNode.Parse(await BackendAdmin.Client.GetStringAsync("/admin/store"));
        var questions = store["DailySatisfactionQuestions"].Deserialize<List<DailySatisfactionQuestion>>();
        var answered = store["Patients"].AsArray().Single(entry => (string)entry["PatientUuid"] == patient)["SatisfactionRatings"]?.AsArray().Count ?? 0;
        var localData = BasicLocator.CurrentBasic.Resolve<IDailySatisfactionLocalDataManager>();
        var rating = (await localData.Get()).Rating;

        var parameters = new NavigationParameters
        {
            { "DailySatisfactionRating", Rating.Unhappy },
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
        await app.Platform.MainThread.InvokeOnMainThreadAsync(() =>
        {
            questionnaire.SelectItemCommand.Execute(last);
            return questionnaire.FinishCommand.ExecuteAsync(null);
        });

        var stored = await BackendAdmin.WaitForStoredAsync(data =>
            data["Patients"].AsArray().Single(entry => (string)entry["PatientUuid"] == patient)["SatisfactionRatings"]?.AsArray().Skip(answered).FirstOrDefault());
        Assert.Equal(
            new[] { (questions[0].QuestionId, first.OptionId), (questions[1].QuestionId, last.OptionId) },
            stored["QuestionAnswerResponses"].AsArray().Select(answer => ((int)answer["QuestionId"], (int)answer["OptionId"])));
        Assert.Equal((int)Rating.Unhappy, (int)stored["SatisfactionRating"]);
        await app.WaitForPageAsync<Views.Home.HomePage>();
        Assert.Equal(Rating.Unhappy, (await localData.Get()).Rating);

        var settings = await localData.Get();
        settings.Rating = rating;
        await localData.Set(settings);
    }
}
