using System.Globalization;
using System.Net;
using Component.Contracts;
using Component.Core.MAUI.Services;
using Component.Core.Navigation;
using Component.HearingAidSimulation.Tests.App;
using Component.Http.Abstractions;
using Component.Http.Services;
using Component.Http.Services.Contracts;
using Component.Http.Services.HttpManager;
using Component.Telecare.AsyncRemoteFitting.Tests.App;
using Component.Telecare.Chat.Maui.CustomControls;
using Component.Telecare.Chat.Maui.Views;
using Component.Telecare.Chat.Tests.App;
using Component.Telecare.Chat.ViewModels;
using Component.Telecare.Core.Abstractions.Models;
using Microsoft.Extensions.DependencyInjection;
using SQLite;
using Telecare.Tests;
using MauiStartup = Component.Telecare.Chat.Maui.Startup;

namespace Component.Telecare.Chat.Maui.Tests;

public sealed class ChatViewsTests : IDisposable
{
    private const string Messages = "/api/app/chat/messages";

    private readonly string _databasePath = Path.Combine(Path.GetTempPath(), $"chat-views-{Guid.NewGuid()}.db");
    private readonly SQLiteAsyncConnection _connection;
    private readonly ServiceProvider _provider;
    private readonly FakeBackend _backend = new();
    private readonly ChatHost _host = new();
    private readonly Application _application;

    public ChatViewsTests()
    {
        DispatcherProvider.SetCurrent(new InlineDispatcher());
        _application = new Application();
        _connection = new SQLiteAsyncConnection(_databasePath);
        var services = new ServiceCollection().AddLogging();
        MauiStartup.ConfigureServices(services);
        services.AddSingleton(_connection);
        services.AddSingleton<IHttpManager>(new HttpManager(new HttpClient(_backend)));
        services.AddSingleton<ISerializationService, SerializationService>();
        services.AddSingleton<IConfigurationService>(new InMemoryConfigurationService());
        services.AddSingleton<IUiThreadService, ImmediateUiThreadService>();
        services.AddSingleton<Microsoft.Maui.Devices.IDeviceInfo>(new global::Maui.Essentials.Host.HostDeviceInfo());
        services.AddSingleton<IViewRepository, ViewRepository>();
        services.AddSingleton<Branding.Abstractions.IColorMapper, Branding.Maui.Service.ColorMapper>();
        foreach (var type in typeof(ChatHost).GetInterfaces())
        {
            services.AddSingleton(type, _host);
        }

        _provider = services.BuildServiceProvider();
        MauiStartup.Configure(_provider);
        MauiStartup.LoadResources().GetAwaiter().GetResult();
    }

    public void Dispose()
    {
        _provider.Dispose();
        _connection.CloseAsync().Wait();
        File.Delete(_databasePath);
    }

    private Task<T> Open<T>(string path) => _provider.GetRequiredService<IViewRepository>().Retrieve<T>(path);

    private static T Find<T>(Element page, string automationId) where T : VisualElement =>
        page.GetVisualTreeDescendants().OfType<T>().Single(element => element.AutomationId == automationId);

    private static void Tap(View view)
    {
        var tap = (TapGestureRecognizer)view.GestureRecognizers.Single();
        tap.Command.Execute(tap.CommandParameter);
    }

