/*
 * Upgrades a LiveArc data store from version 1 to version 2 by running SQL UPDATE statements
 * against a database found under a folder in local application data. Seed opens a LiveArcContext
 * on that folder and first applies table-wide updates. It then copies each parent's value down
 * onto its child layer rows (test WeldMode, WPS StringerOrWeave) and renames and re-parameterises
 * a fixed list of root WPS records and their first layer. Reads go through Repository<T> queries
 * and every write goes through db.Database.ExecuteSqlCommand. An exception stops the sequence at
 * the failing statement and is logged, not rethrown.
 */
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Diagnostics;
using Quadavex.LiveArc.DataAccess.Entities.Mig;
using Quadavex.LiveArc.DataAccess.Repositories;
using log4net;

namespace Quadavex.LiveArc.DataAccess
{
    /// <summary>
    /// Static holder for the one-shot version 1 to 2 data upgrade; it keeps no state besides its
    /// logger, so Seed can be called without setup.
    /// </summary>
    public static class SeedFromVersion1To2
    {
        /// <summary>
        /// Used only by the catch block in Seed, so a successful run writes nothing to this log.
        /// </summary>
        readonly static ILog log = LogManager.GetLogger(typeof(SeedFromVersion1To2));

        /// <summary>
        /// Runs every upgrade statement in a fixed order and returns nothing, whether it succeeds
        /// or fails. A caller learns of failure only through the log. Earlier statements are not
        /// undone by this method when a later one throws.
        /// </summary>
        public static void Seed()
        {
            try
            {
                // Requires the AppDataFolderName app setting. If it is absent, the value is null,
                // Path.Combine on the next line throws ArgumentNullException, and the catch block
                // logs it before any SQL has run.
                string directoryName = ConfigurationManager.AppSettings["AppDataFolderName"];
                // The database folder is resolved per user. For example, a setting of Data gives
                // the user's LocalApplicationData path joined with Data, so each Windows account
                // upgrades its own copy.
                var outputPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), directoryName);

                // All raw SQL below goes through this one context, built from the resolved folder
                // path; the repositories used for reading are separate objects created with their
                // own constructor.
                var db = new LiveArcContext(outputPath);

                #region Seeding for massive database item insert
                // for doing massive insert operation, because if we are inserting 
                // many records through entity frame work setting + entity framework insert is very slow since it updates computed 
                // values for each insert item, 
                // need to run these scripts everytime


                ////////////////WPSENTITIES 
                db.Database.ExecuteSqlCommand("UPDATE WPSEntities SET RealtimeGunFeedbackSim='Simextra', RealtimeGunFeedbackWeld='Enabled'");

                ///////////////TESTLAYER
                db.Database.ExecuteSqlCommand("UPDATE TestLayerEntities SET LayerNumber=1");

