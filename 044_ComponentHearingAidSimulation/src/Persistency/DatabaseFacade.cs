using System.Linq.Expressions;
using Component.HearingAidSimulation.Abstraction.Persistency;
using SQLite;

namespace Component.HearingAidSimulation.Persistency;

/// <summary>
/// The simulation's database: one SQLite file reached through sqlite-net. The synchronous members
/// take the connection's lock, so they do not run into the asynchronous ones.
/// </summary>
public class DatabaseFacade : IDatabaseFacade
{
    private readonly SQLiteAsyncConnection _connection;

    /// <summary>
    /// Opens the database file, creating it when it is missing.
    /// </summary>
    public DatabaseFacade(string databasePath)
    {
        _connection = new SQLiteAsyncConnection(databasePath);
    }

    /// <summary>
    /// Inserts the row; returns the number of rows added.
    /// </summary>
    public int Insert(object value) => Locked(connection => connection.Insert(value));

    /// <summary>
    /// Inserts the row; returns the number of rows added.
    /// </summary>
    public Task<int> InsertAsync(object value) => _connection.InsertAsync(value);

    /// <summary>
    /// Updates the row with the same key; returns the number of rows changed.
    /// </summary>
    public Task<int> UpdateAsync(object value) => _connection.UpdateAsync(value);

    /// <summary>
    /// Updates the row with the same key; returns the number of rows changed.
    /// </summary>
    public int Update(object value) => Locked(connection => connection.Update(value));

    /// <summary>
    /// The first row that matches, or null.
    /// </summary>
    public TEntity? FirstOrDefault<TEntity>(Expression<Func<TEntity, bool>> predicate) where TEntity : new() =>
        Locked(connection => connection.Table<TEntity>().FirstOrDefault(predicate));

    /// <summary>
    /// The first row that matches, or null.
    /// </summary>
    public async Task<TEntity?> FirstOrDefaultAsync<TEntity>(Expression<Func<TEntity, bool>> predicate) where TEntity : new() =>
        await _connection.Table<TEntity>().FirstOrDefaultAsync(predicate);

    /// <summary>
    /// Number of rows that match.
    /// </summary>
    public Task<int> CountAsync<TEntity>(Expression<Func<TEntity, bool>> predicate) where TEntity : new() =>
        _connection.Table<TEntity>().CountAsync(predicate);

    /// <summary>
    /// Every row of the table.
    /// </summary>
    public async Task<IList<TEntity>> AllAsync<TEntity>() where TEntity : new() =>
        await _connection.Table<TEntity>().ToListAsync();

    /// <summary>
    /// Creates the entity's table, or adds its missing columns.
    /// </summary>
    public Task CreateTableAsync(Type entityType) => _connection.CreateTableAsync(entityType);

    /// <summary>
    /// Deletes the rows that match.
    /// </summary>
    public Task Delete<TEntity>(Expression<Func<TEntity, bool>> predicate) where TEntity : new() =>
        _connection.Table<TEntity>().DeleteAsync(predicate);

    /// <summary>
    /// Closes the database.
    /// </summary>
    public void Dispose() => _connection.CloseAsync().GetAwaiter().GetResult();

    private T Locked<T>(Func<SQLiteConnection, T> action)
    {
        var connection = _connection.GetConnection();
        using (connection.Lock())
        {
            return action(connection);
        }
    }
}