    [Fact]
    public async Task ChatPage_ShowsTheProfessionalAndEachMessageInItsTemplate_SendsTheTypedText_AndOpensTheInfoPage()
    {
        _backend.Answers[$"GET {Messages}"] = (HttpStatusCode.OK,
            "[{\"Id\":\"2\",\"Message\":\"tune\",\"CreateDate\":\"2024-01-02T10:00:00Z\",\"MessageType\":\"RemoteTuning\",\"MessageOrigin\":\"PORTAL\",\"ReadOnDate\":\"2024-01-02T11:00:00Z\",\"Payload\":{\"ProgramSlot\":0,\"Setting_uuid\":\"s-1\"}}," +
            "{\"Id\":\"1\",\"Message\":\"hi\",\"CreateDate\":\"2024-01-01T10:00:00Z\",\"MessageType\":\"Text\",\"MessageOrigin\":\"PORTAL\",\"ReadOnDate\":\"2024-01-01T11:00:00Z\",\"Payload\":null}]");
        _backend.Answers[$"POST {Messages}"] = (HttpStatusCode.OK, "{}");
        var page = await Open<AudiologistView>(NavigationPaths.AudiologistView);
        var chat = Assert.IsType<AudiologistViewModel>(page.BindingContext);
        await chat.OnNavigatingTo(null);
        await chat.OnNavigatedTo(null);

        Assert.Equal("[AudiologistPage_Title]", page.Title);
        Assert.Equal("Dr. Ear", Find<Label>(page, "TA-HcpName").Text);
        var history = page.GetVisualTreeDescendants().OfType<CollectionView>().Single();
        ControlTemplate TemplateOf(object element)
        {
            var item = (Grid)history.ItemTemplate.CreateContent();
            item.BindingContext = element;
            return ((TemplatedView)item.Children.Single()).ControlTemplate;
        }

        Assert.Same(_application.Resources["TextChatElementRemoteTemplate"], TemplateOf(chat.History[0]));
        Assert.Same(_application.Resources["FourBandEqChatElementTemplate"], TemplateOf(chat.History[1]));

        var input = page.GetVisualTreeDescendants().OfType<ChatInput>().Single();
        Find<Entry>(input, "TA-ChatInputEntry").Text = "hello";
        Assert.Equal("hello", chat.InputMessage);
        Find<Button>(input, "TA-ChatInputSend").SendClicked();
        await chat.SendMessageCommand.ExecutionTask!;

        Assert.Contains("\"MessageType\":\"Text\"", _backend.Bodies[_backend.Calls.FindIndex(call => call.Method == HttpMethod.Post)]);
        Assert.Equal(string.Empty, chat.InputMessage);
        Assert.Same(_application.Resources["TextChatElementLocalTemplate"], TemplateOf(chat.History.Last()));

        Tap(page.GetVisualTreeDescendants().OfType<Label>().Single(label => label.Text == "\uE117"));
        Assert.Contains($"Navigate {NavigationPaths.AudiologistInfoView}", _host.Log);
    }

    [Fact]
    public async Task InfoPage_ShowsTheProfessionalsDetails_TodayHighlighted_AndItsContactsOpenTheirApps()
    {
        var page = await Open<AudiologistInfoView>(NavigationPaths.AudiologistInfoView);
        var info = Assert.IsType<AudiologistInfoViewModel>(page.BindingContext);
        var today = DateTime.Now.DayOfWeek;
        var otherDay = (DayOfWeek)(((int)today + 1) % 7);
        await info.OnNavigatedTo(new NavigationParameters { { "HcpInformation", new HcpInformation
        {
            HcpName = "Dr. Ear", PhoneNumber = "123", Email = "a@b.c", PracticeAddress = "Main St 1",
            OpeningHours = new Dictionary<string, List<Slot>>
            {
                [today.ToString()] = [new Slot { Opening = "09:00:00", Closing = "12:00:00" }],
                [otherDay.ToString()] = [new Slot { Opening = "10:00:00", Closing = "11:00:00" }],
            },
        } } });

        Assert.Equal("123", Find<Label>(page, "TA-HcpPhoneNumber").Text);
        Assert.False(Find<Label>(page, "TA-HcpWebsite").IsVisible);
        Tap(Find<Label>(page, "TA-imagePhoneIcon"));
        Tap(Find<Label>(page, "TA-HcpEmailAddress"));
        Assert.Equal(new[] { "Dial 123", "Open mailto:a@b.c" }, _host.Log);

        var hours = Find<CollectionView>(page, "TA-AudiologistListView");
        var selector = (DataTemplateSelector)hours.ItemTemplate;
        Assert.Same(_application.Resources["HighlightedOpeningHoursTemplate"], selector.SelectTemplate(info.AudiologistOpeningHoursList.Single(day => day.Day == today), hours));
        Assert.Same(_application.Resources["OpeningHoursTemplate"], selector.SelectTemplate(info.AudiologistOpeningHoursList.Single(day => day.Day == otherDay), hours));

        info.HcpWebsite = "https://ear.example";
        Assert.True(Find<Label>(page, "TA-HcpWebsite").IsVisible);
        Tap(Find<Label>(page, "TA-websiteIcon"));
        Assert.Equal("Open https://ear.example", _host.Log.Last());
    }
}
