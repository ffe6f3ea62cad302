/*
 * Motion sensor access per side: it reports sensor presence and write permission, and accepts
 * motion information to write.
 */
using System.Threading.Tasks;
using RENBEVIA.Foundation.Bluetooth.Abstractions.Models;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.HearingAidSimulation.Abstraction.Repositories.ExtensionRepositories;

public interface IMotionRepository : IRepository
{
    Task<bool> CanWriteInformationAsync(Side side);

    Task<bool> IsMotionSensorAvailableAsync(Side side);

    Task WriteMotionInformationAsync(Side side, MotionInformation motionInformation);
}
