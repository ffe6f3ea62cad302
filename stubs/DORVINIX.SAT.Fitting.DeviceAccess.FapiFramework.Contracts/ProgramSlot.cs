// Stand-in for the hearing-aid maker's DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts (not served by any registry).
namespace DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts
{
    /// <summary>
    /// The program slot a FAPI data set is written to.
    /// </summary>
    public enum ProgramSlot
    {
        Slot0,
        Slot1,
        Slot2,
        Slot3,
        Slot4,
        Slot5
    }
}
