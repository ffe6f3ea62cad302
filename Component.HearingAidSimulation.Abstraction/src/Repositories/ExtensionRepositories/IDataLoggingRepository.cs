/*
 * Reads the unique patient id stored for one side of the device.
 */
using System.Threading.Tasks;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.HearingAidSimulation.Abstraction.Repositories.ExtensionRepositories;

public interface IDataLoggingRepository : IRepository
{
    Task<string> GetUniquePatientId(Side side);
}
