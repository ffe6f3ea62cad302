/*
 * Exports log messages as one text file. Messages are sorted by timestamp and written one per line
 * using their ToString. The file storage service then stores the text in the download folder under
 * a timestamped, unique name.
 */
using System.Text;
using Component.Contracts;
using DRALADEX.Core.DebugPages.Contracts;
using RENBEVIA.Foundation.Logger;

namespace DRALADEX.Core.DebugPages.Services;

public class LogExportService : ILogExportService
{
    private readonly IFileStorageService _fileStorageService;
    private readonly IDateTimeProvider _dateTimeProvider;

    public LogExportService(IFileStorageService fileStorageService, IDateTimeProvider dateTimeProvider)
    {
        _fileStorageService = fileStorageService;
        _dateTimeProvider = dateTimeProvider;
    }

    public Task ExportLog(IEnumerable<LogMessage> logsToExport)
    {
        var orderedLogMessages = logsToExport.OrderBy(message => message.Timestamp).ToArray();

        var logStringBuilder = new StringBuilder();
        foreach (var logMessage in orderedLogMessages)
        {
            logStringBuilder.AppendLine(logMessage.ToString());
        }

        // The GUID suffix keeps file names distinct when two exports fall within the same second,
        // for example two at 10:15:42.
        var fileName = $"AppLog_{_dateTimeProvider.Now:yyyyMMdd_HHmmss}_{Guid.NewGuid()}.txt";
        _fileStorageService.StoreTextToDownloadFolder(fileName, logStringBuilder.ToString());

        return Task.CompletedTask;
    }
}
