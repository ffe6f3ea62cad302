using Component.Contracts;
using Component.HearingAidConnection.Abstractions;
using Component.RemoteControl.MAUI.Views;
using Component.RemoteControl.Models;
using DRALADEX.Core.DebugPages.ViewModels;
using DRALADEX.Core.DebugPages.Views;
using DRALADEX.Maui.Views.Home;
using DRALADEX.Navigation.Contracts;
using Microsoft.Maui.Controls;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Locator.Basic;
using RENBEVIA.Foundation.Shared.Abstractions.Models;
using StoredProgram = Component.RemoteControl.Models.Program;

namespace DRALADEX.Maui.Tests;

/// <summary>
/// The remote control on the started app's home page: the program list and the modes list, opened
/// from the home page by the paths the remote control navigates to, and the home page's tabs.
/// </summary>
[Collection(nameof(StartedApp))]
public class RemoteControlTests(StartedApp app)
{
    private static IHearingSystem HearingSystem => BasicLocator.CurrentBasic.Resolve<IBleHearingSystemProvider>().BleHearingSystem;

    [Fact]
    public async Task ProgramTapOnHome_OpensTheProgramList_WhereARenameIsStoredAndShownOnHome()
    {
        var home = await app.WaitForPageAsync<HomePage>();
        await TapAsync(home, "TA-ProgramSwitch");
        var list = await app.WaitForPageAsync<ProgramListingView>();
        ProgramListModel program = null;
        await StartedApp.WaitAsync(() => app.Platform.MainThread.InvokeOnMainThreadAsync(() =>
            (program = (list.GetVisualTreeDescendants().OfType<CollectionView>().Single().ItemsSource as IEnumerable<ProgramListModel>)?.SingleOrDefault(item => item.IsSelected)) != null));
        var previousName = program.UserDefinedProgramName;

        await app.Platform.MainThread.InvokeOnMainThreadAsync(async () =>
        {
            await ((Component.Contracts.Commands.IAsyncCommand)list.ToolbarItems.Single(item => item.AutomationId == "TA-EditPrograms").Command).ExecuteAsync(null);
            program.EditableProgramName = "Garden";
            await ((Component.Contracts.Commands.IAsyncCommand)list.ToolbarItems.Single(item => item.AutomationId == "TA-SavePrograms").Command).ExecuteAsync(null);
        });

        var storage = BasicLocator.CurrentBasic.Resolve<IDatabaseStorageService>();
        await StartedApp.WaitAsync(async () => (await storage.GetEntries<StoredProgram>()).Single(row => row.ProgramID == program.ProgramId).UserDefinedName == "Garden");
        await app.Platform.MainThread.InvokeOnMainThreadAsync(() => BasicLocator.CurrentBasic.Resolve<INavigationService>().GoBackAsync());
        home = await app.WaitForPageAsync<HomePage>();
        await StartedApp.WaitAsync(() => app.Platform.MainThread.InvokeOnMainThreadAsync(() => FindView<Label>(home, "TA-ProgramSwitch").Text == "Garden"));
        program.Program.UserDefinedName = previousName;
        await storage.SaveEntry(program.Program);
    }

    [Fact]
    public async Task ModesBannerTapOnHome_OpensTheModesList_WhereTheChosenModeIsWrittenToTheFakes()
    {
        var modes = HearingSystem.GetExtension<ITemporaryHearingInstrumentSettingsExtension>();
        var previous = await modes.GetAsync(HearingSystem.MasterSide);
        var (index, expected) = previous == TemporaryHearingInstrumentSetting.Music ? (1, TemporaryHearingInstrumentSetting.Active) : (0, TemporaryHearingInstrumentSetting.Music);
        var home = await app.WaitForPageAsync<HomePage>();

        await TapAsync(home, "TA-ModesBanner");
        var list = await app.WaitForPageAsync<MyModeListView>();
        await app.Platform.MainThread.InvokeOnMainThreadAsync(() =>
        {
            var collection = list.GetVisualTreeDescendants().OfType<CollectionView>().Single();
            collection.SelectedItem = ((IEnumerable<object>)collection.ItemsSource).ElementAt(index);
        });

        await app.WaitForPageAsync<HomePage>();
        Assert.Equal(expected, await modes.GetAsync(Side.Left));
        Assert.Equal(expected, await modes.GetAsync(Side.Right));
        await modes.WriteAsync(previous, CancellationToken.None, ReceiverSide.Both);
    }

    [Fact]
    public async Task TabTapsOnHome_SwitchTheShownTab_AndTheVolumeTabIsTheCrosTabOnceTheSqlPanelMakesTheFakesCros()
    {
        var home = await app.WaitForPageAsync<HomePage>();
        var tabs = await app.Platform.MainThread.InvokeOnMainThreadAsync(() => home.GetVisualTreeDescendants().OfType<TabControlView>().Single());

        await TapAsync(home, "TA-DirectionalHearingTab");
        await StartedApp.WaitAsync(() => app.Platform.MainThread.InvokeOnMainThreadAsync(() => tabs.GetVisualTreeDescendants().OfType<DirectionalHearingView>().Any()));
        await TapAsync(home, "TA-VolumeTab");
        await StartedApp.WaitAsync(() => app.Platform.MainThread.InvokeOnMainThreadAsync(() => tabs.GetVisualTreeDescendants().OfType<VolumeView>().Any()));

        try
        {
            await ExecuteSqlAsync("update CrosVolumeEntity set IsCros = 1");
            await StartedApp.WaitAsync(() => app.Platform.MainThread.InvokeOnMainThreadAsync(() => tabs.GetVisualTreeDescendants().OfType<CrosBiCrosView>().Any()));
        }
        finally
        {
            await ExecuteSqlAsync("update CrosVolumeEntity set IsCros = 0");
        }

        await StartedApp.WaitAsync(() => app.Platform.MainThread.InvokeOnMainThreadAsync(() => tabs.GetVisualTreeDescendants().OfType<VolumeView>().Any()));
    }

    /// <summary>
    /// Runs the statement in the fake hearing aids page's SQL panel, then goes back home.
    /// </summary>
    private async Task ExecuteSqlAsync(string statement)
    {
        await app.Platform.NavigateAsync(DraladexViewPaths.FakeHearingAidsPage);
        var fakes = (FakeHearingAidsViewModel)(await app.WaitForPageAsync<FakeHearingAidsPage>()).BindingContext;
        await app.Platform.MainThread.InvokeOnMainThreadAsync(() =>
        {
            fakes.SqlQuery = statement;
            return fakes.ExecuteSqlCommand.ExecuteAsync(null);
        });
        await app.Platform.MainThread.InvokeOnMainThreadAsync(() => BasicLocator.CurrentBasic.Resolve<INavigationService>().GoBackAsync());
        await app.WaitForPageAsync<HomePage>();
    }

    private static T FindView<T>(Page page, string automationId) where T : View =>
        page.GetVisualTreeDescendants().OfType<T>().Single(element => element.AutomationId == automationId);

    private Task TapAsync(Page page, string automationId) => app.Platform.MainThread.InvokeOnMainThreadAsync(() =>
    {
        var view = FindView<View>(page, automationId);
        Assert.True(view.IsVisible);
        var tap = view.GestureRecognizers.OfType<TapGestureRecognizer>().Single();
        tap.Command.Execute(tap.CommandParameter);
    });
}
