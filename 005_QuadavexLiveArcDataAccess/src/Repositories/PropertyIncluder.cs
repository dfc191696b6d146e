using System.Data.Entity;
using System.Linq;

namespace Quadavex.LiveArc.DataAccess.Repositories
{
    /// <summary>
    /// Builds the query of a set with every property of the entity marked [Include] loaded
    /// eagerly.
    /// </summary>
    public class PropertyIncluder<TEntity> where TEntity : class
    {
        private readonly string[] _includedProperties = typeof(TEntity).GetProperties()
            .Where(p => p.IsDefined(typeof(IncludeAttribute), true))
            .Select(p => p.Name)
            .ToArray();

        public IQueryable<TEntity> BuildQuery(DbSet<TEntity> dbSet)
        {
            IQueryable<TEntity> query = dbSet;
            foreach (var property in _includedProperties)
            {
                query = query.Include(property);
            }
            return query;
        }
    }
}
