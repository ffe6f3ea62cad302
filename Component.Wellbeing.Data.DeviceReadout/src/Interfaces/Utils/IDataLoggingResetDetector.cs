/*
 * Declares a single asynchronous check of whether a data-logging reset happened, which yields a
 * CheckResetResult.
 */
using System.Threading.Tasks;
using Component.Wellbeing.Data.DeviceReadout.Models;

namespace Component.Wellbeing.Data.DeviceReadout.Interfaces.Utils;

public interface IDataLoggingResetDetector
{
    Task<CheckResetResult> CheckIfResetHappened();
}
