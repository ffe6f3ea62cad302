using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Component.DataCollection.Contracts;
using Component.DataCollection.Models.DataAnalytics;
using SQLite;

namespace Component.DataCollection.Database;

/// <summary>
///     Data collection contract to map to hearing system Data collection database.
/// </summary>
internal class DataCollectionDatabase : IDataCollectionRepository
{
    private readonly SQLiteAsyncConnection _sqliteAsyncConnection;

    private readonly Task _initializeTask;

    /// <summary>
    /// A fixed file under local application data shared by every instance.
    /// </summary>
    private readonly string dbPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "DataCollection.db");

    /// <summary>
    ///     Initializes a new instance of the DataCollectionDatabase class.
    /// </summary>
    /// <param name="sqliteAsyncConnection">The SQLiteAsyncConnection.</param>
    public DataCollectionDatabase(SQLiteAsyncConnection sqliteAsyncConnection = null)
    {
        // The sqliteAsyncConnection argument is not used; a connection to dbPath is always opened.
        // The second argument, true, stores DateTime as ticks.
        _sqliteAsyncConnection = new SQLiteAsyncConnection(dbPath, true);

        // Awaited by each operation, so a call made right after construction waits until the table exists.
        _initializeTask = InitializeAsync();
    }

    /// <summary>
    ///     Initializes the database by creating necessary tables.
    /// </summary>
    private async Task InitializeAsync()
    {
        await _sqliteAsyncConnection.CreateTableAsync<RegulatoryDatabaseModel>().ConfigureAwait(false);
    }

    /// <summary>
    ///     Saves or updates the regulatory data.
    /// </summary>
    /// <param name="regulatoryData">The regulatory data to save or update.</param>
    /// <returns>The number of records affected (inserted or updated).</returns>
    public async Task<int> SaveRegulatoryDataAsync(RegulatoryDatabaseModel regulatoryData)
    {
        // Check if the regulatoryData is null and throw an exception if it is
        ArgumentNullException.ThrowIfNull(regulatoryData);

        await _initializeTask.ConfigureAwait(false);

        // Check if the record exists in the database
        bool isExistRecord = false;
        // Only a positive Id is looked up; null or 0 falls through to an insert.
        if (regulatoryData.Id.HasValue)
        {
            if (regulatoryData.Id.Value > 0)
            {
                // An Id that no longer exists is inserted again; the autoincrement key may then
                // get a new value.
                isExistRecord = await _sqliteAsyncConnection.Table<RegulatoryDatabaseModel>()
                    .FirstOrDefaultAsync(r => r.Id == regulatoryData.Id).ConfigureAwait(false) != null;
            }
        }

        // If the record exists, update it in the database
        if (isExistRecord) return await _sqliteAsyncConnection.UpdateAsync(regulatoryData);
        
        // Otherwise, insert the new record into the database
        return await _sqliteAsyncConnection.InsertAsync(regulatoryData);
    }

    /// <summary>
    ///     Retrieves all the regulatory data from the database.
    /// </summary>
    /// <returns>A list of all the regulatory data.</returns>
    public async Task<List<RegulatoryDatabaseModel>> GetAllRegulatoryDataAsync()
    {
        // Returns every queued row in one list, which is empty when nothing is stored.
        await _initializeTask.ConfigureAwait(false);
        return await _sqliteAsyncConnection.Table<RegulatoryDatabaseModel>().ToListAsync();
    }

    /// <summary>
    ///     Deletes the regulatory data with the specified ID from the database.
    /// </summary>
    /// <param name="id">The ID of the regulatory data to delete.</param>
    public async Task DeleteRegulatoryDataAsync(int id)
    {
        // Deletes by primary key; an unknown id deletes nothing and does not throw.
        await _initializeTask.ConfigureAwait(false);
        await _sqliteAsyncConnection.DeleteAsync<RegulatoryDatabaseModel>(id);
    }
    
    /// <summary>
    ///     Deletes all the regulatory data from the database.
    /// </summary>
    /// <returns>A task representing the asynchronous operation.</returns>
    public async Task DeleteAllRegulatoryDataAsync()
    {
        await _initializeTask.ConfigureAwait(false);
        await _sqliteAsyncConnection.DeleteAllAsync<RegulatoryDatabaseModel>();
    }
}
