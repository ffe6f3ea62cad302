/*
 * Declares the steps for long-term activity bookkeeping: check for a long-term activity reset,
 * then either reset the long-term handling configs from that result or upsert caught-up activity
 * aggregated from saved packages.
 */
using System.Threading.Tasks;
using Component.Wellbeing.Data.DeviceReadout.Models;
using Component.Wellbeing.Data.Processing.Models;

namespace Component.Wellbeing.Data.DeviceReadout.Interfaces.Utils;

public interface IDataLoggingChangesHandler
{
    Task<LongTermHandlingResult> CheckForLongTermActivityReset();

    Task ResetLongTermHandlingConfigs(LongTermHandlingResult longTermHandlingResult);

    Task UpsertCatchedUpLongTermActivity(AggregatedActivityInfo paketsToSaveActivityInfo);
}
