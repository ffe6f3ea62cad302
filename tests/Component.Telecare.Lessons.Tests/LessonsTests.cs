using System.Net;
using Component.Branding.Abstractions;
using Component.Branding.Abstractions.ColorPalette;
using Component.Branding.Maui.Tests;
using Component.Contracts;
using Component.Contracts.Models;
using Component.Core.MAUI.Services;
using Component.Core.Navigation;
using Component.Http.Abstractions;
using Component.Http.Services.Contracts;
using Component.Http.Services.HttpManager;
using Component.Telecare.Core.Abstractions;
using Component.Telecare.Core.Abstractions.Models;
using Component.Telecare.Core.Services;
using Component.Telecare.Lessons.MAUI.Views;
using Component.Telecare.Lessons.Models;
using Component.Telecare.Lessons.ViewModels;
using Microsoft.Extensions.DependencyInjection;
using NSubstitute;
using SQLite;
using Telecare.Tests;
using IBrandingService = Component.Branding.Abstractions.IBrandingService;

namespace Component.Telecare.Lessons.Tests;

public sealed class LessonsTests : IDisposable
{
    private const string LessonsPath = "/api/app/hearing-lessons";
    private const string LessonsJson = "[" +
        "{\"LessonId\":2,\"IsRated\":false,\"Title\":\"Dinner\",\"LessonCategory\":{\"CategoryName\":0,\"Title\":\"Group\",\"Description\":\"In company\"}}," +
        "{\"LessonId\":1,\"IsRated\":true,\"Title\":\"Meeting\",\"LessonCategory\":{\"CategoryName\":0,\"Title\":\"Group\",\"Description\":\"In company\"}}," +
        "{\"LessonId\":3,\"IsRated\":false,\"Title\":\"Running\",\"LessonCategory\":{\"CategoryName\":3,\"Title\":\"Lifestyle\",\"Description\":\"On the move\"}}]";

    private readonly string _databaseFile = Path.GetTempFileName();
    private readonly SQLiteAsyncConnection _database;
    private readonly RecordingHandler _backend = new();
    private readonly InMemoryConfigurationService _configuration = new();
    private readonly List<Dialog> _dialogs = new();
    private readonly IInternetConnectivityWatchdog _watchdog = Substitute.For<IInternetConnectivityWatchdog>();
    private readonly IAudiologistRepository _audiologist = Substitute.For<IAudiologistRepository>();
    private readonly IActivityLoaderService _loader = Substitute.For<IActivityLoaderService>();
    private readonly INavigationService _navigation = Substitute.For<INavigationService>();
    private readonly IBrandingService _branding = Substitute.For<IBrandingService>();
    private readonly ServiceProvider _services;

    public LessonsTests()
    {
        _database = new SQLiteAsyncConnection(_databaseFile);
        var localization = Substitute.For<ILocalizationService>();
        localization.GetLocalizedString(Arg.Any<string>()).Returns(call => call.Arg<string>());
        var dialogs = Substitute.For<IDialogService>();
        dialogs.CreateDialog().Returns(_ => new DialogBuilder());
        dialogs.ShowDialog(Arg.Do<Dialog>(_dialogs.Add)).Returns(true);
        var uiThread = Substitute.For<IUiThreadService>();
        uiThread.ExecuteOnUiThread(Arg.Do<Action>(action => action())).Returns(Task.CompletedTask);
        var authentication = Substitute.For<IAuthenticationService>();
        authentication.GetToken("Telecare").Returns(new AuthenticationToken { Token = "t1" });
        _watchdog.IsInternetConnected().Returns(true);
        _audiologist.GetAsync().Returns(new HcpInformationWrapper { HcpInformation = new HcpInformation { IsTelecareLessonActivated = true } });
        _backend.Replies[LessonsPath] = (HttpStatusCode.OK, LessonsJson);

        var services = new ServiceCollection().AddLogging();
        MAUI.Startup.ConfigureServices(services);
        services.AddSingleton(_database);
        services.AddSingleton<IDatabaseStorageService, Component.Core.Services.DatabaseStorageService>();
        services.AddSingleton<IHttpManager>(new HttpManager(new HttpClient(_backend)));
        services.AddSingleton<IConfigurationService>(_configuration);
        services.AddSingleton<IViewRepository, ViewRepository>();
        services.AddSingleton<IColorMapper, Branding.Maui.Service.ColorMapper>();
        services.AddSingleton(localization).AddSingleton(dialogs).AddSingleton(uiThread).AddSingleton(authentication).AddSingleton(_watchdog)
            .AddSingleton(_audiologist).AddSingleton(_loader).AddSingleton(_navigation).AddSingleton(_branding)
            .AddSingleton(Substitute.For<ICorrelationService>()).AddSingleton(Substitute.For<IApplicationLifecycle>());
        _services = services.BuildServiceProvider();
        MAUI.Startup.Configure(_services);
    }

    public void Dispose()
    {
        _database.CloseAsync().Wait();
        File.Delete(_databaseFile);
    }

    private async Task<HearingLessonsViewModel> OpenLessons()
    {
        var lessons = _services.GetRequiredService<HearingLessonsViewModel>();
        await lessons.OnNavigatedTo(new NavigationParameters());
        return lessons;
    }

