/*
 * Contract for writing a set of log messages to a file and sharing it asynchronously.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using RENBEVIA.Foundation.Logger;

namespace DRALADEX.Core.DebugPages.Contracts;

public interface ILogShareService
{
    Task ShareLogFile(IEnumerable<LogMessage> logs);
}
