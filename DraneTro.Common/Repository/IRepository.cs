/*
 * Declares async create, read, update and delete over entities keyed by their IEntity Id; the
 * write operations report success as a bool.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace DraneTro.Common.Repository
{
    public interface IRepository<TKey, TEntity> where TEntity : IEntity<TKey>
    {
        Task<TEntity> Get(TKey id);

        Task<IEnumerable<TEntity>> Get();

        Task<bool> Create(TEntity entity);

        Task<bool> Delete(TEntity entity);

        Task<bool> Update(TEntity entity);
    }
}
