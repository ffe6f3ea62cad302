/*
 * Reads and writes the full and short device name per side, with CanWriteAsync reporting whether
 * writing is allowed.
 */
using System.Threading.Tasks;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.HearingAidSimulation.Abstraction.Repositories.ExtensionRepositories;

public interface IDeviceNameRepository : IRepository
{
    Task<bool> CanWriteAsync(Side side);

    Task<string> GetAsync(Side side);

    Task<string> GetShortNameAsync(Side side);

    Task WriteDeviceNameAsync(Side side, string deviceName);

    Task WriteDeviceShortNameAsync(Side side, string deviceShortName);
}
