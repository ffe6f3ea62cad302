/*
 * Untyped insert and update shared by every repository, plus a typed layer that adds per-side
 * reads and updates and per-program support checks.
 */
using System.Threading.Tasks;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.HearingAidSimulation.Abstraction.Repositories
{
    public interface IRepository
    {
        Task UpdateAsync(object value);

        Task InsertAsync(object value);
    }

    public interface IRepository<T> : IRepository
    {
        Task<bool> IsSupportedAsync(Side side, ProgramId programId);
        Task<T?> GetValue(Side side);

        Task UpdateAsync(Side side, T value);
    }
}
