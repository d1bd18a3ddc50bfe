/*
 * Generic store of IEntity items that exposes a queryable set, Guid-based lookup and removal, add,
 * update, and sync or async save.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace TallaRen.Vesta.Common.Interfaces;

public interface IRepository<T> where T : class, IEntity, new()
{
    IQueryable<T> Items { get; }
    
    T? Get(System.Guid guid);
    Task<T?> GetAsync(System.Guid guid, CancellationToken cancel = default);

    /// <summary>
    /// Add returns the stored item, and AddRange returns a list of them.
    /// </summary>
    T Add(T item);

    List<T> AddRange(List<T> items);

    void Update(T item);

    void Remove(System.Guid guid);

    void Save();
    Task SaveAsync(CancellationToken cancel = default);
}
