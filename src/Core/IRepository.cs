namespace CYBEREL.Data.Core
{
    /// <summary>
    /// Reads and writes one kind of entity. Each write is saved at once.
    /// </summary>
    public interface IRepository<T> where T : class
    {
        IQueryable<T> Table { get; }

        T GetById(object id);

        T Insert(T entity);

        Task<T> InsertAsync(T entity);

        T Update(T entity);

        Task<T> UpdateAsync(T entity);

        Task<T> DeleteAsync(T entity);

        int SaveChanges();
    }
}
