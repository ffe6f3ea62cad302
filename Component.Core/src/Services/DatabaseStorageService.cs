/*
 * Wraps a sqlite-net async connection behind two storage interfaces. The first group of generic
 * methods assumes the table for T already exists, so CreateTable must be called before them. The
 * IEntity-based methods call CreateTableAsync before every operation, which creates a missing
 * table and lets them work without setup. Filters are LINQ expressions that sqlite-net translates
 * into SQL WHERE clauses.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Component.Contracts;
using Component.Contracts.Models;
using SQLite;

namespace Component.Core.Services
{
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class DatabaseStorageService : IDatabaseStorageService, IRepository
    {
        private readonly SQLiteAsyncConnection _connection;

        public DatabaseStorageService(SQLiteAsyncConnection connection)
        {
            _connection = connection;
        }

        public Task CreateTable<T>() where T : new()
        {
            return this._connection.CreateTableAsync<T>();
        }

        public Task<int> SaveEntry<T>(T entry) where T : new()
        {
            // Inserts a new row, or replaces the existing row whose primary key matches the entry.
            return _connection.InsertOrReplaceAsync(entry);
        }

        public async Task<IEnumerable<T>> GetEntries<T>() where T : new()
        {
            return await _connection.Table<T>().ToListAsync();
        }

        public Task<T> GetEntry<T>(Expression<Func<T, bool>> filter) where T : new()
        {
            // Yields null, the default of T, when no row matches the filter.
            return _connection.Table<T>().FirstOrDefaultAsync(filter);
        }

        public Task<int> DeleteEntries<T>(Expression<Func<T, bool>> filter) where T : new()
        {
            // Returns the number of rows deleted, which is zero when the filter matches nothing.
            return this._connection.Table<T>().Where(filter).DeleteAsync();
        }

        public Task<int> DeleteAllEntries<T>() where T : new()
        {
            return this._connection.DeleteAllAsync<T>();
        }

        public Task<int> GetNumberOfEntries<T>() where T : new()
        {
            return this._connection.Table<T>().CountAsync();
        }

        /// <summary>
        /// Inserts the record, or replaces the row with the same Id.
        /// </summary>
        public async Task<int> Upsert<T, TId>(T record) where T : IEntity<TId>, new()
        {
            await _connection.CreateTableAsync<T>();
            return await _connection.InsertOrReplaceAsync(record);
        }

        public async Task<T> GetById<T, TId>(TId id) where T : IEntity<TId>, new()
        {
            await _connection.CreateTableAsync<T>();
            // FindAsync looks up the row by primary key and yields null when no row has that key.
            return await _connection.FindAsync<T>(id);
        }

        public async Task<IReadOnlyList<T>> Get<T, TId>(Expression<Func<T, bool>> filter) where T : IEntity<TId>, new()
        {
            await _connection.CreateTableAsync<T>();
            return await _connection.Table<T>().Where(filter).ToListAsync();
        }

        public async Task<int> Delete<T, TId>(T record) where T : IEntity<TId>, new()
        {
            await _connection.CreateTableAsync<T>();
            // Deletes by the record's primary key; the record's other field values are not
            // compared.
            return await _connection.DeleteAsync(record);
        }

        public async Task<int> Delete<T, TId>(Expression<Func<T, bool>> filter) where T : IEntity<TId>, new()
        {
            await _connection.CreateTableAsync<T>();
            return await _connection.Table<T>().Where(filter).DeleteAsync();
        }
    }
}