                ///////////////TEST
                var testrepo = new Repository<TestEntity>(true);
                // Every test row is read here so that its WeldMode can be pushed down onto each of
                // its layers with the UPDATE inside the loop.
                var testentities = testrepo.Query();
                // The stopwatch times only the weld-mode copy loop; it starts right before the
                // loop and is read right after it.
                var time = new Stopwatch();
                time.Start();
                // One UPDATE is issued per test layer, so the work grows with the total layer
                // count across all tests, not with the number of tests.
                foreach (var item in testentities)
                {
                    foreach (var testlayer in item.TestLayers)
                    {
                        // The {0} and {1} placeholders are passed as SQL parameters. If converting
                        // WeldMode yields null, the ?? turns it into an empty string, so the
                        // column receives '' rather than NULL.
                        db.Database.ExecuteSqlCommand("UPDATE TestLayerEntities SET WeldMode={0} WHERE Id={1}", Convert.ToString(item.WeldMode) ?? string.Empty, testlayer.Id);
                    }
                }
                // The elapsed time is read here, before Stop on the next line, and printed to the
                // console in milliseconds.
                Console.WriteLine("Update weldmode time in ms - " + time.ElapsedMilliseconds);
                time.Stop();
                // This single WpsEntity repository serves every named lookup below and the
                // StringerOrWeave copy loop at the end.
                var repo = new Repository<WpsEntity>(true);
                // A record is picked only if it has this exact old name, ParentId 0 and an empty
                // or null AuthorizedBy. FirstOrDefault takes just the first match, so any other
                // matching rows stay untouched. Since the block renames the record, a second run
                // of Seed no longer finds it and skips the block.
                var wps = repo.Query().FirstOrDefault(x => x.WpsName == "1/8TF-2ST-GS-035(DRAG)" && x.ParentId == 0 && string.IsNullOrEmpty(x.AuthorizedBy));
                // When no record matches, the whole block, including its layer changes, is skipped
                // without error.
                if (wps != null)
                {
                    // SET wps name
                    db.Database.ExecuteSqlCommand("UPDATE WpsEntities SET WpsName='1/8T-2F(D)-GMAWS-1' WHERE Id=" + wps.Id);
                    // thickness
                    db.Database.ExecuteSqlCommand("UPDATE WpsEntities SET Thickness='1/8' WHERE Id=" + wps.Id);
                    // second thicknesss
                    db.Database.ExecuteSqlCommand("UPDATE WpsEntities SET SecondaryThickness='1/8' WHERE Id=" + wps.Id);

                    // Only the first layer of the matched record is changed. No ordering is
                    // applied, so which layer counts as first follows the collection's own order.
                    // A WPS with no layers keeps only its header changes.
                    var wpsLayers = wps.WpsLayers.FirstOrDefault();
                    if (wpsLayers != null)
                    {
                        // The numbers are concatenated into quoted SQL literals, so this statement
                        // sends WirefeedSpeed_LowValue='205'; the two volt statements below write
                        // their values the same way as text.
                        db.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET WirefeedSpeed_LowValue='" + 205 + "' WHERE Id=" + wpsLayers.Id);
                        db.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET WirefeedSpeed_HighValue='" + 235 + "' WHERE Id=" + wpsLayers.Id);
                        db.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET Volts_LowValue='17.2' WHERE Id=" + wpsLayers.Id);
                        db.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET Volts_HighValue='19.8' WHERE Id=" + wpsLayers.Id);
                    }
                }

                // Same pattern as the block above, for the (PUSH) variant of the same old name. It
                // writes the same thickness, wire feed and volt values, but a different new name.
                wps = repo.Query().FirstOrDefault(x => x.WpsName == "1/8TF-2ST-GS-035(PUSH)" && x.ParentId == 0 && string.IsNullOrEmpty(x.AuthorizedBy));
                if (wps != null)
                {
                    // SET wps name
                    db.Database.ExecuteSqlCommand("UPDATE WpsEntities SET WpsName='1/8T-2F(P)-GMAWS-1' WHERE Id=" + wps.Id);
                    // thickness
                    db.Database.ExecuteSqlCommand("UPDATE WpsEntities SET Thickness='1/8' WHERE Id=" + wps.Id);
                    // second thicknesss
                    db.Database.ExecuteSqlCommand("UPDATE WpsEntities SET SecondaryThickness='1/8' WHERE Id=" + wps.Id);

                    // As before, only the first layer of this matched record receives the range
                    // values.
                    var wpsLayers = wps.WpsLayers.FirstOrDefault();
                    if (wpsLayers != null)
                    {
                        db.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET WirefeedSpeed_LowValue='" + 205 + "' WHERE Id=" + wpsLayers.Id);
                        db.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET WirefeedSpeed_HighValue='" + 235 + "' WHERE Id=" + wpsLayers.Id);
                        db.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET Volts_LowValue='17.2' WHERE Id=" + wpsLayers.Id);
                        db.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET Volts_HighValue='19.8' WHERE Id=" + wpsLayers.Id);
                    }
                }

