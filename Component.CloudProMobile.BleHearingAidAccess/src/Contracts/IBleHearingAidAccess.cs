/*
 * Contract for the access object: call Initialize before reading Left, Right or the configuration
 * flags, and call Cleanup to reset them.
 */
using System.Threading.Tasks;

namespace Component.CloudProMobile.BleHearingAidAccess.Contracts;

public interface IBleHearingAidAccess
{
    void Initialize();

    IBleHearingAid? Left { get; }

    IBleHearingAid? Right { get; }

    bool IsBluetoothAvailable { get; }
    Task<bool> IsBluetoothOn();

    bool IsMonauralLeft { get; }

    bool IsMonauralRight { get; }

    bool IsBinaural { get; }

    void Cleanup();
}
