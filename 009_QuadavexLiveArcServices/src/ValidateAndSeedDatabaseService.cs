/*
 * Exposes GET handlers that create the database's version record and step it forward one version
 * at a time. Each handler builds its own Repository<DBVersionEntity>, reads the first version row,
 * runs seed routines when the stored number matches that handler's starting version, then
 * increments the number and saves it. The upgrade handlers are meant to be called in order (1→2,
 * 2→3, 3→4, 4→5), because each acts only on its own source version. Any exception is caught and
 * reported through Success = false and the exception message.
 */
using System;
using System.Linq;
using Quadavex.LiveArc.DataAccess;
using Quadavex.LiveArc.DataAccess.Entities;
using Quadavex.LiveArc.DataAccess.Repositories;
using Quadavex.LiveArc.ServiceModels;
using ServiceStack.ServiceInterface;

namespace Quadavex.LiveArc.Services
{
    public class ValidateAndSeedDatabaseService : Service
    {
        /// <summary>
        /// Seeds a fresh database when the version table is empty, then returns the version number
        /// found in the first row.
        /// </summary>
        public InitializeDatabaseResponse Get(InitializeDatabaseRequest request)
        {
            var response = new InitializeDatabaseResponse();

            try
            {
                var repository = new Repository<DBVersionEntity>();

                // Any() only tests whether a row exists, so an already-seeded database is never
                // seeded again.
                var any = repository.Query().Any();

                if (!any)
                {                    
                        // The version to seed comes from the caller's application settings, not
                        // from a constant in this service.
                        LiveArcContextSeedInitializer.SeedData(request.DBVersionFromApplicationSettings);   
                }


                // First() throws on an empty table, so if seeding adds no version row the catch
                // block reports failure.
                response.CurrentDatabaseVersionInDB = repository.Query().First().DatabaseVersionNumber;

                response.Success = true;                
            }
            catch (Exception ex)
            {
                response.Success = false;
                response.ResponseStatus.Message = ex.Message;
                
            }

            return response;
        }

        /// <summary>
        /// Upgrades a version-1 database to version 2; any other stored version is left unchanged.
        /// </summary>
        public ValidateAndSeedDatabase_1_To_2_Response Get(ValidateAndSeedDatabase_1_To_2 request)
        {
            var response = new ValidateAndSeedDatabase_1_To_2_Response();

            try
            {

                var repository = new Repository<DBVersionEntity>();

                var dbVersion = repository.Query().FirstOrDefault();

                // With no version row, nothing is upgraded but Success is still set to true.
                if (dbVersion != null)
                {

                    int currentVersionNumber = dbVersion.DatabaseVersionNumber;

                    // Nothing runs when the stored version already equals the requested target;
                    // the inner check also requires the stored version to be exactly 1. Example:
                    // stored 1, request 2 → all seeds run and the row becomes 2. Stored 3, request
                    // 2 → nothing changes.
                    if (currentVersionNumber != request.DatabaseVersionNumber)
                    {
                        if (currentVersionNumber == 1)
                        {
                            // These seed calls run in the order listed; if any of them throws, the
                            // increment below is skipped and the row is not saved.
                            LiveArcContextSeedInitializer.SeedMissingQuadavexAssignments();
                            LiveArcContextSeedInitializer.SeedMultipassQuadavexAssignments();
                            LiveArcContextSeedInitializer.SeedOutOfPositionQuadavexAssignments();

                            SeedFromVersion1To2.Seed();
                            LiveArcContextSeedInitializer.SeedSummaryInfo();

                            // Adds one rather than copying the requested number, so a single call
                            // moves the version forward by only one step.
                            dbVersion.DatabaseVersionNumber += 1;

                        }                        
                    }

                    // Update and SaveChanges run even when the version was not changed.
                    repository.Update(dbVersion);
                    repository.SaveChanges();
                }

                response.Success = true;
            }
            catch (Exception ex)
            {
                response.Success = false;
                response.ResponseStatus.Message = ex.Message;
            }
            return response;
        }

