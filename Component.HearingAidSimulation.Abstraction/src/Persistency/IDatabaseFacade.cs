/*
 * Disposable database access used by creators and repositories, with sync and async insert and
 * update on untyped objects and typed queries filtered by expression predicates. Typed members
 * require entity types with a parameterless constructor, and the insert, update and count calls
 * return an int.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace Component.HearingAidSimulation.Abstraction.Persistency;

public interface IDatabaseFacade : IDisposable
{
    int Insert(object value);

    Task<int> InsertAsync(object value);

    Task<int> UpdateAsync(object value);

    int Update(object value);

    TEntity? FirstOrDefault<TEntity>(Expression<Func<TEntity, bool>> predicate) where TEntity : new();

    Task<TEntity?> FirstOrDefaultAsync<TEntity>(Expression<Func<TEntity, bool>> predicate) where TEntity : new();

    Task<int> CountAsync<TEntity>(Expression<Func<TEntity, bool>> predicate) where TEntity : new();

    Task<IList<TEntity>> AllAsync<TEntity>() where TEntity : new();

    Task CreateTableAsync(Type entityType);

    Task Delete<TEntity>(Expression<Func<TEntity, bool>> predicate) where TEntity : new();
}