    [Fact]
    public async Task LessonsLoadByTabWithProgressAndOpenOnTap()
    {
        await _configuration.SetConfiguration(ConfigurationKeys.IsLessonRestarted, true);

        var lessons = await OpenLessons();

        Assert.Equal(new[] { "Meeting", "Dinner" }, lessons.CurrentHearingLessons.Select(lesson => lesson.Title));
        Assert.Equal("In company", lessons.CurrentHearingLessonGroup.Description);
        Assert.Equal(33, lessons.CircularProgressChartViewModel.CurrentProgress);
        Assert.False(await _configuration.GetConfiguration(ConfigurationKeys.IsLessonRestarted));
        Assert.Equal("Bearer t1", _backend.Requests.Single().Authorization);
        await _loader.Received().HideLoader();

        lessons.TabItemTappedCommand.Execute(GroupType.Lifestyle);
        Assert.Equal(new[] { "Running" }, lessons.CurrentHearingLessons.Select(lesson => lesson.Title));
        Assert.Equal(new[] { false, false, false, true }, lessons.HearingLessonGroups.Select(group => group.IsSelected));

        lessons.HearingLessonTappedCommand.Execute(lessons.CurrentHearingLessons[0]);
        await _navigation.Received().NavigateAsync(NavigationPaths.LessonDetails, Arg.Is<INavigationParameters>(parameters => parameters.GetValue<HearingLessonDetail>("HearingLessonDetails").LessonId == 3));
    }

    [Fact]
    public async Task ARestartPushReloadsTheOpenPage()
    {
        await OpenLessons();

        await _configuration.SetConfiguration(ConfigurationKeys.IsLessonRestarted, true);

        Assert.Equal(2, _backend.Requests.Count);
    }

    [Fact]
    public async Task OfflineOrOnAFailedFetchTheStoredLessonsShow()
    {
        await OpenLessons();
        _backend.Replies[LessonsPath] = (HttpStatusCode.InternalServerError, "");
        var failed = await OpenLessons();
        _watchdog.IsInternetConnected().Returns(false);
        var offline = await OpenLessons();

        Assert.Equal("HttpErrorMessages_InternalServerError_Title", _dialogs.Single().Title);
        Assert.Equal(2, _backend.Requests.Count);
        Assert.Equal(2, failed.CurrentHearingLessons.Count);
        Assert.Equal(2, offline.CurrentHearingLessons.Count);
    }

    [Fact]
    public async Task DisabledLessonsAreNotFetched()
    {
        _audiologist.GetAsync().Returns(new HcpInformationWrapper { HcpInformation = new HcpInformation() });

        var lessons = await OpenLessons();

        Assert.False(lessons.LessonsEnabled);
        Assert.Empty(_backend.Requests);
    }

    [Theory]
    [InlineData(HttpStatusCode.OK, true, null)]
    [InlineData(HttpStatusCode.BadRequest, false, "HttpErrorMessages_BadRequest_Title")]
    public async Task ARatingIsPostedAndMarksTheLesson(HttpStatusCode status, bool rated, string errorTitle)
    {
        var list = await OpenLessons();
        _backend.Replies[LessonsPath + "/rating"] = (status, "");
        _watchdog.IsInternetConnected().Returns(false);
        var detail = _services.GetRequiredService<HearingLessonDetailsViewModel>();
        await detail.OnNavigatedTo(new NavigationParameters { { "HearingLessonDetails", list.CurrentHearingLessons[1] } });

        await detail.SubmitRatingCommand.ExecuteAsync(Rating.ThumbsDown);

        Assert.Equal("{\"LessonId\":2,\"Rating\":1}", _backend.Requests[^1].Body);
        Assert.Equal(rated, detail.HearingLessonDetail.IsRated);
        Assert.Equal(rated ? 67 : 33, (await OpenLessons()).CircularProgressChartViewModel.CurrentProgress);
        await _navigation.Received(rated ? 1 : 0).GoBackAsync();
        Assert.Equal(errorTitle, _dialogs.SingleOrDefault()?.Title);
    }

    [Fact]
    public async Task PagesBuildWithTheBrandColoursAndATabTapSwitchesTheGroup()
    {
        DispatcherProvider.SetCurrent(new InlineDispatcher());
        var application = new Application();
        _branding.GetColorPalette().Returns(new ColorPalette { BrandPalette = new BrandPalette { PrimaryBase = System.Drawing.Color.FromArgb(255, 4, 5, 6) } });
        await MAUI.Startup.LoadResources();
        var views = _services.GetRequiredService<IViewRepository>();

        var page = await views.Retrieve<HearingLessonsPage>(NavigationPaths.HearingLessons);
        await ((HearingLessonsViewModel)page.BindingContext).OnNavigatedTo(new NavigationParameters());
        var tabs = (CollectionView)((Border)((Grid)((Grid)page.Content).Children[0]).Children[2]).Content.GetVisualTreeDescendants().OfType<CollectionView>().Single();
        var lifestyleTab = (View)tabs.ItemTemplate.CreateContent();
        lifestyleTab.Parent = tabs;
        lifestyleTab.BindingContext = ((HearingLessonsViewModel)page.BindingContext).HearingLessonGroups[3];
        var tap = (TapGestureRecognizer)lifestyleTab.GestureRecognizers.Single();
        tap.Command.Execute(tap.CommandParameter);

        Assert.Equal("Running", ((HearingLessonsViewModel)page.BindingContext).CurrentHearingLessons.Single().Title);
        Assert.IsType<HearingLessonDetailPage>(await views.Retrieve<HearingLessonDetailPage>(NavigationPaths.LessonDetails));
        Assert.True(application.Resources.TryGetValue("Lessons.HearingLessonsProgressBarColor", out var progress));
        Assert.Equal(new Color(4, 5, 6), progress);
    }
}
