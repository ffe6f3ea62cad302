/*
 * Per-side access to acoustic address values, with separate read, write and support checks for the
 * plain address and its Arc variant.
 */
using System.Threading.Tasks;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.HearingAidSimulation.Abstraction.Repositories.ExtensionRepositories;

public interface IAcousticAddressRepository : IRepository<AcousticAddress>
{
    Task<bool> CanGetArcAddressAsync(Side side);
    Task<bool> CanGetAsync(Side side);
    Task<bool> CanWriteArcAddressAsync(Side side);
    Task<bool> CanWriteAsync(Side side);
    Task<bool> IsArcFeatureSupportedAsync(Side side);
    Task<bool> IsSupportedAsync(Side side);
}
