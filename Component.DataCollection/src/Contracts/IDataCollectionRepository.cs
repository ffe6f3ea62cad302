using System.Collections.Generic;
using System.Threading.Tasks;
using Component.DataCollection.Models.DataAnalytics;

namespace Component.DataCollection.Contracts;

/// <summary>
///     Data collection contract to map to hearing system Data collection repository.
/// </summary>
internal interface IDataCollectionRepository
{
    /// <summary>
    ///     Saves regulatory data asynchronously.
    /// </summary>
    /// <param name="regulatoryData">The regulatory data to save.</param>
    /// <returns>A task representing the asynchronous operation that returns the number of inserted or updated records.</returns>
    Task<int> SaveRegulatoryDataAsync(RegulatoryDatabaseModel regulatoryData);

    /// <summary>
    ///     Retrieves all regulatory data asynchronously.
    /// </summary>
    /// <returns>A task representing the asynchronous operation that returns a list of regulatory data.</returns>
    Task<List<RegulatoryDatabaseModel>> GetAllRegulatoryDataAsync();

    /// <summary>
    ///     Deletes regulatory data asynchronously by ID.
    /// </summary>
    /// <param name="id">The ID of the regulatory data to delete.</param>
    /// <returns>A task representing the asynchronous operation.</returns>
    Task DeleteRegulatoryDataAsync(int id);
    
    /// <summary>
    ///     Deletes all regulatory data asynchronously.
    /// </summary>
    /// <returns>A task representing the asynchronous operation.</returns>
    Task DeleteAllRegulatoryDataAsync();
}
