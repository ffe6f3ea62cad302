using DRALADEX.Core.DebugPages.Models;
using DRALADEX.DebugPages.Contracts;
using DRALADEX.Maui.Tests;
using RENBEVIA.Foundation.Locator.Basic;

namespace DRALADEX.Tests;

/// <summary>
/// The started app's debug menu items.
/// </summary>
[Collection(nameof(StartedApp))]
public class DebugMenuTests(StartedApp app)
{
    [Fact]
    public async Task DebugViewItemService_KeepsTheFirstItemOfATitle_AndHidesRiskRelevantItemsUnlessAsked()
    {
        await app.WaitForPageAsync<DRALADEX.Maui.Views.Home.HomePage>();
        var service = BasicLocator.CurrentBasic.Resolve<IDebugViewItemService>();
        var logs = service.Options.Single(item => item.Title == "Logs");
        var risky = $"Risky {Guid.NewGuid():N}";
        var shown = service.ShowRiskRelevantDebugViewItems;

        service.RegisterDebugViewItem(DebugViewItem.From("Logs", () => Task.CompletedTask));
        service.RegisterDebugViewItem(DebugViewItem.From(risky, true, () => Task.CompletedTask));

        try
        {
            Assert.Same(logs, service.Options.Single(item => item.Title == "Logs"));
            service.ShowRiskRelevantDebugViewItems = false;
            Assert.DoesNotContain(service.Options, item => item.Title == risky);
            service.ShowRiskRelevantDebugViewItems = true;
            Assert.Contains(service.Options, item => item.Title == risky);
        }
        finally
        {
            service.ShowRiskRelevantDebugViewItems = shown;
        }
    }
}
