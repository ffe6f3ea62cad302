using DRALADEX.Core.DebugPages.Services;
using DRALADEX.Core.DebugPages.ViewModels;
using DRALADEX.Tests.App;
using RENBEVIA.Foundation.Logger;

namespace DRALADEX.Tests;

public class LogPageTests
{
    private static (string Message, string Error) WriteEntries()
    {
        Log.Initialize(LogChannels.Default);
        Log.Instance.Clear(0);
        var id = Guid.NewGuid();
        Log.Message($"message {id}");
        Log.Error($"error {id}");
        return ($"message {id}", $"error {id}");
    }

    [Fact]
    public void LogViewModel_ListsTheLog_ColouredPerType_AndFiltersByContent()
    {
        var (message, error) = WriteEntries();
        using var app = new DebugPagesApp();

        var viewModel = app.Resolve<LogViewModel>();

        Assert.Equal(2, viewModel.Entries.Count);
        var errorEntry = viewModel.Entries.Single(entry => entry.Type == "Error");
        Assert.Equal(error, errorEntry.Content);
        Assert.Equal("#FF0000", errorEntry.TextColor.ToArgbHex());
        Assert.Equal(0.1f, errorEntry.BackgroundColor.Alpha, 3);
        viewModel.FilterContent = "message";
        viewModel.FilterLogEntriesCommand.Execute(null);
        Assert.Equal(message, Assert.Single(viewModel.Entries).Content);
    }

    [Fact]
    public void LogViewModel_LeavesOutHiddenTypes_ShowsTestAutomationOnRequest_AndClears()
    {
        WriteEntries();
        using var app = new DebugPagesApp();
        app.Configurator.Configure("Message", new LogEntryConfiguration { ColorCode = "#000000", ShouldShowInLog = false });
        Log.Instance.Add(new LogMessage { Timestamp = DateTime.Now, Type = "TestAutomation", Content = "step 1" });
        var viewModel = app.Resolve<LogViewModel>();

        Assert.DoesNotContain(viewModel.Entries, entry => entry.Type == "Message");
        viewModel.FilterTestAutomationEntriesCommand.Execute(null);
        Assert.Equal("step 1", Assert.Single(viewModel.Entries).Content);
        viewModel.ClearLogEntriesCommand.Execute(null);
        Assert.Empty(viewModel.Entries);
        Assert.Empty(Log.Instance.GetAllEntries());
    }

    [Fact]
    public void ClearOldLogEntries_KeepsTheEntriesOfTheLastDay()
    {
        var (message, _) = WriteEntries();
        Log.Instance.Add(new LogMessage { Timestamp = DateTime.Now.AddDays(-2), Type = "Message", Content = "old" });
        using var app = new DebugPagesApp();
        var viewModel = app.Resolve<LogViewModel>();

        viewModel.ClearOldLogEntriesCommand.Execute(null);

        Assert.Equal(2, viewModel.Entries.Count);
        Assert.DoesNotContain(viewModel.Entries, entry => entry.Content == "old");
    }

    [Fact]
    public async Task ExportLog_WritesTheWholeLogOldestFirst_ToTheDownloadFolder()
    {
        var (message, error) = WriteEntries();
        using var app = new DebugPagesApp();
        var home = Environment.GetEnvironmentVariable("HOME");
        Environment.SetEnvironmentVariable("HOME", app.Root);
        try
        {
            var viewModel = app.Resolve<LogViewModel>();
            viewModel.FilterContent = "error";
            viewModel.FilterLogEntriesCommand.Execute(null);

            await viewModel.ExportLogCommand.ExecuteAsync(null);

            var file = Assert.Single(Directory.GetFiles(FileStorageServicePath(), "AppLog_*_*_*.txt"));
            var lines = File.ReadAllLines(file);
            Assert.EndsWith($"[Message] {message}", lines[0]);
            Assert.EndsWith($"[Error] {error}", lines[1]);
        }
        finally
        {
            Environment.SetEnvironmentVariable("HOME", home);
        }
    }

    [Fact]
    public async Task ShareLog_SharesANewFileFromTheCache_AndDeletesTheEarlierOnes()
    {
        var (message, error) = WriteEntries();
        using var app = new DebugPagesApp();
        var cache = Path.Combine(app.Root, "cache");
        var earlier = Path.Combine(cache, "AppLog_20240101_101010_x.txt");
        File.WriteAllText(earlier, "earlier");
        var viewModel = app.Resolve<LogViewModel>();

        await viewModel.ShareLogCommand.ExecuteAsync(null);

        var (request, text) = Assert.Single(app.Share.FileRequests);
        Assert.Equal("Share log file", request.Title);
        Assert.Equal(cache, Path.GetDirectoryName(request.File.FullPath));
        Assert.Matches(@"^AppLog_\d{8}_\d{6}_[0-9a-f-]{36}\.txt$", Path.GetFileName(request.File.FullPath));
        if (text != null)
        {
            Assert.Equal(new[] { message, error }, text.Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries).Select(line => line[(line.IndexOf("] ") + 2)..]));
        }

        await Wait.Until(() => !File.Exists(earlier));
    }

    private static string FileStorageServicePath() => DRALADEX.Core.Services.Utilities.FileStorageService.DownloadFolder;
}
