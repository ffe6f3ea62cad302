using System.Linq.Expressions;
using Component.HearingAidSimulation.Abstraction.Persistency;
using SQLite;

namespace Component.HearingAidSimulation.Persistency;

/// <summary>
/// The simulation's database: one SQLite file reached through sqlite-net. The synchronous members
/// take the connection's lock, so they do not run into the asynchronous ones.
/// </summary>
public class DatabaseFacade : IDatabaseFacade, ISqlDatabaseAccess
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
    /// Runs the statement; returns its result rows, each as column name and value.
    /// </summary>
    public Task<IList<Dictionary<string, object>>> ExecuteStatementAsync(string statement) =>
        Task.Run(() => Locked(connection =>
        {
            var rows = new List<Dictionary<string, object>>();
            var handle = SQLite3.Prepare2(connection.Handle, statement);
            try
            {
                SQLite3.Result result;
                while ((result = SQLite3.Step(handle)) == SQLite3.Result.Row)
                {
                    var row = new Dictionary<string, object>();
                    for (var column = 0; column < SQLite3.ColumnCount(handle); column++)
                    {
                        row[SQLite3.ColumnName16(handle, column)] = SQLite3.ColumnType(handle, column) switch
                        {
                            SQLite3.ColType.Integer => SQLite3.ColumnInt64(handle, column),
                            SQLite3.ColType.Float => SQLite3.ColumnDouble(handle, column),
                            SQLite3.ColType.Text => SQLite3.ColumnString(handle, column),
                            SQLite3.ColType.Blob => SQLite3.ColumnByteArray(handle, column),
                            _ => null,
                        };
                    }

                    rows.Add(row);
                }

                if (result != SQLite3.Result.Done)
                {
                    throw SQLiteException.New(result, SQLite3.GetErrmsg(connection.Handle));
                }
            }
            finally
            {
                SQLite3.Finalize(handle);
            }

            return (IList<Dictionary<string, object>>)rows;
        }));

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