                //LAP DRAG PREMIUM
                wps = repo.Query().FirstOrDefault(x => x.WpsName == "1/8LF-2ST-GS-035(DRAG)" && x.ParentId == 0 && string.IsNullOrEmpty(x.AuthorizedBy));
                // Lap drag block: the old name's LF becomes Lap in the new name, with the same 1/8
                // thickness and the same 205 to 235 and 17.2 to 19.8 ranges as the blocks above.
                if (wps != null)
                {
                    // SET wps name
                    db.Database.ExecuteSqlCommand("UPDATE WpsEntities SET WpsName='1/8Lap-2F(D)-GMAWS-1' WHERE Id=" + wps.Id);
                    // thickness
                    db.Database.ExecuteSqlCommand("UPDATE WpsEntities SET Thickness='1/8' WHERE Id=" + wps.Id);
                    // second thicknesss
                    db.Database.ExecuteSqlCommand("UPDATE WpsEntities SET SecondaryThickness='1/8' WHERE Id=" + wps.Id);

                    // A record without layers is still renamed and given its thickness; only the
                    // layer updates are skipped.
                    var wpsLayers = wps.WpsLayers.FirstOrDefault();
                    if (wpsLayers != null)
                    {
                        db.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET WirefeedSpeed_LowValue='" + 205 + "' WHERE Id=" + wpsLayers.Id);
                        db.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET WirefeedSpeed_HighValue='" + 235 + "' WHERE Id=" + wpsLayers.Id);
                        db.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET Volts_LowValue='17.2' WHERE Id=" + wpsLayers.Id);
                        db.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET Volts_HighValue='19.8' WHERE Id=" + wpsLayers.Id);
                    }
                }
                // The PUSH counterpart of the lap block above, writing identical values apart from
                // the new name.
                wps = repo.Query().FirstOrDefault(x => x.WpsName == "1/8LF-2ST-GS-035(PUSH)" && x.ParentId == 0 && string.IsNullOrEmpty(x.AuthorizedBy));
                if (wps != null)
                {
                    // SET wps name
                    db.Database.ExecuteSqlCommand("UPDATE WpsEntities SET WpsName='1/8Lap-2F(P)-GMAWS-1' WHERE Id=" + wps.Id);
                    // thickness
                    db.Database.ExecuteSqlCommand("UPDATE WpsEntities SET Thickness='1/8' WHERE Id=" + wps.Id);
                    // second thicknesss
                    db.Database.ExecuteSqlCommand("UPDATE WpsEntities SET SecondaryThickness='1/8' WHERE Id=" + wps.Id);

                    var wpsLayers = wps.WpsLayers.FirstOrDefault();
                    if (wpsLayers != null)
                    {
                        db.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET WirefeedSpeed_LowValue='" + 205 + "' WHERE Id=" + wpsLayers.Id);
                        db.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET WirefeedSpeed_HighValue='" + 235 + "' WHERE Id=" + wpsLayers.Id);
                        db.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET Volts_LowValue='17.2' WHERE Id=" + wpsLayers.Id);
                        db.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET Volts_HighValue='19.8' WHERE Id=" + wpsLayers.Id);
                    }
                }

                //BUTT TBM   
                wps = repo.Query().FirstOrDefault(x => x.WpsName == "1/8BS-1ST-GS-035(PUSH)" && x.ParentId == 0 && string.IsNullOrEmpty(x.AuthorizedBy));
                // Differs from the 1/8 blocks above: it also sets WeldSize on the header, and it
                // writes its own wire feed and volt ranges to the first layer.
                if (wps != null)
                {
                    // SET wps name
                    db.Database.ExecuteSqlCommand("UPDATE WpsEntities SET WpsName='1/8Butt-1G(P)-GMAWS-1' WHERE Id=" + wps.Id);
                    // weld size
                    db.Database.ExecuteSqlCommand("UPDATE WpsEntities SET WeldSize='1/16 in.' WHERE Id=" + wps.Id);
                    // thickness
                    db.Database.ExecuteSqlCommand("UPDATE WpsEntities SET Thickness='1/8' WHERE Id=" + wps.Id);
                    // second thicknesss
                    db.Database.ExecuteSqlCommand("UPDATE WpsEntities SET SecondaryThickness='1/8' WHERE Id=" + wps.Id);

                    // This layer gets a travel-speed triplet in addition to the usual ranges: low
                    // 5, preferred 9, high 15.
                    var wpsLayers = wps.WpsLayers.FirstOrDefault();
                    if (wpsLayers != null)
                    {
                        // Wire feed 186 to 214 and volts 15.8 to 18.2 here, instead of the 205 to
                        // 235 and 17.2 to 19.8 used by the other 1/8 blocks.
                        db.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET WirefeedSpeed_LowValue='" + 186 + "' WHERE Id=" + wpsLayers.Id);
                        db.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET WirefeedSpeed_HighValue='" + 214 + "' WHERE Id=" + wpsLayers.Id);
                        db.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET Volts_LowValue='15.8' WHERE Id=" + wpsLayers.Id);
                        db.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET Volts_HighValue='18.2' WHERE Id=" + wpsLayers.Id);
                        db.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET TravelSpeed_LowValue='" + 5 + "' WHERE Id=" + wpsLayers.Id);
                        db.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET TravelSpeed_PreferredValue='" + 9 + "' WHERE Id=" + wpsLayers.Id);
                        db.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET TravelSpeed_HighValue='" + 15 + "' WHERE Id=" + wpsLayers.Id);
                    }
                }

