using System.Collections.Generic;
using System.Threading.Tasks;

namespace Component.DataCollection.Services;

/// <summary>
/// Represents a service for managing storage of telemetry data.
/// </summary>
public interface IStorageService
{
    /// <summary>
    /// Writes the specified storage data to the storage service.
    /// </summary>
    /// <param name="storageData">The storage data to be written.</param>
    /// <returns>A task that represents the asynchronous write operation.</returns>
    Task WriteAsync(IStorageData storageData);

    /// <summary>
    /// Writes a collection of storage data to the storage service.
    /// </summary>
    /// <param name="dataList">The collection of storage data to be written.</param>
    /// <returns>A task representing the asynchronous operation.</returns>
    Task WriteAllAsync(IEnumerable<IStorageData> dataList);

    /// <summary>
    /// Retrieves all the storage data from the storage service.
    /// </summary>
    /// <returns>A task representing the asynchronous operation. The task result contains a collection of all the storage data.</returns>
    Task<IEnumerable<IStorageData>> GetAllAsync();

    /// <summary>
    /// Deletes all the data in the storage service.
    /// </summary>
    /// <returns>A task representing the asynchronous operation.</returns>
    Task DeleteAllAsync();
}
