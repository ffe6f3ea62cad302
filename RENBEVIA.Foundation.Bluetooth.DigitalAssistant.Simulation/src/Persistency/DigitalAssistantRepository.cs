/*
 * Reads and writes one hearing system's digital-assistant rows, one row per side. Each getter
 * calls QueryEntity to fetch the first row that matches the stored hearing-system id and the
 * requested side, then returns one field from it. UpdateWasChangedAsync reads the row, changes it
 * and writes it back.
 */
using System;
using RENBEVIA.Foundation.Shared.Abstractions.Models;
using System.Threading.Tasks;
using DryIoc;
using Component.HearingAidSimulation.Abstraction.Entities;
using Component.HearingAidSimulation.Abstraction.Persistency;
using Component.HearingAidSimulation.Abstraction.Repositories;
using RENBEVIA.Foundation.Bluetooth.DigitalAssistant.Abstractions.Models;

namespace RENBEVIA.Foundation.Bluetooth.DigitalAssistant.Simulation.Persistency;

class DigitalAssistantRepository : IDigitalAssistantRepository, IRepository
{
    readonly IDatabaseFacade _db;
    readonly HearingSystemEntity _hearingSystem;

    public DigitalAssistantRepository(IDatabaseFacade db, HearingSystemEntity hearingSystem)
    {
        _db = db;
        _hearingSystem = hearingSystem;
    }

    /// <summary>
    /// If the lookup yields null, every member that dereferences the result throws
    /// NullReferenceException.
    /// </summary>
    async Task<DigitalAssistantEntity> QueryEntity(Side side) =>
        await _db.FirstOrDefaultAsync<DigitalAssistantEntity>(x => x.HearingSystem == _hearingSystem.Id
                                                                   && side == x.Side);

    public async Task<Guid> GetGuidAsync(Side side) => (await QueryEntity(side)).DigitalAssistantGuid;
    public async Task<bool> IsAvailableAsync(Side side) => (await QueryEntity(side)).IsAvailableAsync;
    public async Task<bool> IsEnabledAsync(Side side) => (await QueryEntity(side)).IsEnabled;
    public async Task<bool> WasChangedAsync(Side side) => (await QueryEntity(side)).WasChanged;
    /// <summary>
    /// It returns true whenever the update completes; a failure surfaces as an exception, not as
    /// false.
    /// </summary>
    public async Task<bool> UpdateWasChangedAsync(Side side, bool wasChanged)
    {
        var entity = await QueryEntity(side);
        entity.WasChanged = wasChanged;
        await UpdateAsync(entity);
        return true;
    }

    /// <summary>
    /// Returns the flag and the source from a single read. For a freshly created row this is (true,
    /// None).
    /// </summary>
    public async Task<(bool, ActiveStreamedSource)> IsSbssEnabled(Side side)
    {
        var result = await QueryEntity(side);
        return (result.SbssEnabled, result.SbssSource);
    }

    /// <summary>
    /// This uses the same filter as QueryEntity but returns the whole entity to the caller.
    /// </summary>
    public async Task<DigitalAssistantEntity> GetDigitalAssistantEntity(Side side) =>
        await _db.FirstOrDefaultAsync<DigitalAssistantEntity>(x => x.HearingSystem == _hearingSystem.Id
                                                                   && side == x.Side);

    public Task UpdateAsync(object value) =>
        _db.UpdateAsync(value);

    public Task InsertAsync(object value) =>
        _db.InsertAsync(value);
}
