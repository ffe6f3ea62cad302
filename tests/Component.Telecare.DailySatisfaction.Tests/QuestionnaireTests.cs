using System.Net;
using Component.Contracts;
using Component.Contracts.Models;
using Component.Core.Navigation;
using Component.Http.Abstractions;
using Component.Http.Services;
using Component.Http.Services.Contracts;
using Component.Http.Services.HttpManager;
using Component.Telecare.Core.Abstractions;
using Component.Telecare.Core.Abstractions.Models;
using Component.Telecare.Core.Services;
using Component.Telecare.DailySatisfaction.Models;
using Component.Telecare.DailySatisfaction.Services.Interfaces;
using Component.Telecare.DailySatisfaction.ViewModels;
using Microsoft.Extensions.DependencyInjection;
using NSubstitute;
using SQLite;
using Telecare.Tests;

namespace Component.Telecare.DailySatisfaction.Tests;

public sealed class QuestionnaireTests : IDisposable
{
    private const string RatingPath = "/api/app/daily-satisfaction/rating";

    private readonly string _databaseFile = Path.GetTempFileName();
    private readonly SQLiteAsyncConnection _database;
    private readonly RecordingHandler _backend = new();
    private readonly List<Dialog> _dialogs = new();
    private readonly TaskCompletionSource _closed = new();
    private readonly IInternetConnectivityWatchdog _watchdog = Substitute.For<IInternetConnectivityWatchdog>();
    private readonly ServiceProvider _services;
    private readonly DailySatisfactionQuestionnaireViewModel _questionnaire;

    public QuestionnaireTests()
    {
        _database = new SQLiteAsyncConnection(_databaseFile);
        var configuration = Substitute.For<IConfigurationService>();
        configuration.GetConfiguration(GlobalConfigurationKeys.Environment).Returns(Contracts.Models.Environment.Production);
        var localization = Substitute.For<ILocalizationService>();
        localization.GetLocalizedString(Arg.Any<string>()).Returns(call => call.Arg<string>());
        var dialogs = Substitute.For<IDialogService>();
        dialogs.CreateDialog().Returns(_ => new DialogBuilder());
        dialogs.ShowDialog(Arg.Do<Dialog>(_dialogs.Add)).Returns(true);
        var uiThread = Substitute.For<IUiThreadService>();
        uiThread.ExecuteOnUiThread(Arg.Do<Action>(action => action())).Returns(Task.CompletedTask);
        var navigation = Substitute.For<INavigationService>();
        navigation.When(service => service.GoBackAsync()).Do(_ => _closed.TrySetResult());
        var authentication = Substitute.For<IAuthenticationService>();
        authentication.GetToken("Telecare").Returns(new AuthenticationToken { Token = "t1" });
        _watchdog.IsInternetConnected().Returns(true);

        var services = new ServiceCollection().AddLogging();
        Startup.ConfigureServices(services);
        services.AddSingleton(_database);
        services.AddSingleton<IHttpManager>(new HttpManager(new HttpClient(_backend)));
        services.AddSingleton<ISerializationService, SerializationService>();
        services.AddSingleton(configuration).AddSingleton(localization).AddSingleton(dialogs).AddSingleton(uiThread).AddSingleton(navigation)
            .AddSingleton(authentication).AddSingleton(_watchdog).AddSingleton(Substitute.For<ICorrelationService>());
        _services = services.BuildServiceProvider();
        Startup.Configure(_services);
        _questionnaire = _services.GetRequiredService<DailySatisfactionQuestionnaireViewModel>();
    }

    public void Dispose()
    {
        _database.CloseAsync().Wait();
        File.Delete(_databaseFile);
    }

    private static Models.DailySatisfaction TwoQuestions() => new()
    {
        InitialQuestionId = 1,
        Questions =
        {
            new DailySatisfactionQuestion { QuestionId = 1, QuestionTitle = "How was today?", Options = { new() { OptionId = 11, OptionTitle = "Noisy", NextQuestionId = 2 } } },
            new DailySatisfactionQuestion { QuestionId = 2, QuestionTitle = "Where?", Options = { new() { OptionId = 21, OptionTitle = "Restaurant" }, new() { OptionId = 22, OptionTitle = "Street" } } }
        }
    };

    private async Task AnswerBothQuestions()
    {
        await _questionnaire.OnNavigatedTo(new NavigationParameters { { "DailySatisfactionRating", Rating.Neutral }, { "DailySatisfaction", TwoQuestions() } });
        Assert.False(_questionnaire.FinishCommand.CanExecute(null));
        _questionnaire.SelectItemCommand.Execute(_questionnaire.QuestionnaireList[0]);
        Assert.True(_questionnaire.FinishCommand.CanExecute(null));
        await _questionnaire.FinishCommand.ExecuteAsync(null);
        Assert.Equal("Where?", _questionnaire.QuestionText);
        Assert.False(_questionnaire.FinishCommand.CanExecute(null));
        _questionnaire.SelectItemCommand.Execute(_questionnaire.QuestionnaireList[1]);
        Assert.Equal(LocalizationKeys.DailySatisfactionQuestionnaireFinishButtonTitle, _questionnaire.OptionsButtonText);
        await _questionnaire.FinishCommand.ExecuteAsync(null);
    }

    private async Task<Rating> StoredRating() => (await _services.GetRequiredService<IDailySatisfactionLocalDataManager>().Get()).Rating;

    [Fact]
    public async Task AnswersArePostedAndTheRatingIsKept()
    {
        _backend.Replies[RatingPath] = (HttpStatusCode.OK, "");

        await AnswerBothQuestions();
        await _closed.Task.WaitAsync(TimeSpan.FromSeconds(10));

        var post = _backend.Requests.Single();
        Assert.Equal("https://api.remote-tuning.example" + RatingPath, post.Uri.ToString());
        Assert.Equal("Bearer t1", post.Authorization);
        Assert.Equal("{\"SatisfactionRating\":2,\"QuestionAnswerResponses\":[{\"QuestionId\":1,\"OptionId\":11},{\"QuestionId\":2,\"OptionId\":22}]}", post.Body);
        Assert.Equal(PopupType.Success, _dialogs.Single().PopupType);
        Assert.Equal(Rating.Neutral, await StoredRating());
    }

    [Theory]
    [InlineData(HttpStatusCode.InternalServerError, "HttpErrorMessages_InternalServerError_Title")]
    [InlineData(HttpStatusCode.Unauthorized, "HttpErrorMessages_UnauthorizedRequest_Title")]
    [InlineData(HttpStatusCode.NotFound, "HttpErrorMessages_HttpRequestError_Title")]
    public async Task ARefusedRatingShowsItsErrorAndIsNotKept(HttpStatusCode status, string title)
    {
        _backend.Replies[RatingPath] = (status, "");

        await AnswerBothQuestions();
        await _closed.Task.WaitAsync(TimeSpan.FromSeconds(10));

        Assert.Equal((PopupType.FailureWithDismiss, title), (_dialogs.Single().PopupType, _dialogs.Single().Title));
        Assert.Equal(Rating.None, await StoredRating());
    }

    [Fact]
    public async Task OfflineNothingIsPostedAndThePageStays()
    {
        _watchdog.IsInternetConnected().Returns(false);

        await AnswerBothQuestions();

        Assert.Empty(_backend.Requests);
        Assert.Equal("HttpErrorMessages_ShowNoInternetConnection_Title", _dialogs.Single().Title);
        Assert.False(_closed.Task.IsCompleted);
    }
}
