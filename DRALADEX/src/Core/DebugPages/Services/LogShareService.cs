/*
 * Shares the log as a temporary text file. ShareLogFile starts a background cleanup of earlier log
 * files in the app cache directory. It then renders the messages, sorted by timestamp, on a worker
 * thread, writes them to a new uniquely named file in that same directory, and opens the platform
 * share dialog for it. One filename format builds both the new names and, filled with wildcards,
 * the cleanup search pattern, so the two stay in step.
 */
using System.Globalization;
using System.Text;
using Component.Contracts;
using Microsoft.Maui.ApplicationModel.DataTransfer;
using Microsoft.Maui.Storage;
using DRALADEX.Core.DebugPages.Contracts;
using RENBEVIA.Foundation.Logger;
using RENBEVIA.Foundation.TaskExtension;

namespace DRALADEX.Core.DebugPages.Services
{
    public class LogShareService : ILogShareService
    {
        /// <summary>
        /// The placeholders are date, time and a GUID; DeleteOldLogFiles puts '*' in each one so
        /// the pattern matches every earlier file.
        /// </summary>
        private const string LogFilenameFormat = "AppLog_{0}_{1}_{2}.txt";
        private readonly IDateTimeProvider _dateTimeProvider;
        private readonly IShare _shareService;
        private readonly IFileSystem _fileSystem;
        private readonly IFileSystemHelper _fileSystemHelper;

        public LogShareService(
            IDateTimeProvider dateTimeProvider,
            IShare shareService,
            IFileSystem fileSystem,
            IFileSystemHelper fileSystemHelper)
        {
            _dateTimeProvider = dateTimeProvider;
            _shareService = shareService;
            _fileSystem = fileSystem;
            _fileSystemHelper = fileSystemHelper;
        }

        public async Task ShareLogFile(IEnumerable<LogMessage> logs)
        {
            // The cleanup starts without being awaited, so the share flow does not wait for files
            // to be deleted.
            Task.Run(DeleteOldLogFiles).AsFireAndForget();

            // Sorting and string building run on a thread-pool thread, so a large log does not
            // hold up the caller's thread.
            StringBuilder logStringBuilder = await Task.Run(() => StringifyLogs(logs));
            string path = BuildTempFilePath();

            await WriteLogsToFile(path, logStringBuilder);
            ShareFileRequest request = CreateShareRequest(path);

            // The shared file stays in the cache directory, and the cleanup at the next share
            // removes it.
            await _shareService.RequestAsync(request);
        }

        private static StringBuilder StringifyLogs(IEnumerable<LogMessage> logs)
        {
            LogMessage[] orderedLogMessages = logs.OrderBy(message => message.Timestamp).ToArray();
            var logStringBuilder = new StringBuilder();
            foreach (LogMessage logMessage in orderedLogMessages)
            {
                logStringBuilder.AppendLine(logMessage.ToString());
            }

            return logStringBuilder;
        }

        private void DeleteOldLogFiles()
        {
            // Gives "AppLog_*_*_*.txt", which matches every name BuildTempFilePath produces.
            string logFilenameSearchPattern = string.Format(
                CultureInfo.InvariantCulture,
                LogFilenameFormat,
                "*",
                "*",
                "*");

            IEnumerable<string> filesToDelete;
            try
            {
                filesToDelete = _fileSystemHelper
                    .GetFilesFromDirectory(_fileSystem.CacheDirectory, logFilenameSearchPattern)
                    .ToArray(); // Make a snapshot of the files so they are not enumerated more than once
            }
            catch (Exception)
            {
                // Error while gathering old files should not break user flow, nor should it trigger an error log
                return;
            }

            // Each file is deleted in its own try block, so one locked file does not stop the
            // others from being deleted.
            foreach (string fileToDelete in filesToDelete)
            {
                try
                {
                    _fileSystemHelper.DeleteFile(fileToDelete);
                }
                catch (Exception)
                {
                    // Error while removing file should not break user flow, nor should it trigger an error log
                    // This may happen if the file is accessed by another application (typically a backup application that happen to run)
                }
            }
        }

        private string BuildTempFilePath()
        {
            // Invariant culture keeps the digits fixed whatever the device locale; a time of
            // 09:05:03 gives the part 090503, and the GUID keeps names unique within one second.
            DateTime timestamp = _dateTimeProvider.Now;
            string fileName = string.Format(
                CultureInfo.InvariantCulture,
                LogFilenameFormat,
                timestamp.ToString("yyyyMMdd", CultureInfo.InvariantCulture),
                timestamp.ToString("HHmmss", CultureInfo.InvariantCulture),
                Guid.NewGuid());
            return Path.Combine(_fileSystem.CacheDirectory, fileName);
        }

        private async Task WriteLogsToFile(string path, StringBuilder logStringBuilder)
        {
            // Disposing the writer flushes and closes the file before it is handed to the share
            // dialog.
            using (TextWriter fileStream = _fileSystemHelper.CreateStreamWriter(path))
            {
                await fileStream.WriteAsync(logStringBuilder.ToString());
            }
        }

        private static ShareFileRequest CreateShareRequest(string path)
        {
            // The request title is what the platform share sheet displays.
            var shareFile = new ShareFile(path);
            var request = new ShareFileRequest(
                "Share log file",
                shareFile);
            return request;
        }
    }
}