                //3/16" DRAG PREMIUM
                wps = repo.Query().FirstOrDefault(x => x.WpsName == "3/16TF-2ST-GS-035(DRAG)" && x.ParentId == 0 && string.IsNullOrEmpty(x.AuthorizedBy));
                // First 3/16 block: thickness and secondary thickness become 3/16, and the first
                // layer gets wire feed 223 to 257 with the same 17.2 to 19.8 volt range as the 1/8
                // blocks.
                if (wps != null)
                {
                    // SET wps name
                    db.Database.ExecuteSqlCommand("UPDATE WpsEntities SET WpsName='3/16T-2F(D)-GMAWS-1' WHERE Id=" + wps.Id);
                    // thickness
                    db.Database.ExecuteSqlCommand("UPDATE WpsEntities SET Thickness='3/16' WHERE Id=" + wps.Id);
                    // second thicknesss
                    db.Database.ExecuteSqlCommand("UPDATE WpsEntities SET SecondaryThickness='3/16' WHERE Id=" + wps.Id);

                    var wpsLayers = wps.WpsLayers.FirstOrDefault();
                    if (wpsLayers != null)
                    {
                        db.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET WirefeedSpeed_LowValue='" + 223 + "' WHERE Id=" + wpsLayers.Id);
                        db.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET WirefeedSpeed_HighValue='" + 257 + "' WHERE Id=" + wpsLayers.Id);
                        db.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET Volts_LowValue='17.2' WHERE Id=" + wpsLayers.Id);
                        db.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET Volts_HighValue='19.8' WHERE Id=" + wpsLayers.Id);
                    }
                }
                // The PUSH counterpart of the 3/16 drag block. It is the only block in the method
                // that also writes CTWD values.
                wps = repo.Query().FirstOrDefault(x => x.WpsName == "3/16TF-2ST-GS-035(PUSH)" && x.ParentId == 0 && string.IsNullOrEmpty(x.AuthorizedBy));
                if (wps != null)
                {
                    // SET wps name
                    db.Database.ExecuteSqlCommand("UPDATE WpsEntities SET WpsName='3/16T-2F(P)-GMAWS-1' WHERE Id=" + wps.Id);
                    // thickness
                    db.Database.ExecuteSqlCommand("UPDATE WpsEntities SET Thickness='3/16' WHERE Id=" + wps.Id);
                    // second thicknesss
                    db.Database.ExecuteSqlCommand("UPDATE WpsEntities SET SecondaryThickness='3/16' WHERE Id=" + wps.Id);

                    // Besides the wire feed and volt ranges, this layer receives a CTWD triplet of
                    // low 0.28, preferred 0.38 and high 0.48.
                    var wpsLayers = wps.WpsLayers.FirstOrDefault();
                    if (wpsLayers != null)
                    {
                        db.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET WirefeedSpeed_LowValue='" + 223 + "' WHERE Id=" + wpsLayers.Id);
                        db.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET WirefeedSpeed_HighValue='" + 257 + "' WHERE Id=" + wpsLayers.Id);
                        db.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET Volts_LowValue='17.2' WHERE Id=" + wpsLayers.Id);
                        db.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET Volts_HighValue='19.8' WHERE Id=" + wpsLayers.Id);
                        db.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET CTWD_LowValue='0.28' WHERE Id=" + wpsLayers.Id);
                        db.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET CTWD_PreferredValue='0.38' WHERE Id=" + wpsLayers.Id);

                        db.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET CTWD_HighValue='0.48' WHERE Id=" + wpsLayers.Id);

                    }
                }

