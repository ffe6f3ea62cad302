using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Nodes;
using Component.Contracts;
using Component.Core.Navigation;
using Component.Telecare.DailySatisfaction.Maui.Views;
using Component.Telecare.DailySatisfaction.Models;
using Component.Telecare.DailySatisfaction.Services.Interfaces;
using Component.Telecare.DailySatisfaction.ViewModels;
using DRALADEX.Maui.Tests;
using Telecare.Tests;

namespace Component.Telecare.DailySatisfaction.Tests;

/// <summary>
/// The questionnaire of an app that holds no Telecare token (no test here connects it): the stand-in refuses its rating.
/// </summary>
[Collection(nameof(StartedApp))]
public class QuestionnaireTests(StartedApp app)
{
    private static async Task<int> StoredRatingsAsync() =>
        (await BackendAdmin.Client.GetFromJsonAsync<JsonObject>("/admin/store"))["Patients"].AsArray().Sum(patient => patient["SatisfactionRatings"]?.AsArray().Count ?? 0);

    private async Task<DailySatisfactionQuestionnaireViewModel> AnswerBothQuestionsAsync()
    {
        var store = await BackendAdmin.Client.GetFromJsonAsync<JsonObject>("/admin/store");
        var questions = store["DailySatisfactionQuestions"].Deserialize<List<DailySatisfactionQuestion>>();
        var parameters = new NavigationParameters
        {
            { "DailySatisfactionRating", Rating.Neutral },
            { "DailySatisfaction", new Models.DailySatisfaction { InitialQuestionId = questions[0].QuestionId, Questions = questions } }
        };
        await app.Platform.MainThread.InvokeOnMainThreadAsync(() => TelecareSteps.Resolve<INavigationService>().NavigateAsync(NavigationPaths.DailySatisfactionQuestionnaire, parameters));
        var questionnaire = (DailySatisfactionQuestionnaireViewModel)(await app.WaitForPageAsync<DailySatisfactionQuestionnairePage>()).BindingContext;
        await StartedApp.WaitAsync(() => Task.FromResult(questionnaire.QuestionText == questions[0].QuestionTitle));

        await app.Platform.MainThread.InvokeOnMainThreadAsync(async () =>
        {
            Assert.False(questionnaire.FinishCommand.CanExecute(null));
            questionnaire.SelectItemCommand.Execute(questionnaire.QuestionnaireList.First(option => option.NextQuestionId == questions[1].QuestionId));
            Assert.True(questionnaire.FinishCommand.CanExecute(null));
            await questionnaire.FinishCommand.ExecuteAsync(null);
            Assert.Equal(questions[1].QuestionTitle, questionnaire.QuestionText);
            Assert.False(questionnaire.FinishCommand.CanExecute(null));
            questionnaire.SelectItemCommand.Execute(questionnaire.QuestionnaireList.Last());
            Assert.Equal(TelecareSteps.Text(LocalizationKeys.DailySatisfactionQuestionnaireFinishButtonTitle), questionnaire.OptionsButtonText);
            await questionnaire.FinishCommand.ExecuteAsync(null);
        });
        return questionnaire;
    }

    [Fact]
    public async Task ARatingTheServerRefuses_ShowsItsError_IsNotKept_AndThePageCloses()
    {
        var localData = TelecareSteps.Resolve<IDailySatisfactionLocalDataManager>();
        var rating = (await localData.Get()).Rating;
        var stored = await StoredRatingsAsync();
        var shownBefore = DRALADEX.Host.HostAlerts.Shown.Count;

        await AnswerBothQuestionsAsync();

        await TelecareSteps.AlertAsync(shownBefore, "HttpErrorMessages_UnauthorizedRequest_Title");
        await app.WaitForPageAsync<DRALADEX.Maui.Views.Home.HomePage>();
        Assert.Equal(rating, (await localData.Get()).Rating);
        Assert.Equal(stored, await StoredRatingsAsync());
    }

    [Fact]
    public async Task Offline_NothingIsPosted_AndThePageStays()
    {
        var stored = await StoredRatingsAsync();
        var shownBefore = DRALADEX.Host.HostAlerts.Shown.Count;
        await TelecareSteps.OfflineAsync(async () =>
        {
            await AnswerBothQuestionsAsync();
            await TelecareSteps.AlertAsync(shownBefore, LocalizationKeys.HttpErrorMessagesShowNoInternetConnectionTitle);
        });

        Assert.IsType<DailySatisfactionQuestionnairePage>(await app.Platform.ShownPageAsync());
        Assert.Equal(stored, await StoredRatingsAsync());

        await TelecareSteps.BackHomeAsync(app);
    }
}
