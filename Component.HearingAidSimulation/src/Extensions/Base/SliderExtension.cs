using System.Threading;
using System.Threading.Tasks;
using Component.HearingAidSimulation.Abstraction.Repositories.ExtensionRepositories;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.HearingAidSimulation.Extensions.Base;

/// <summary>
/// Represents an extension whose value can be adjusted using UI sliders (up and down actions).
/// </summary>
/// <typeparam name="T">The type of the value.</typeparam>
public abstract class SliderExtension<T> : WritableExtension<T>
{
    /// <summary>
    /// Kept as the slider-specific type so the maximal position can be read without casting the
    /// base repository.
    /// </summary>
    private readonly ISliderRepository<T> _sliderRepository;

    /// <summary>
    /// Initializes a new instance of the <see cref="SliderExtension{T}"/> class.
    /// </summary>
    /// <param name="sliderRepository">The specific repository for slider extension.</param>
    protected SliderExtension(ISliderRepository<T> sliderRepository)
        : base(sliderRepository)
    {
        _sliderRepository = sliderRepository;
    }

    /// <summary>
    /// Gets the maximal slider position asynchronously.
    /// </summary>
    /// <param name="side">The side.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns>The maximal slider position for <paramref name="side"/>.</returns>
    public virtual ValueTask<int> GetMaximalPositionAsync(Side side, CancellationToken cancellationToken)
    {
        // Wraps a synchronous result, so no allocation or awaiting happens for this call.
        return new ValueTask<int>(_sliderRepository.GetMaximalPositionAsync(side));
    }
}
