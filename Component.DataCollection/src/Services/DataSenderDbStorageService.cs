/*
 * Persists IStorageData items as StorageDataDbRepresentation rows through IRepository, converting
 * in each direction with StorageDataConverter. A static SemaphoreSlim with one slot serialises
 * every read, delete and single-item write across all instances of the class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Component.Contracts;
using Component.DataCollection.Helpers;
using Component.DataCollection.Models;

namespace Component.DataCollection.Services;

/// <summary>
/// Stores data using <see cref="IRepository"/>
/// </summary>
internal class DataSenderDbStorageService(IRepository repository) : IStorageService
{
    private readonly IRepository _repository = repository;
    /// <summary>
    /// Static with a count of one, so only one repository operation runs at a time across every
    /// instance; each method releases it in finally, so an exception cannot leave it held.
    /// </summary>
    private static readonly SemaphoreSlim SemaphoreSlim = new(1, 1);


    public async Task<IEnumerable<IStorageData>> GetAllAsync()
    {
        await SemaphoreSlim.WaitAsync();
        try
        {
            // The always-true predicate selects every row.
            var storageDataReps = await _repository.Get<StorageDataDbRepresentation, int?>(_ => true);
            // Select is deferred, so the conversion runs each time the caller enumerates the
            // result, after the semaphore has already been released.
            var storageDatas = storageDataReps.Select(StorageDataConverter.ConvertIStorageDatabaseRepresentationToIStorageData);
            return storageDatas;
        }
        finally
        {
            SemaphoreSlim.Release();
        }
    }

    public async Task DeleteAllAsync()
    {
        await SemaphoreSlim.WaitAsync();
        try
        {
            await _repository.Delete<StorageDataDbRepresentation, int?>(_ => true);
        }
        finally
        {
            SemaphoreSlim.Release();
        }
    }

    /// <summary>
    /// Writes the <paramref name="storageData"/>.
    /// </summary>
    public Task WriteAsync(IStorageData storageData)
        => WriteStorageDataToDbAsync(storageData);

    /// <summary>
    /// Writes all <paramref name="dataList"/>.
    /// </summary>
    public async Task WriteAllAsync(IEnumerable<IStorageData> dataList)
    {
        // Each item takes the semaphore separately, so other operations can run between items; an
        // exception stops the loop with the earlier items already written.
        foreach (var storageData in dataList)
        {
            await WriteStorageDataToDbAsync(storageData);
        }
    }

    private async Task WriteStorageDataToDbAsync(IStorageData storageData)
    {
        await SemaphoreSlim.WaitAsync();
        try
        {
            var data = StorageDataConverter.ConvertIStorageDataToIStorageDatabaseRepresentation(storageData);
            // The value returned by Upsert is discarded.
            _ = await _repository.Upsert<StorageDataDbRepresentation, int?>(data);
        }
        finally
        {
            SemaphoreSlim.Release();
        }
    }
}
