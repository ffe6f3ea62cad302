// Stand-in for the hearing-aid maker's DORVINIX.SAT.FittingApps.FitAppBaseContracts (not served by any registry).
namespace DORVINIX.SAT.FittingApps.FitAppBaseContracts
{
    /// <summary>
    /// Outcome of a remote programming step, as reported to the fitting software.
    /// </summary>
    public enum CloudProErrorCode
    {
        NoError,
        DtoVersionNotSupported,
        BleTransmissionFailed,
        BleReconnectionFailed,
        BleHearingAidNotPaired,
        BleNotSupportedOrDisabled,
        BleHearingAidNotSupported,
        BleConnectionFailed,
        EndConnection,
        Timeout,
        CommandFailed
    }
}
