// Stand-in for the hearing-aid maker's DORVINIX.SAT.FittingApps.FitAppBaseContracts (not served by any registry).
namespace DORVINIX.SAT.FittingApps.FitAppBaseContracts
{
    /// <summary>
    /// Control signals exchanged during a remote fitting session.
    /// </summary>
    public enum CloudProSignal
    {
        ReconnectionRequest,
        RemoteFittingEnded
    }
}
