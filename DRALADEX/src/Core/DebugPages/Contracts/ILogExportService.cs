/*
 * Contract for exporting a set of log messages as an asynchronous operation.
 */
using RENBEVIA.Foundation.Logger;

namespace DRALADEX.Core.DebugPages.Contracts;

public interface ILogExportService
{
    Task ExportLog(IEnumerable<LogMessage> logsToExport);
}
