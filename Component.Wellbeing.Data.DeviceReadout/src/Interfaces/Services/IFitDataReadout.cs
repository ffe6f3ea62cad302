/*
 * Declares the asynchronous reads made against a connected hearing aid: a connection check, a fit
 * packet at an offset, the operation timer, the latest fit minute, long-term activity and the
 * current serial number. All but two of these reads accept cancellation.
 */
using System.Threading;
using System.Threading.Tasks;
using RENBEVIA.Foundation.Bluetooth.Wellbeing.Abstractions.Models;

namespace Component.Wellbeing.Data.DeviceReadout.Interfaces.Services;

public interface IFitDataReadout
{
    Task<bool> AreHearingAidsConnected();
    Task<FitPacketDto> ReadFitPacket(uint offset, CancellationToken cancellationToken = default);
    Task<uint> ReadOperationTimer(CancellationToken cancellationToken = default);
    Task<uint> ReadLatestFitMinute(CancellationToken cancellationToken = default);
    Task<DataLoggingWellbeingDto> ReadLongTermActivity(CancellationToken cancellationToken = default);
    Task<string> ReadCurrentSerialNumber();
}
