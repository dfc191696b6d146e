/*
 * Generic data access for one entity type over an Entity Framework context backed by a SQL Server
 * Compact file in the user's local application data folder. The constructor prepares that folder,
 * picks a shared or private context, sets up migrations and the connection factory, and
 * initializes the database before any operation runs. Add, Update and Delete only stage changes,
 * and nothing is written until SaveChanges is called.
 */
using System;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.IO;
using System.Linq;
using System.Configuration;
using Quadavex.LiveArc.Services;
using System.Linq.Expressions;
using Quadavex.LiveArc.DataAccess;
using System.Data;
using Quadavex.LiveArc.DataAccess.Entities.Mig;
using Quadavex.LiveArc.DataAccess.Migrations;

namespace Quadavex.LiveArc.DataAccess.Repositories
{
    /// <summary>
    /// Repository
    /// </summary>
    public class Repository<TEntity> where TEntity : class
    {
        /// <summary>
        /// Tipo de dato DbSet
        /// </summary>
        private readonly DbSet<TEntity> _dbSet;

        /// <summary>
        /// Tipo de dato <see cref="PropertyIncluder{T}"/>
        /// </summary>
        private static readonly PropertyIncluder<TEntity> Includer = new PropertyIncluder<TEntity>();

        private readonly LiveArcContext _context;

        /// <summary>
        /// Primer constructor de la clase Repository
        /// </summary>
        public Repository() : this(false)
        {
        }
        /// <summary>
        /// Segundo constructor de la clase Repository
        /// </summary>
        /// <param name="useGlobalContext">tipo de dato booleano</param>
        public Repository(bool useGlobalContext)
        {
            // The AppDataFolderName setting must exist; if it is missing, AppSettings returns null
            // and ToString throws.
            var dataFolderName = ConfigurationManager.AppSettings["AppDataFolderName"].ToString();
            var appDataFolder = Path.Combine( Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), dataFolderName);
            if (!Directory.Exists(appDataFolder)) Directory.CreateDirectory(appDataFolder);

            if (useGlobalContext)
                _context = EntityContext.Instance;
            else
            {
                _context = new LiveArcContext(appDataFolder);
                // Automatic change detection is off for private contexts, so SaveChanges must call
                // DetectChanges itself.
                _context.Configuration.AutoDetectChangesEnabled = false;
            }
            // The initializer and connection factory are static settings, so each construction
            // resets them for the whole application; they must be set before Initialize.
            Database.SetInitializer(new MigrateDatabaseToLatestVersion<LiveArcContext, Migrations.Configuration>());
            Database.DefaultConnectionFactory = new SqlCeConnectionFactory(
                "System.Data.SqlServerCe.4.0",
                appDataFolder,
                "Data Source=" + appDataFolder + "\\Quadavex.LiveArc.Database.sdf");
            // Passing false means migrations run only if they have not already run for this
            // context type.
            _context.Database.Initialize(false);
            _dbSet = _context.Set<TEntity>();
            _context.Configuration.ValidateOnSaveEnabled = false;

        }
        /// <summary>
        /// Agrega un objeto
        /// </summary>
        /// <param name="entity">tipo de dato objeto</param>
        public void Add(TEntity entity)
        {
            _dbSet.Add(entity);
        }

        public void Update(TEntity entity)
        {
            // Attaches a detached entity and marks every property as modified, so all columns are
            // written.
            _context.Entry(entity).State = EntityState.Modified;
        }
        public TEntity Find(object id)
        {
            return _dbSet.Find(id);
        }

        public void Delete(object id)
        {
            // If no row matches the id, Find returns null and Entry then throws.
            Delete(Find(id));
        }

        public void Delete(TEntity entity)
        {
            // Remove rejects detached entities, so a detached entity is attached first and then
            // marked Deleted.
            if (_context.Entry(entity).State == EntityState.Detached)
            {
                _dbSet.Attach(entity);
            }
            _dbSet.Remove(entity);
        }

        public IQueryable<TEntity> Query()
        {            
            return Includer.BuildQuery(this._dbSet);
        }

        public int SaveChanges()
        {
            _context.ChangeTracker.DetectChanges();
            return _context.SaveChanges();
        }
        public int Count()
        {
            return _dbSet.Count();
        }

        public TEntity Single(Expression<Func<TEntity, bool>> predicate)
        {
            // Throws if no entity matches the predicate, or if more than one does.
            return _dbSet.Single(predicate);
        }
    }
}
