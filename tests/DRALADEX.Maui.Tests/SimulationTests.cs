using DRALADEX.Core.DebugPages.ViewModels;
using DRALADEX.Core.DebugPages.Views;
using DRALADEX.Navigation.Contracts;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Bluetooth.Abstractions.Models;
using RENBEVIA.Foundation.Locator.Basic;
using RENBEVIA.Foundation.Shared.Abstractions.Models;
using Component.HearingAidConnection.Abstractions;

namespace DRALADEX.Maui.Tests;

/// <summary>
/// The fake hearing aids of the started app, controlled from their debug pages.
/// </summary>
[Collection(nameof(StartedApp))]
public class SimulationTests(StartedApp app)
{
    [Fact]
    public async Task FakeStreamingPage_SetsTheSourceOfTheConnectedFake_AndItsExtensionReportsTheChange()
    {
        await app.WaitForPageAsync<Views.Home.HomePage>();
        var streaming = BasicLocator.CurrentBasic.Resolve<IBleHearingSystemProvider>().BleHearingSystem.Streaming();
        var changed = new List<Side>();
        streaming.SourceChanged += (_, args) => changed.Add(args.Side);
        await app.Platform.NavigateAsync(DraladexViewPaths.FakeStreamingPage);
        var page = (FakeStreamingViewModel)(await app.WaitForPageAsync<FakeStreamingPage>()).BindingContext;
        await StartedApp.WaitAsync(() => Task.FromResult(!page.IsBusy));

        await app.Platform.MainThread.InvokeOnMainThreadAsync(() =>
        {
            page.CurrentSource = StreamingSource.TV;
            page.SetCurrentSourceCommand.Execute(null);
        });

        await StartedApp.WaitAsync(async () => await streaming.GetSourceAsync(Side.Right) == StreamingSource.TV);
        Assert.Equal(StreamingSource.TV, await streaming.GetSourceAsync(Side.Left));
        Assert.Equal([Side.Left, Side.Right], changed);
        await app.Platform.MainThread.InvokeOnMainThreadAsync(() =>
        {
            page.CurrentSource = StreamingSource.None;
            page.SetCurrentSourceCommand.Execute(null);
        });
        await StartedApp.WaitAsync(async () => await streaming.GetSourceAsync(Side.Right) == StreamingSource.None);
        await app.Platform.MainThread.InvokeOnMainThreadAsync(() => BasicLocator.CurrentBasic.Resolve<Component.Contracts.INavigationService>().GoBackAsync());
        await app.WaitForPageAsync<Views.Home.HomePage>();
    }
}
