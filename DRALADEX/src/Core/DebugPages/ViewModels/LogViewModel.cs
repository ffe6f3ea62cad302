/*
 * Backs the log debug page. It loads messages through the log helper and keeps, as LogEntry rows
 * in Entries, those among the newest hundred whose type configuration marks them visible. Each
 * clear or filter command rebuilds that collection. Export and share instead read every entry from
 * the global Log instance, with no limit; a read failure becomes a single error message.
 */
using System.Collections.ObjectModel;
using System.Diagnostics;
using Component.Contracts;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using DRALADEX.Core.DebugPages.Contracts;
using DRALADEX.Core.DebugPages.Models;
using DRALADEX.Core.DebugPages.Services;
using RENBEVIA.Foundation.Logger;


namespace DRALADEX.Core.DebugPages.ViewModels;

public partial class LogViewModel : ObservableObject
{
    private const int NumberOfLogsToLoad = 100;
    private readonly ILogEntryConfigurator _logEntryConfigurator;
    private readonly ILogHelper _logHelper;
    private readonly ILogExportService _logExportService;
    private readonly ILogShareService _logShareService;
    private readonly IDateTimeProvider _dateTimeProvider;

    [ObservableProperty]
    private ObservableCollection<LogEntry> _entries;

    [ObservableProperty]
    private string _filterContent;

    [ObservableProperty]
    private string _title;

    public LogViewModel(
        ILogEntryConfigurator logEntryConfigurator,
        ILogHelper logHelper,
        ILogExportService logExportService,
        ILogShareService logShareService,
        IDateTimeProvider dateTimeProvider)
    {
        _logHelper = logHelper;
        _logExportService = logExportService;
        _logShareService = logShareService;
        _dateTimeProvider = dateTimeProvider;
        _logEntryConfigurator = logEntryConfigurator;
        Title = "Log";
        // The collection is set before loading, so the view still has an empty list if the helper
        // returns null.
        Entries = new ObservableCollection<LogEntry>();
        LoadEntries();
    }

    [RelayCommand]
    private void ClearLogEntries()
    {
        _logHelper.ClearEntries(0);
        // Entries are reloaded after clearing so the list matches the helper's new state.
        LoadEntries();
    }

    [RelayCommand]
    private void ClearOldLogEntries()
    {
        _logHelper.ClearEntries(1);
        LoadEntries();
    }

    [RelayCommand]
    private async Task ExportLog()
    {
        await _logExportService.ExportLog(GetLogMessagesFromLog());
    }

    [RelayCommand]
    private async Task ShareLog()
    {
        await _logShareService.ShareLogFile(GetLogMessagesFromLog());
    }

    public IEnumerable<LogMessage> GetLogMessagesFromLog()
    {
        try
        {
            return Log.Instance.GetAllEntries();
        }
        catch (Exception ex)
        {
            // Pauses an attached debugger at the failure; in normal runs the exception is only
            // turned into a message.
            if (Debugger.IsAttached)
            {
                Debugger.Break();
            }

            // Returning one error message means export and share still produce a file that holds
            // the exception text.
            return new List<LogMessage>()
            {
                new LogMessageBuilder(_dateTimeProvider)
                    .WithMessage(ex.ToString())
                    .WithLogMessageType(LogMessageType.Error)
                    .Build(),
            };
        }
    }

    private void FillLogEntriesFromLogMessages(IEnumerable<LogMessage> logMessages)
    {
        // Null input leaves the current Entries unchanged.
        if (logMessages == null)
        {
            return;
        }

        // LogEntry does not override equality, so the set keeps every new instance and does not
        // merge identical messages.
        var logEntries = new HashSet<LogEntry>();
        // Messages are taken newest first and cut to 100 before visibility is checked, so hidden
        // types lower the count: if 30 of the newest 100 are hidden, only 70 rows appear.
        foreach (var logMessage in logMessages.OrderByDescending(e => e.Timestamp).Take(NumberOfLogsToLoad))
            {
                var logEntry = new LogEntry(logMessage, _logEntryConfigurator);
                if (logEntry.IsVisible)
                {
                    logEntries.Add(logEntry);
                }
            }

        // Replacing the collection instead of changing it raises the generated property change for
        // Entries.
        Entries = new ObservableCollection<LogEntry>(logEntries);
    }

    private void FilterByLogType(LogMessageType type)
    {
        // Type strings are compared with the enum's name, which is how LogMessageBuilder stores
        // types.
        var logMessages = _logHelper.GetLogMessagesFromLog().Where(x => x.Type.Equals(type.ToString()));
        FillLogEntriesFromLogMessages(logMessages);
    }

    [RelayCommand]
    private void FilterLogEntries()
    {
        IEnumerable<LogMessage> logMessages = _logHelper.GetLogMessagesFromLog();
        if (string.IsNullOrEmpty(FilterContent))
        {
            FillLogEntriesFromLogMessages(logMessages);
            return;
        }

        // An ordinal, case-sensitive substring match on the message content.
        var filteredLogMessages = logMessages.Where(message => message.Content.Contains(FilterContent)).ToList();
        FillLogEntriesFromLogMessages(filteredLogMessages);
    }

    [RelayCommand]
    private void FilterTestAutomationEntries()
    {
        FilterByLogType(LogMessageType.TestAutomation);
    }

    [RelayCommand]
    private void LoadEntries()
    {
        IEnumerable<LogMessage> logMessages = _logHelper.GetLogMessagesFromLog();
        FillLogEntriesFromLogMessages(logMessages);
    }
}
