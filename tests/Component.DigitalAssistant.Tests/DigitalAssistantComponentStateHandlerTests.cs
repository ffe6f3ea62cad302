using Component.DigitalAssistant.Abstractions.Interfaces;

namespace Component.DigitalAssistant.Tests;

[Collection(SimulatedHearingSystemCollection.Name)]
public class DigitalAssistantComponentStateHandlerTests
{
    private readonly DigitalAssistantApp _app;

    public DigitalAssistantComponentStateHandlerTests(SimulatedHearingSystem simulation)
    {
        _app = new DigitalAssistantApp(simulation);
    }

    [Fact]
    public async Task ConnectedHearingAidsWithAnActiveAssistant_MakeItSupported_AndTellTheApp()
    {
        var stateHandler = _app.Get<IDigitalAssistantComponentStateHandler>();
        var notified = new TaskCompletionSource();
        stateHandler.NotifyDigitalAssistantSupport += (_, _) => notified.TrySetResult();
        Assert.False(await stateHandler.IsDigitalAssistantSupported());

        _app.Connect();
        await notified.Task.WaitAsync(TimeSpan.FromSeconds(30));

        Assert.True(await stateHandler.IsDigitalAssistantSupported());
        Assert.True(await _app.Get<Facade.IDigitalAssistantFacade>().ShouldShowOnboarding());
    }
}