        /// <summary>
        /// Same pattern as the 1→2 upgrade, acting only when the stored version is 2.
        /// </summary>
        public ValidateAndSeedDatabase_2_To_3_Response Get(ValidateAndSeedDatabase_2_To_3 request)
        {
            var response = new ValidateAndSeedDatabase_2_To_3_Response();

            try
            {

                var repository = new Repository<DBVersionEntity>();

                var dbVersion = repository.Query().FirstOrDefault();

                if (dbVersion != null)
                {

                    int currentVersionNumber = dbVersion.DatabaseVersionNumber;

                    if (currentVersionNumber != request.DatabaseVersionNumber)
                    {
                        if (currentVersionNumber == 2)
                        {
                            // If Seed throws, the version stays at 2 and the step can be called
                            // again.
                            SeedFromVersion2To3.Seed();
                            dbVersion.DatabaseVersionNumber += 1;

                        }
                    }

                    repository.Update(dbVersion);
                    repository.SaveChanges();  
                }          


                response.Success = true;
            }
            catch (Exception ex)
            {
                response.Success = false;
                response.ResponseStatus.Message = ex.Message;
            }
            return response;
        }

        /// <summary>
        /// Acts only when the stored version is 3; it adds the groove assignments before running
        /// the version-3-to-4 seed.
        /// </summary>
        public ValidateAndSeedDatabase_3_To_4_Response Get(ValidateAndSeedDatabase_3_To_4 request)
        {
            var response = new ValidateAndSeedDatabase_3_To_4_Response();

            try
            {

                var repository = new Repository<DBVersionEntity>();

                var dbVersion = repository.Query().FirstOrDefault();

                if (dbVersion != null)
                {

                    int currentVersionNumber = dbVersion.DatabaseVersionNumber;

                    if (currentVersionNumber != request.DatabaseVersionNumber)
                    {
                        if (currentVersionNumber == 3)
                        {
                            
                            //add seed script
                            LiveArcContextSeedInitializer.SeedMultipassGrooveQuadavexAssignments();
                            


                            //run seed scripts
                            SeedFromVersion3To4.Seed();

                            // Reached only after both seed calls return, so the stored version is
                            // never 4 unless both have run.
                            dbVersion.DatabaseVersionNumber += 1;

                        }
                    }

                    repository.Update(dbVersion);
                    repository.SaveChanges();
                }


                response.Success = true;
            }
            catch (Exception ex)
            {
                response.Success = false;
                response.ResponseStatus.Message = ex.Message;
            }
            return response;
        }

         /// <summary>
         /// Acts only when the stored version is 4; its only seed step is the stick assignments
         /// before the version becomes 5.
         /// </summary>
         public ValidateAndSeedDatabase_4_To_5_Response Get(ValidateAndSeedDatabase_4_To_5 request)
        {
            var response = new ValidateAndSeedDatabase_4_To_5_Response();

            try
            {

                var repository = new Repository<DBVersionEntity>();

                var dbVersion = repository.Query().FirstOrDefault();

                if (dbVersion != null)
                {

                    int currentVersionNumber = dbVersion.DatabaseVersionNumber;

                    if (currentVersionNumber != request.DatabaseVersionNumber)
                    {
                        if (currentVersionNumber == 4)
                        {

                            //add seed script
                            LiveArcContextSeedInitializer.SeedStickAssignments();                           


                            // Example: stored 4, request 5 → SeedStickAssignments runs, then the
                            // version is set to 5 and saved.
                            dbVersion.DatabaseVersionNumber += 1;

                        }
                    }

                    repository.Update(dbVersion);
                    repository.SaveChanges();
                }


                response.Success = true;
            }
            catch (Exception ex)
            {
                response.Success = false;
                response.ResponseStatus.Message = ex.Message;
            }
            return response;
        }
     
    }
}
