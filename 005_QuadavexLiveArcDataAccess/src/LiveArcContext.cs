/*
 * Defines the Entity Framework 6 context for the LiveArc store, exposing one queryable, saveable
 * set per entity type: database version, students, users and their stick preferences, WPS records,
 * test sets, tests, layers and summaries, plus a parallel group of Stick entities. Callers query
 * and add through these sets and persist with SaveChanges.
 */
using System.Data.Entity.ModelConfiguration.Conventions;
using Quadavex.LiveArc.DataAccess.Entities;
using System.Data.Entity;
using Quadavex.LiveArc.DataAccess.Entities.Mig;
using Quadavex.LiveArc.DataAccess.Entities.Stick;

namespace Quadavex.LiveArc.DataAccess
{

    public class LiveArcContext : DbContext
    {

        public LiveArcContext()
        {
        }

        /// <summary>
        /// Hands the string straight to DbContext, which reads it as a connection string or a
        /// connection name.
        /// </summary>
        public LiveArcContext(string connectionString)
            : base(connectionString)
        {
        }

        public DbSet<DBVersionEntity> DBVersionEntity { get; set; }

        public DbSet<Student> Student { get; set; }

        public DbSet<UserEntity> User { get; set; }

        public DbSet<UserStickPreferencesEntity> UserStickPreferences { get; set; }

        public DbSet<WpsEntity> WPS { get; set; }

        public DbSet<TestSetEntity> TestSetEntity { get; set; }

        public DbSet<TestEntity> TestEntity { get; set; }

        public DbSet<TestLayerEntity> TestLayerEntity { get; set; }

        public DbSet<SummaryInfoEntity> SummaryInfoEntity { get; set; }

        public DbSet<StickWpsEntity> StickWpsEntity { get; set; }

        public DbSet<StickWpsLayerEntity> StickWpsLayerEntity { get; set; }

        public DbSet<StickSummaryInfoEntity> StickSummaryInfoEntity { get; set; }

        public DbSet<StickTestSetEntity> StickTestSetEntity { get; set; }

        public DbSet<StickTestEntity> StickTestEntity { get; set; }

        public DbSet<StickTestLayerEntity> StickTestLayerEntity { get; set; }


    }

}
