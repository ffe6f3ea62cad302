/*
 * Declares how readout fit packets, the long-term reset check result and the readout metadata
 * become the FitbitPackage list that FitPacketPersistence stamps and saves.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Component.Wellbeing.Contracts.Models;
using Component.Wellbeing.Data.DeviceReadout.Models;

namespace Component.Wellbeing.Data.DeviceReadout.Services.ActivityHandling;

public interface IActivityDistributionHandler
{
    Task<List<FitbitPackage>> GetDistributedActivity(List<FitPacketPersistenceDto> readOutPackets, LongTermHandlingResult longTermDataHandlingResult, ReadoutMetaData readoutMetaData);
}