                //3/16 LAP PUSH PREMIUM
                wps = repo.Query().FirstOrDefault(x => x.WpsName == "3/16LF-2ST-G-035(PUSH)" && x.ParentId == 0 && string.IsNullOrEmpty(x.AuthorizedBy));
                // The lookup name ends in G-035 rather than GS-035, unlike the blocks above. The
                // exact string must match for the block to run.
                if (wps != null)
                {
                    // SET wps name
                    db.Database.ExecuteSqlCommand("UPDATE WpsEntities SET WpsName='3/16Lap-2F(P)-GMAW-1' WHERE Id=" + wps.Id);
                    // thickness
                    db.Database.ExecuteSqlCommand("UPDATE WpsEntities SET Thickness='3/16' WHERE Id=" + wps.Id);
                    // second thicknesss
                    db.Database.ExecuteSqlCommand("UPDATE WpsEntities SET SecondaryThickness='3/16' WHERE Id=" + wps.Id);
                    // GasComposition is written only in this block and the next one; every other
                    // WPS keeps its existing gas value.
                    db.Database.ExecuteSqlCommand("UPDATE WpsEntities SET GasComposition='90% AR / 10% CO2' WHERE Id=" + wps.Id);
                    // The first layer gets the widest ranges in this method: wire feed 349 to 401
                    // and volts 23.7 to 27.3.
                    var wpsLayers = wps.WpsLayers.FirstOrDefault();
                    if (wpsLayers != null)
                    {
                        db.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET WirefeedSpeed_LowValue='" + 349 + "' WHERE Id=" + wpsLayers.Id);
                        db.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET WirefeedSpeed_HighValue='" + 401 + "' WHERE Id=" + wpsLayers.Id);
                        db.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET Volts_LowValue='23.7' WHERE Id=" + wpsLayers.Id);
                        db.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET Volts_HighValue='27.3' WHERE Id=" + wpsLayers.Id);
                    }
                }
                //3/16" PUSH PREMIUM
                wps = repo.Query().FirstOrDefault(x => x.WpsName == "3/16TF-2ST-G-045(PUSH)" && x.ParentId == 0 && string.IsNullOrEmpty(x.AuthorizedBy));
                // Same 3/16 thickness and gas composition as the lap block above, but the lookup
                // name carries 045, and the layer's wire feed range is 288 to 332.
                if (wps != null)
                {
                    // SET wps name
                    db.Database.ExecuteSqlCommand("UPDATE WpsEntities SET WpsName='3/16T-2F(P)-GMAW-1' WHERE Id=" + wps.Id);
                    // thickness
                    db.Database.ExecuteSqlCommand("UPDATE WpsEntities SET Thickness='3/16' WHERE Id=" + wps.Id);
                    // second thicknesss
                    db.Database.ExecuteSqlCommand("UPDATE WpsEntities SET SecondaryThickness='3/16' WHERE Id=" + wps.Id);
                    //gas composition
                    db.Database.ExecuteSqlCommand("UPDATE WpsEntities SET GasComposition='90% AR / 10% CO2' WHERE Id=" + wps.Id);
                    var wpsLayers = wps.WpsLayers.FirstOrDefault();
                    if (wpsLayers != null)
                    {
                        // The volt range 23.7 to 27.3 is shared with the block above; only the
                        // wire feed limits differ.
                        db.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET WirefeedSpeed_LowValue='" + 288 + "' WHERE Id=" + wpsLayers.Id);
                        db.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET WirefeedSpeed_HighValue='" + 332 + "' WHERE Id=" + wpsLayers.Id);
                        db.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET Volts_LowValue='23.7' WHERE Id=" + wpsLayers.Id);
                        db.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET Volts_HighValue='27.3' WHERE Id=" + wpsLayers.Id);
                    }
                }

