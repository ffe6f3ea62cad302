using System.Net.Http.Json;
using System.Text.Json.Nodes;
using Component.Contracts;
using Component.Core.Navigation;
using Component.Telecare.Chat.Maui.CustomControls;
using Component.Telecare.Chat.Maui.Views;
using Component.Telecare.Chat.Models.ChatElement;
using Component.Telecare.Chat.ViewModels;
using Component.Telecare.Core.Abstractions.Models;
using DRALADEX.Maui.Tests;
using Maui.Essentials.Host;
using Microsoft.Maui.ApplicationModel;
using Telecare.Tests;

namespace Component.Telecare.Chat.Maui.Tests;

[Collection(nameof(StartedApp))]
public class ChatViewsTests(StartedApp app)
{
    private static T Find<T>(Element page, string automationId) where T : VisualElement =>
        page.GetVisualTreeDescendants().OfType<T>().Single(element => element.AutomationId == automationId);

    private static void Tap(View view)
    {
        var tap = (TapGestureRecognizer)view.GestureRecognizers.Single();
        tap.Command.Execute(tap.CommandParameter);
    }

    private static object Resource(string key) => Application.Current.Resources[key];

    [Fact]
    public async Task ChatPage_ShowsTheProfessionalAndEachMessageInItsTemplate_SendsTheTypedText_AndOpensTheInfoPage()
    {
        await TelecareSteps.ConnectAsync(app);
        var patient = await TelecareSteps.PatientUuidAsync();
        await BackendAdmin.PostAsync<JsonObject>($"/admin/patients/{patient}/equalizer-settings", new { Message = "Try these settings.", ProgramSlot = 0, Valid = true });

        await app.Platform.NavigateAsync(NavigationPaths.AudiologistView);
        var page = await app.WaitForPageAsync<AudiologistView>();
        var chat = (AudiologistViewModel)page.BindingContext;
        await StartedApp.WaitAsync(() => Task.FromResult(chat.History.OfType<FourBandEqualizerChatElement>().Any()));

        await app.Platform.MainThread.InvokeOnMainThreadAsync(async () =>
        {
            Assert.Equal(TelecareSteps.Text("AudiologistPage_Title"), page.Title);
            Assert.Equal("Maren Holt", Find<Label>(page, "TA-HcpName").Text);
            var history = page.GetVisualTreeDescendants().OfType<CollectionView>().Single();
            ControlTemplate TemplateOf(object element)
            {
                var item = (Grid)history.ItemTemplate.CreateContent();
                item.BindingContext = element;
                return ((TemplatedView)item.Children.Single()).ControlTemplate;
            }

            Assert.Same(Resource("TextChatElementRemoteTemplate"), TemplateOf(chat.History.First(element => element.GetType() == typeof(TextChatElement))));
            Assert.Same(Resource("FourBandEqChatElementTemplate"), TemplateOf(chat.History.OfType<FourBandEqualizerChatElement>().First()));

            var input = page.GetVisualTreeDescendants().OfType<ChatInput>().Single();
            Find<Entry>(input, "TA-ChatInputEntry").Text = "Typed on the chat page.";
            Assert.Equal("Typed on the chat page.", chat.InputMessage);
            Find<Button>(input, "TA-ChatInputSend").SendClicked();
            await chat.SendMessageCommand.ExecutionTask!;

            Assert.Equal(string.Empty, chat.InputMessage);
            Assert.Same(Resource("TextChatElementLocalTemplate"), TemplateOf(chat.History.Last()));
        });
        var sent = await BackendAdmin.WaitForStoredAsync(store => store["Patients"][0]["ChatMessages"].AsArray().LastOrDefault(message => (string)message["Message"] == "Typed on the chat page."));
        Assert.Equal("Text", (string)sent["MessageType"]);

        await app.Platform.MainThread.InvokeOnMainThreadAsync(() => Tap(page.GetVisualTreeDescendants().OfType<Label>().Single(label => label.Text == "\uE117")));
        var info = (AudiologistInfoViewModel)(await app.WaitForPageAsync<AudiologistInfoView>()).BindingContext;
        Assert.Equal("praxis@hoerstudio-holt.example", info.HcpEmailAddress);

        await TelecareSteps.BackHomeAsync(app);
    }

    [Fact]
    public async Task InfoPage_ShowsTheProfessionalsDetails_TodayHighlighted_AndItsContactsOpenTheirApps()
    {
        var launcher = (HostLauncher)TelecareSteps.Resolve<ILauncher>();
        var today = DateTime.Now.DayOfWeek;
        var otherDay = (DayOfWeek)(((int)today + 1) % 7);
        var hcp = new HcpInformation
        {
            HcpName = "Maren Holt", PhoneNumber = "+49 40 1234567", Email = "praxis@example.org", PracticeAddress = "Lindenweg 12",
            OpeningHours = new Dictionary<string, List<Slot>>
            {
                [today.ToString()] = [new Slot { Opening = "09:00:00", Closing = "12:00:00" }],
                [otherDay.ToString()] = [new Slot { Opening = "10:00:00", Closing = "11:00:00" }],
            },
        };
        launcher.Install("mailto");
        try
        {
            await app.Platform.MainThread.InvokeOnMainThreadAsync(() =>
                TelecareSteps.Resolve<INavigationService>().NavigateAsync(NavigationPaths.AudiologistInfoView, new NavigationParameters { { "HcpInformation", hcp } }));
            var page = await app.WaitForPageAsync<AudiologistInfoView>();
            var info = (AudiologistInfoViewModel)page.BindingContext;

            await app.Platform.MainThread.InvokeOnMainThreadAsync(() =>
            {
                Assert.Equal("+49 40 1234567", Find<Label>(page, "TA-HcpPhoneNumber").Text);
                Assert.False(Find<Label>(page, "TA-HcpWebsite").IsVisible);
                Tap(Find<Label>(page, "TA-HcpEmailAddress"));

                var hours = Find<CollectionView>(page, "TA-AudiologistListView");
                var selector = (DataTemplateSelector)hours.ItemTemplate;
                Assert.Same(Resource("HighlightedOpeningHoursTemplate"), selector.SelectTemplate(info.AudiologistOpeningHoursList.Single(day => day.Day == today), hours));
                Assert.Same(Resource("OpeningHoursTemplate"), selector.SelectTemplate(info.AudiologistOpeningHoursList.Single(day => day.Day == otherDay), hours));

                info.HcpWebsite = "https://hoerstudio-holt.example";
                Assert.True(Find<Label>(page, "TA-HcpWebsite").IsVisible);
                Tap(Find<Label>(page, "TA-websiteIcon"));
            });

            await StartedApp.WaitAsync(() => Task.FromResult(launcher.Opened.Count > 0 && launcher.Opened[^1] == new Uri("https://hoerstudio-holt.example")));
            Assert.Equal(new Uri("mailto:praxis@example.org"), launcher.Opened[^2]);
        }
        finally
        {
            launcher.Uninstall("mailto");
        }

        await TelecareSteps.BackHomeAsync(app);
    }
}
