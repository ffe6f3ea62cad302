// Stand-in for the hearing-aid maker's DORVINIX.SAT.FittingApps.FitAppBaseContracts (not served by any registry).
namespace DORVINIX.SAT.FittingApps.FitAppBaseContracts
{
    /// <summary>
    /// The wearer's answer to a hearing-care professional's request to start a remote fitting.
    /// </summary>
    public enum ConfirmationResult
    {
        No,
        Yes
    }
}
