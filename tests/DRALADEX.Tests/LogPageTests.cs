using DRALADEX.Core.DebugPages.ViewModels;
using DRALADEX.Maui.Tests;
using Maui.Essentials.Host;
using Microsoft.Maui.ApplicationModel.DataTransfer;
using RENBEVIA.Foundation.Locator.Basic;
using RENBEVIA.Foundation.Logger;

namespace DRALADEX.Tests;

/// <summary>
/// The started app's log page: the list of the app's log, its filters and its clean-ups.
/// </summary>
[Collection(nameof(StartedApp))]
public class LogPageTests(StartedApp app)
{
    private async Task<(string Message, string Error)> WriteEntriesAsync()
    {
        await app.WaitForPageAsync<DRALADEX.Maui.Views.Home.HomePage>();
        var id = Guid.NewGuid();
        Log.Message($"message {id}");
        Log.Error($"error {id}");
        return ($"message {id}", $"error {id}");
    }

    private static LogViewModel LogPage() => BasicLocator.CurrentBasic.Resolve<LogViewModel>();

    [Fact]
    public async Task LogViewModel_ListsTheLog_ColouredPerType_AndFiltersByContent()
    {
        var (message, error) = await WriteEntriesAsync();

        var viewModel = LogPage();

        var errorEntry = viewModel.Entries.Single(entry => entry.Content == error);
        Assert.Equal("Error", errorEntry.Type);
        Assert.Equal("#FF0000", errorEntry.TextColor.ToArgbHex());
        Assert.Equal(0.1f, errorEntry.BackgroundColor.Alpha, 3);
        viewModel.FilterContent = message;
        viewModel.FilterLogEntriesCommand.Execute(null);
        Assert.Equal(message, Assert.Single(viewModel.Entries).Content);
    }

    [Fact]
    public async Task LogViewModel_LeavesOutHiddenTypes_ShowsTestAutomationOnRequest_AndClears()
    {
        var (message, _) = await WriteEntriesAsync();
        var configurator = (LogEntryConfigurator)BasicLocator.CurrentBasic.Resolve<ILogEntryConfigurator>();
        var messageConfiguration = configurator.ResolveConfiguration("Message");
        configurator.Configure("Message", new LogEntryConfiguration { ColorCode = "#000000", ShouldShowInLog = false });
        try
        {
            var step = $"step {Guid.NewGuid()}";
            Log.Instance.Add(new LogMessage { Timestamp = DateTime.Now, Type = "TestAutomation", Content = step });
            var viewModel = LogPage();

            Assert.DoesNotContain(viewModel.Entries, entry => entry.Type == "Message");
            viewModel.FilterTestAutomationEntriesCommand.Execute(null);
            Assert.Equal(step, Assert.Single(viewModel.Entries).Content);
            viewModel.ClearLogEntriesCommand.Execute(null);
            Assert.DoesNotContain(viewModel.Entries, entry => entry.Content == step);
            Assert.DoesNotContain(Log.Instance.GetAllEntries(), entry => entry.Content == message || entry.Content == step);
        }
        finally
        {
            configurator.Configure("Message", messageConfiguration);
        }
    }

    [Fact]
    public async Task ShareLog_HandsTheLogAsATextFileToThePhonesShareSheet()
    {
        var (message, error) = await WriteEntriesAsync();
        var share = (HostShare)BasicLocator.CurrentBasic.Resolve<IShare>();

        await LogPage().ShareLogCommand.ExecuteAsync(null);

        var request = Assert.IsType<ShareFileRequest>(share.Requests.Last());
        Assert.Matches(@"^AppLog_.+\.txt$", Path.GetFileName(request.File.FullPath));
        var text = await File.ReadAllTextAsync(request.File.FullPath);
        Assert.Contains(message, text);
        Assert.Contains(error, text);
    }

    [Fact]
    public async Task ClearOldLogEntries_KeepsTheEntriesOfTheLastDay()
    {
        var (message, _) = await WriteEntriesAsync();
        var old = $"old {Guid.NewGuid()}";
        Log.Instance.Add(new LogMessage { Timestamp = DateTime.Now.AddDays(-2), Type = "Message", Content = old });
        var viewModel = LogPage();

        viewModel.ClearOldLogEntriesCommand.Execute(null);

        Assert.Contains(viewModel.Entries, entry => entry.Content == message);
        Assert.DoesNotContain(viewModel.Entries, entry => entry.Content == old);
        Assert.DoesNotContain(Log.Instance.GetAllEntries(), entry => entry.Content == old);
    }
}
