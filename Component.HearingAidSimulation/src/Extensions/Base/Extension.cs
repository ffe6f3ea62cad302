using System.Threading;
using System.Threading.Tasks;
using Component.HearingAidSimulation.Abstraction.Repositories;
using RENBEVIA.Foundation.Shared.Abstractions;
using RENBEVIA.Foundation.Shared.Abstractions.Contracts;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.HearingAidSimulation.Extensions.Base;

/// <summary>
/// Represents a base controller class which takes an <see cref="IRepository{T}"/> as a constructor argument.
/// </summary>
/// A controller developer can derive from this class when he needs to implement his own extension.
public abstract class Extension<T>
{
    /// <summary>
    /// A field to store the repository.
    /// </summary>
    protected readonly IRepository<T> Repository;

    /// <summary>
    /// Initializes a new instance of <see cref="Extension{T}"/> class.
    /// </summary>
    /// <param name="repository">The repository passed to this object.</param>
    protected Extension(IRepository<T> repository)
    {
        // The repository is shared with derived classes, which read and write through it; a slider
        // extension passes its slider repository here so both views refer to the same store.
        this.Repository = repository;
    }

    /// <summary>
    /// Gets the actual value asynchronously, based on <paramref name="side"/>.
    /// </summary>
    /// <param name="side">The side.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns>The value for specified <paramref name="side"/>.</returns>
    public virtual async ValueTask<T> GetAsync(Side side, CancellationToken cancellationToken)
    {
        // The cancellation token is not passed on, so a read cannot be cancelled once it has
        // started.
        return await this.Repository.GetValue(side);
    }
}
