using Component.HearingAidSimulation.Abstraction.Repositories;
using RENBEVIA.Foundation.Bluetooth.DigitalAssistant.Abstractions.Models;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace RENBEVIA.Foundation.Bluetooth.DigitalAssistant.Simulation.Persistency;

/// <summary>
/// Per-side store used by the fake extension. None of its methods takes a cancellation token, so
/// cancellation cannot reach the storage layer. IsSbssEnabled returns the SBSS enabled flag
/// together with the active streamed source. The extension reads GetDigitalAssistantEntity on every
/// context request but takes the entity's GUID only once per side.
/// </summary>
public interface IDigitalAssistantRepository : IRepository
{
    /// <summary>
    /// Gets the guid id
    /// </summary>
    /// <param name="side">Side to get the guid for.</param>
    /// <returns>The guid as <see cref="Task{Guid}"/>.</returns>
    Task<Guid> GetGuidAsync(Side side);

    /// <summary>
    /// Gets a flag whether the function is available for the given side
    /// </summary>
    /// <param name="side">Side to get the flag for.</param>
    /// <returns>The flag as <see cref="Task{Boolean}"/>.</returns>
    Task<bool> IsAvailableAsync(Side side);

    /// <summary>
    /// Gets a flag whether the function is enabled for the given side
    /// </summary>
    /// <param name="side">Side to get the flag for.</param>
    /// <returns>The flag as <see cref="Task{Boolean}"/>.</returns>
    Task<bool> IsEnabledAsync(Side side);

    /// <summary>
    /// Gets a flag whether the instrument settings were changed, triggert by a
    /// configuration change outside the connection to the app on the instrument
    /// for the given side
    /// </summary>
    /// <param name="side">Side to get the flag for.</param>
    /// <returns>The flag as <see cref="Task{Boolean}"/>.</returns>
    Task<bool> WasChangedAsync(Side side);

    /// <summary>
    /// Updates the flag whether the instrument settings were changed, triggert
    /// by a configuration change outside the connection to the app on the instrument
    /// or by the action of this app for the given side
    /// </summary>
    /// <param name="side">Side to update the flag for.</param>
    /// <param name="wasChanged">The flag to update.</param>
    /// <returns>The flag as <see cref="Task{Boolean}"/>.</returns>
    Task<bool> UpdateWasChangedAsync(Side side, bool wasChanged);

    /// <summary>
    /// Checks if SBSS is enabled
    /// </summary>
    /// <returns>SBSS enabled setting as <see cref="Task{bool}"/>.</returns>
    Task<(bool, ActiveStreamedSource)> IsSbssEnabled(Side side);

    /// <summary>
    /// Gets the stored digital assistant entity for the given side
    /// </summary>
    /// <param name="side">Side to get the entity for.</param>
    /// <returns>The entity as <see cref="Task{DigitalAssistantEntity}"/>.</returns>
    Task<DigitalAssistantEntity> GetDigitalAssistantEntity(Side side);
}
