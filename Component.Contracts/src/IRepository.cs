/*
 * Generic persistence contract for IEntity<TId> entities: upsert, fetch by id, query with an
 * expression filter, and delete by record or by filter. Callers must pass both type arguments,
 * since TId appears only in constraints, which C# never uses for inference.
 */
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Collections.Generic;
using System;
using Component.Contracts.Models;

namespace Component.Contracts
{
    
        public interface IRepository
        {
            Task<int> Upsert<T, TId>(T record) where T : IEntity<TId>, new();
            Task<T> GetById<T, TId>(TId id) where T : IEntity<TId>, new();
            Task<IReadOnlyList<T>> Get<T, TId>(Expression<Func<T, bool>> filter) where T : IEntity<TId>, new();
            Task<int> Delete<T, TId>(T record) where T : IEntity<TId>, new();
            Task<int> Delete<T, TId>(Expression<Func<T, bool>> filter) where T : IEntity<TId>, new();
        }
}
