using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.Entity;
using System.IO;
using System.Linq;
using Quadavex.LiveArc.DataAccess.Entities;
using Quadavex.LiveArc.DataAccess.Entities.Mig;

namespace Quadavex.LiveArc.DataAccess
{
    /// <summary>
    /// Seeds a new database, and adds the standard procedures that each version upgrade brings.
    /// The procedures are those of QuadavexSeedInitialzer and QuadavexStickAssignments. A group
    /// adds only the procedures whose name the database does not hold, so running it again adds
    /// nothing. Like the SeedFromVersion steps, each method opens its own context on the database
    /// in the data folder, which a Repository has already set up.
    /// </summary>
    public static class LiveArcContextSeedInitializer
    {
        /// <summary>
        /// The first wire-feed procedures, each with the version 1 name that SeedFromVersion1To2
        /// renames to it.
        /// </summary>
        private static readonly Dictionary<string, string> FirstProcedures = new Dictionary<string, string>
        {
            { "1/8T-2F(D)-GMAWS-1", "1/8TF-2ST-GS-035(DRAG)" },
            { "1/8T-2F(P)-GMAWS-1", "1/8TF-2ST-GS-035(PUSH)" },
            { "1/8Lap-2F(D)-GMAWS-1", "1/8LF-2ST-GS-035(DRAG)" },
            { "1/8Lap-2F(P)-GMAWS-1", "1/8LF-2ST-GS-035(PUSH)" },
            { "1/8Butt-1G(P)-GMAWS-1", "1/8BS-1ST-GS-035(PUSH)" },
            { "3/16T-2F(D)-GMAWS-1", "3/16TF-2ST-GS-035(DRAG)" },
            { "3/16T-2F(P)-GMAWS-1", "3/16TF-2ST-GS-035(PUSH)" },
            { "3/16Lap-2F(P)-GMAW-1", "3/16LF-2ST-G-035(PUSH)" },
            { "3/16T-2F(P)-GMAW-1", "3/16TF-2ST-G-045(PUSH)" },
            { "3/16T-2F(D)-FCAWG-1", "3/16TF-2ST-FG-052(DRAG)" },
            { "3/16Lap-2F(D)-FCAWG-1", "3/16LF-2ST-FG-052(DRAG)" }
        };

        /// <summary>
        /// The version row and every standard procedure, for a database that has none yet.
        /// </summary>
        public static void SeedData(int version)
        {
            var context = CreateContext();
            context.DBVersionEntity.Add(new DBVersionEntity { DatabaseVersionNumber = version });
            // SeedAssignments saves the version row together with the procedures.
            QuadavexSeedInitialzer.SeedAssignments(context);
        }

        /// <summary>
        /// The first procedures that the database holds under neither their name nor their
        /// version 1 name.
        /// </summary>
        public static void SeedMissingQuadavexAssignments()
        {
            SeedWireAssignments(FirstProcedures.Keys, name => FirstProcedures[name]);
        }

        /// <summary>
        /// The three-layer fillet procedures.
        /// </summary>
        public static void SeedMultipassQuadavexAssignments()
        {
            SeedWireAssignments(new[] { "1/8T-2F(D)-GMAWS-3", "1/8T-2F(P)-GMAWS-3" }, name => name);
        }

        /// <summary>
        /// The vertical, overhead and horizontal procedures.
        /// </summary>
        public static void SeedOutOfPositionQuadavexAssignments()
        {
            SeedWireAssignments(new[] { "1/8T-3F(Dwn)-GMAWS-1", "1/8T-4F(P)-GMAWS-1", "1/8Butt-2G(P)-GMAWS-1", "1/8Butt-3G(Dwn)-GMAWS-1", "1/8Butt-4G(P)-GMAWS-1" }, name => name);
        }

        /// <summary>
        /// The groove procedures of three and four layers.
        /// </summary>
        public static void SeedMultipassGrooveQuadavexAssignments()
        {
            SeedWireAssignments(new[] { "3/8V-1G(P)-GMAWS-4", "3/8Bevel-1G(P)-GMAWS-4", "3/8V-3G(P)-GMAWS-3" }, name => name);
        }

        public static void SeedStickAssignments()
        {
            var context = CreateContext();
            var held = context.StickWpsEntity.Select(w => w.WpsName).ToList();
            var stickAssignments = new[]
            {
                QuadavexStickAssignments.StickAssignment1, QuadavexStickAssignments.StickAssignment2,
                QuadavexStickAssignments.StickAssignment3, QuadavexStickAssignments.StickAssignment4,
                QuadavexStickAssignments.StickAssignment5, QuadavexStickAssignments.StickAssignment6,
                QuadavexStickAssignments.StickAssignment7, QuadavexStickAssignments.StickAssignment8
            };
            context.StickWpsEntity.AddRange(stickAssignments.Where(w => !held.Contains(w.WpsName)));
            context.SaveChanges();
        }

        /// <summary>
        /// One summary row per user and parent procedure that has tests and no summary yet: each
        /// test set with a test is one attempt, and the high score and pass come from the sets'
        /// own scoring.
        /// </summary>
        public static void SeedSummaryInfo()
        {
            var context = CreateContext();
            var held = context.SummaryInfoEntity.ToList();
            var attempts = context.TestSetEntity.ToList()
                .Where(s => s.User != null && s.Wps != null && s.Tests.Any())
                .GroupBy(s => new { UserId = s.User.Id, WpsId = s.Wps.ParentId == 0 ? s.Wps.Id : s.Wps.ParentId })
                .Where(g => !held.Any(h => h.UserId == g.Key.UserId && h.WpsId == g.Key.WpsId));
            foreach (var sets in attempts)
            {
                context.SummaryInfoEntity.Add(new SummaryInfoEntity
                {
                    UserId = sets.Key.UserId,
                    WpsId = sets.Key.WpsId,
                    NumberOfAttempts = sets.Count(),
                    HighScore = Math.Max(0, sets.Max(s => s.GetHighScore())),
                    Passed = sets.Any(s => s.HasPassed()),
                    LastTestDate = sets.Max(s => s.TestDate)
                });
            }
            context.SaveChanges();
        }

        /// <summary>
        /// Adds the named standard procedures that the database holds neither under their name nor
        /// under formerName(name).
        /// </summary>
        private static void SeedWireAssignments(IEnumerable<string> names, Func<string, string> formerName)
        {
            var context = CreateContext();
            var held = context.WPS.Select(w => w.WpsName).ToList();
            List<WpsEntity> standard;
            using (var standardAssignments = new StandardAssignments(DataFolder()))
            {
                standard = standardAssignments.WPS.Local.ToList();
            }
            context.WPS.AddRange(standard.Where(w => names.Contains(w.WpsName) && !held.Contains(w.WpsName) && !held.Contains(formerName(w.WpsName))));
            context.SaveChanges();
        }

        private static string DataFolder()
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), ConfigurationManager.AppSettings["AppDataFolderName"]);
        }

        private static LiveArcContext CreateContext()
        {
            return new LiveArcContext(DataFolder());
        }

        /// <summary>
        /// Holds the procedures that QuadavexSeedInitialzer.SeedAssignments queues, without saving
        /// them, so a group can take its own.
        /// </summary>
        private class StandardAssignments : LiveArcContext
        {
            static StandardAssignments()
            {
                Database.SetInitializer<StandardAssignments>(null);
            }

            public StandardAssignments(string dataFolder) : base(dataFolder)
            {
                QuadavexSeedInitialzer.SeedAssignments(this);
            }

            public override int SaveChanges()
            {
                return 0;
            }
        }
    }
}
