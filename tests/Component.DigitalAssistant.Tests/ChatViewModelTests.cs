using Component.DigitalAssistant.Chat.ChatElements;
using Component.DigitalAssistant.Facade;
using Component.DigitalAssistant.Models;
using Component.DigitalAssistant.ViewModel.BriviviaAssistant;
using Component.DigitalAssistant.ViewModel.EvvidorAssist;

namespace Component.DigitalAssistant.Tests;

[Collection(SimulatedHearingSystemCollection.Name)]
public class ChatViewModelTests
{
    private readonly SimulatedHearingSystem _simulation;

    public ChatViewModelTests(SimulatedHearingSystem simulation)
    {
        _simulation = simulation;
    }

    private DigitalAssistantApp Start(bool isEvvidor)
    {
        var app = new DigitalAssistantApp(_simulation, isEvvidor);
        app.Configuration["DigitalAssistant.LeftHiTypeUri"] = "hi://left";
        app.Configuration["DigitalAssistant.RightHiTypeUri"] = "hi://right";
        return app;
    }

    [Fact]
    public async Task Chat_TheViewScrollsToNewMessages_NotOnRemovals_AndToTheEndWhenTheChatIsResumed()
    {
        var app = Start(isEvvidor: false);
        var viewModel = app.Get<DigitalAssistantViewModel>();
        var updates = new List<bool>();
        viewModel.ViewUpdateRequested += updates.Add;
        var facade = app.Get<IDigitalAssistantFacade>();

        await facade.NavigatedTo();
        Assert.Contains(true, updates);
        Assert.Contains(false, updates);

        updates.Clear();
        await facade.NavigatedTo();
        Assert.Equal(new[] { true }, updates);
    }

    [Fact]
    public async Task Wizard_TakesTheStyleOfTheDialogsNode()
    {
        var app = Start(isEvvidor: true);
        var graph = DigitalAssistantApp.Graph();
        graph.DialogRoot.Children[0].State[NodeProcessor.DigitalAssistantNodeProcessor.StyleKey] = ChatStyles.OptionStyle;
        app.Backend = () => graph;
        var viewModel = app.Get<EvvidorAssistantViewModel>();
        var updates = new List<bool>();
        viewModel.ViewUpdateRequested += updates.Add;
        Assert.Equal(ChatStyles.MainStyle, viewModel.ChatStyle);

        await app.Get<IDigitalAssistantFacade>().NavigatedTo();

        Assert.Equal(ChatStyles.OptionStyle, viewModel.ChatStyle);
        Assert.Contains(app.Get<IDigitalAssistantFacade>().ChatElementsInHistory.OfType<TextChatElement>(), t => t.Text == "What bothers you?");
        Assert.NotEmpty(updates);
    }
}
