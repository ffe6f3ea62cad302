/*
 * Holds the hearing system provider and logger that derived helpers share; the protected
 * constructor sets both once and they stay read-only afterwards.
 */
using Component.HearingAidConnection.Abstractions;
using Microsoft.Extensions.Logging;

namespace Component.RemoteControl.Helpers;

internal class BaseHelper
{
    protected ILogger Logger { get; }
    protected IHearingSystemProvider HearingSystemProvider { get; }

    protected BaseHelper(IHearingSystemProvider hearingSystemProvider, ILogger logger)
    {
        HearingSystemProvider = hearingSystemProvider;
        Logger = logger;
    }
}
