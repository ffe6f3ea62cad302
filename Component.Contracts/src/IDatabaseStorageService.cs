using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace Component.Contracts
{
    /// <summary>
    /// Table storage in the app's database.
    /// </summary>
    public interface IDatabaseStorageService
    {
        Task CreateTable<T>() where T : new();
        Task<int> SaveEntry<T>(T entry) where T : new();
        Task<IEnumerable<T>> GetEntries<T>() where T : new();
        Task<T> GetEntry<T>(Expression<Func<T, bool>> filter) where T : new();
        Task<int> DeleteEntries<T>(Expression<Func<T, bool>> filter) where T : new();
        Task<int> DeleteAllEntries<T>() where T : new();
        Task<int> GetNumberOfEntries<T>() where T : new();
    }
}
