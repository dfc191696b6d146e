/*
 * Configures Entity Framework migrations for LiveArcContext so that schema changes apply
 * automatically, even when they drop columns and the data in them; Seed inserts nothing.
 */
using System.Data.Entity;
using System.Data.Entity.Migrations;
using log4net;
using log4net.Appender;
using log4net.Layout;
using Quadavex.LiveArc.DataAccess.Entities;

namespace Quadavex.LiveArc.DataAccess.Migrations
{
    internal sealed class Configuration : DbMigrationsConfiguration<LiveArcContext>
    {
        public Configuration()
        {
            AutomaticMigrationsEnabled = true;
            AutomaticMigrationDataLossAllowed = true;
        }

        protected override void Seed(LiveArcContext context)
        {
        }
    }
}
