/*
 * Declares how a batch of fit packets is persisted together with the readout's metadata. The
 * returned bool reports whether saving succeeded.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Component.Wellbeing.Data.DeviceReadout.Models;

namespace Component.Wellbeing.Data.DeviceReadout.Interfaces.Utils;

public interface IFitPacketPersistence
{
    Task<bool> SaveFitPackets(IEnumerable<FitPacketPersistenceDto> fitPacketPersistenceDtos, ReadoutMetaData readoutMetaData);
}
