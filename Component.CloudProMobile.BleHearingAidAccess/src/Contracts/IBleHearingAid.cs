/*
 * Contract for one side of a hearing system: its connection and bond state, a connect call with a
 * timeout and retry count, I2C frame exchange with request and answer buffers, and
 * connection-event hooks.
 */
using System.Threading.Tasks;
using RENBEVIA.Foundation.Bluetooth.Abstractions.Models;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.CloudProMobile.BleHearingAidAccess.Contracts;

public interface IBleHearingAid
{
    bool IsConnected { get; }

    BondState BondState { get; }

    Side Side { get; }

    Task<bool> Connect(int timeoutMs, int retries);

    Task I2CSendFrame(byte[] request, byte[] answer, int transceiveTimeout = 0);

    Task StopProgrammingService();

    void SubscribeToConnectionStateChanged();

    void UnsubscribeFromConnectionStateChanged();
}