                // This block, and the lap block after it, blank both transfer-mode columns in
                // addition to renaming and setting the 3/16 thickness.
                wps = repo.Query().FirstOrDefault(x => x.WpsName == "3/16TF-2ST-FG-052(DRAG)" && x.ParentId == 0 && string.IsNullOrEmpty(x.AuthorizedBy));
                if (wps != null)
                {
                    // SET wps name
                    db.Database.ExecuteSqlCommand("UPDATE WpsEntities SET WpsName='3/16T-2F(D)-FCAWG-1' WHERE Id=" + wps.Id);
                    // thickness
                    db.Database.ExecuteSqlCommand("UPDATE WpsEntities SET Thickness='3/16' WHERE Id=" + wps.Id);
                    // second thicknesss
                    db.Database.ExecuteSqlCommand("UPDATE WpsEntities SET SecondaryThickness='3/16' WHERE Id=" + wps.Id);
                    // Concatenating string.Empty yields the literal '', so TransferMode becomes an
                    // empty string rather than NULL; TransferModeTwo on the next line is handled
                    // the same way.
                    db.Database.ExecuteSqlCommand("UPDATE WpsEntities SET TransferMode='" + string.Empty + "' WHERE Id=" + wps.Id);
                    db.Database.ExecuteSqlCommand("UPDATE WpsEntities SET TransferModeTwo='" + string.Empty + "' WHERE Id=" + wps.Id);

                    // The first layer gets wire feed 256 to 294 and volts 24.2 to 27.8, values
                    // that this block and the next one share.
                    var wpsLayers = wps.WpsLayers.FirstOrDefault();
                    if (wpsLayers != null)
                    {
                        db.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET WirefeedSpeed_LowValue='" + 256 + "' WHERE Id=" + wpsLayers.Id);
                        db.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET WirefeedSpeed_HighValue='" + 294 + "' WHERE Id=" + wpsLayers.Id);
                        db.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET Volts_LowValue='24.2' WHERE Id=" + wpsLayers.Id);
                        db.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET Volts_HighValue='27.8' WHERE Id=" + wpsLayers.Id);
                    }
                }

                //3/16 LAP DRAG ELITE
                wps = repo.Query().FirstOrDefault(x => x.WpsName == "3/16LF-2ST-FG-052(DRAG)" && x.ParentId == 0 && string.IsNullOrEmpty(x.AuthorizedBy));
                // Lap counterpart of the block above, with identical header and layer values apart
                // from the new name.
                if (wps != null)
                {
                    // SET wps name
                    db.Database.ExecuteSqlCommand("UPDATE WpsEntities SET WpsName='3/16Lap-2F(D)-FCAWG-1' WHERE Id=" + wps.Id);
                    // thickness
                    db.Database.ExecuteSqlCommand("UPDATE WpsEntities SET Thickness='3/16' WHERE Id=" + wps.Id);
                    // second thicknesss
                    db.Database.ExecuteSqlCommand("UPDATE WpsEntities SET SecondaryThickness='3/16' WHERE Id=" + wps.Id);
                    // As in the previous block, both transfer-mode columns are set to empty
                    // strings.
                    db.Database.ExecuteSqlCommand("UPDATE WpsEntities SET TransferMode='" + string.Empty + "' WHERE Id=" + wps.Id);
                    db.Database.ExecuteSqlCommand("UPDATE WpsEntities SET TransferModeTwo='" + string.Empty + "' WHERE Id=" + wps.Id);
                    var wpsLayers = wps.WpsLayers.FirstOrDefault();
                    if (wpsLayers != null)
                    {
                        db.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET WirefeedSpeed_LowValue='" + 256 + "' WHERE Id=" + wpsLayers.Id);
                        db.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET WirefeedSpeed_HighValue='" + 294 + "' WHERE Id=" + wpsLayers.Id);
                        db.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET Volts_LowValue='24.2' WHERE Id=" + wpsLayers.Id);
                        db.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET Volts_HighValue='27.8' WHERE Id=" + wpsLayers.Id);
                    }
                }


                //strigner weave all wps name
                foreach (var item in repo.Query())
                {
                    // Runs over every WPS row after the renames, with no ParentId or AuthorizedBy
                    // filter, and copies each record's StringerOrWeave onto every one of its
                    // layers. Records without layers produce no statement.
                    foreach (var layer in item.WpsLayers)
                    {
                        // Parameterised like the weld-mode update. A null conversion result
                        // becomes an empty string, so each layer column ends up holding its
                        // parent's value or ''.
                        db.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET StringerOrWeave={0} WHERE Id={1}", Convert.ToString(item.StringerOrWeave) ?? string.Empty, layer.Id);
                    }
                }

                #endregion
            }
            catch (Exception ex)
            {
                // Any failure, whether a missing setting, a SQL error or a query exception, ends
                // up here. The exception is not rethrown, so Seed returns normally and statements
                // that already ran stay applied.
                log.Error("VALIDATION ERROR");
                // InnerException is logged before Message, because it often carries the
                // database-level cause of a failed ExecuteSqlCommand.
                log.Error(ex.InnerException);
                log.Error(ex.Message);
                log.Error("VALIDATION ERROR");
            }




        }
    }
}
