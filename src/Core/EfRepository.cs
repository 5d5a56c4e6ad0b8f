/*
 * Implements IRepository over AsaasDbContext: each write saves at once, and Table hands out a
 * query that runs only when enumerated. All repositories resolved in one scope share the context,
 * so an entity read through one is tracked for the others.
 */
using Microsoft.EntityFrameworkCore;

namespace CYBEREL.Data.Core
{
    /// <summary>
    /// The EF Core repository over the one database context.
    /// </summary>
    public class EfRepository<T> : IRepository<T> where T : class
    {
        private readonly AsaasDbContext _context;

        public EfRepository(AsaasDbContext context)
        {
            _context = context;
        }

        public IQueryable<T> Table => _context.Set<T>();

        public T GetById(object id)
        {
            // Find returns an entity already tracked by this context without querying, else looks
            // it up by key; an unknown key gives null.
            return _context.Set<T>().Find(id);
        }

        public T Insert(T entity)
        {
            _context.Set<T>().Add(entity);
            _context.SaveChanges();
            return entity;
        }

        public async Task<T> InsertAsync(T entity)
        {
            await _context.Set<T>().AddAsync(entity);
            await _context.SaveChangesAsync();
            return entity;
        }

        public T Update(T entity)
        {
            // Update marks every property as modified, so all columns are written, not only the
            // changed ones.
            _context.Set<T>().Update(entity);
            _context.SaveChanges();
            return entity;
        }

        public async Task<T> UpdateAsync(T entity)
        {
            _context.Set<T>().Update(entity);
            await _context.SaveChangesAsync();
            return entity;
        }

        public async Task<T> DeleteAsync(T entity)
        {
            _context.Set<T>().Remove(entity);
            await _context.SaveChangesAsync();
            return entity;
        }

        public int SaveChanges()
        {
            return _context.SaveChanges();
        }
    }
}
