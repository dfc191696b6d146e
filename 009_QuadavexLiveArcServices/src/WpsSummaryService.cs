/*
 * Builds per-user summaries of Wps records, where a record with ParentId 0 is a top-level entry
 * and records with a nonzero ParentId are revisions that roll up into their parent. One search
 * handler computes attempted, passed and last-test-date values directly from the user's test sets.
 * GetSummariesLight instead reads stored SummaryInfoEntity rows, and the Post handler raises the
 * values in those rows. The report handler starts from the light summaries and attaches the
 * matching test sets. Each call creates its own repositories, so the only state shared between
 * calls is the static logger.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Quadavex.LiveArc.DataAccess.Entities.Mig;
using Quadavex.LiveArc.DataAccess.Repositories;
using Quadavex.LiveArc.ServiceModels;
using Quadavex.LiveArc.ServiceModels.Mapping;
using ServiceStack.ServiceInterface;
using log4net;

namespace Quadavex.LiveArc.Services
{
    class WpsSummaryService : Service
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(WpsSummaryService));

        private class TestSetSummary
        {    
            public int HighScore { get; set; }
            public bool Passed { get; set; }
            public DateTime TestDate { get; set; }
        }

        /// <summary>
        /// Works in two passes. The first puts every parent into the response and collects the
        /// children on which the user has test sets. The second computes figures for each child and
        /// merges them into the parent summary with the matching WpsId. Parents must already be in
        /// the response before the second pass, because the merge finds its targets there.
        /// </summary>
        public WpsSummaryResponse Get(SearchForWpsSummary request)
        {            
            // The stopwatch feeds only the Debug.WriteLine timing lines. Those calls are
            // conditional on DEBUG, so they disappear from release builds.
            Stopwatch sw = new Stopwatch();
            sw.Start();
            Debug.WriteLine(sw.ElapsedMilliseconds + " - Service Call Start (*SERVICE*)");

            var response = new WpsSummaryResponse();

            List<WpsEntity> sessionSummaries = new List<WpsEntity>();                      

            try
            {
                var repository = new Repository<WpsEntity>();              
               
                Debug.WriteLine(sw.ElapsedMilliseconds + " - New Repostiory Created (*SERVICE*)");

                var query = repository.Query();

                //fiter query to specific WPS
                if (request.WpsId != 0)
                {
                    // If WpsId names a child, the query returns no parent row. WpsSummaries stays
                    // empty and the call reports "No Wps Found Matching Criteria".
                    query = query.Where(x => x.Id == request.WpsId);
                }

                Debug.WriteLine(sw.ElapsedMilliseconds + " - Query Created (*SERVICE*)");

                foreach (var wps in query)
                {
                    if (wps.ParentId == 0)
                    {                         
                        response.WpsSummaries.Add(WpsSummaryMapping.MapToWpsSummary(wps));
                    }
                    else
                    {
                        var currentWps = wps;
                        // Where is evaluated lazily, so the Contains check sees children added
                        // earlier in the same loop. A child with three of the user's test sets is
                        // added on the first one and skipped for the other two. currentWps gives
                        // the lambda its own copy of the loop variable.
                        foreach (var set in wps.TestSets.Where(set => set.User.Id == request.UserId && !sessionSummaries.Contains(currentWps)))
                        {
                            sessionSummaries.Add(wps);
                        }
                    }
                }


                Debug.WriteLine(sw.ElapsedMilliseconds + " - Response Summaries and Session Summaries Populated (*SERVICE*)");
                
                //get test set stats
                int ctr = 1; // debug line

                foreach (var wps in sessionSummaries)
                {
                    var userTestSets = wps.TestSets.Where(set => set.User.Id == request.UserId).ToList();
                    // A child is only in sessionSummaries because it has at least one of the
                    // user's test sets. So hasAttempted is true here, and lastTestDate is replaced
                    // by any later test date.
                    var hasAttempted = userTestSets.Count > 0;
                    var hasPassed = false;

                    var lastTestDate = new DateTime(1950,1,1);

                    foreach (var testSet in userTestSets)
                    {
                        if (testSet.TestDate.CompareTo(lastTestDate) > 0)
                        {
                            lastTestDate = testSet.TestDate;
                        }                                                    
                    }

                    //filter tests by weldmode and layerpass, then count
                    
                    //count the number of testsets that passed                    
                    foreach (var testSetPassCount in userTestSets.Select(testSet => testSet.Tests.Select(test => new
                    {
                        test,
                        layerPass = test.TestLayers.Count(layer => layer.TotalScore >= wps.TargetScore && test.WeldMode == "Weld")
                    }).Where(i => i.layerPass == i.test.TestLayers.Count).Select(i => i.test).Count()))
                    {
                        // For each of the user's test sets, testSetPassCount counts the tests
                        // whose WeldMode is "Weld" and whose every layer reaches TargetScore. For
                        // example, with TargetScore 80, layers scoring 85 and 90 give layerPass 2
                        // of 2, so the test counts; layers scoring 85 and 70 give 1 of 2, so it
                        // does not. One test set reaching TestSetRequiredToPass marks the child as
                        // passed.
                        if (testSetPassCount >= wps.TestSetRequiredToPass)
                        {
                            hasPassed = true;                        
                        }
                    }

                    //map response from session summaries
                    foreach (var summary in response.WpsSummaries.Where(summary => summary.WpsId == wps.ParentId))
                    {
                        //is most recent date set in summary
                        if (lastTestDate.CompareTo(summary.LastTestDate) > 0)
                        {
                            // Children are merged one at a time, and the date only moves later
                            // while the flags are only switched on. So when a parent has two
                            // revisions, one attempted and one passed, the parent ends up
                            // attempted and passed with the later date.
                            summary.LastTestDate = lastTestDate;
                        }

                        //if said that it has attempted, don't disturb
                        if (summary.HasAttempted == false)
                        {
                            summary.HasAttempted = hasAttempted;
                        }

                        //if said that it has passed, don't disturb
                        if (summary.HasPassed == false)
                        {
                            summary.HasPassed = hasPassed;
                        }
                    }

                    Debug.WriteLine(sw.ElapsedMilliseconds + " - " + ctr + " summary processed");
                    ctr++;
                }


                Debug.WriteLine(sw.ElapsedMilliseconds + " - TestSets Added, LastTestDate, HasAttempted, HasPassed Calculated (*SERVICE*)");

                // Success is set before the emptiness check, so an empty result overrides it to
                // false.
                response.Success = true;

                //query returned no results
                if (response.WpsSummaries.Count == 0) {
                    response.Success = false;
                    response.ResponseStatus.Message = "No Wps Found Matching Criteria";
                }

            }
            catch (Exception e)
            {
                // Failures are returned in the response rather than rethrown. The message carries
                // the outer exception's text, while the log records the base exception's text.
                response.Success = false;
                response.ResponseStatus.Message = "Error Searching for Wps \n" + e.Message;                           
                log.Error("Search: " + e.GetBaseException().Message);
            }

            sw.Stop();
            
            return response;
        }

        /// <summary>
        /// Delegates to GetSummariesLight, which is public so the report handler can reuse it with
        /// a built request.
        /// </summary>
        public WpsSummaryResponse Get(GetSummaries request)
        {
            return GetSummariesLight(request);
        }

        /// <summary>
        /// Lists every parent by SortOrder, filled from the user's stored SummaryInfoEntity row
        /// with the same WpsId. A parent without such a row is reported as not attempted, with the
        /// other fields left as the mapping set them.
        /// </summary>
        public WpsSummaryResponse GetSummariesLight(GetSummaries request)
        {
            var response = new WpsSummaryResponse();

            try
            {
                var sir = new Repository<SummaryInfoEntity>();
                // summaries stays an unexecuted query, so the FirstOrDefault inside the loop runs
                // the user filter again for each parent.
                var summaries = sir.Query().Where(s => s.UserId == request.UserId);

                var wpsr = new Repository<WpsEntity>();

                //get only parent wps

                foreach (var wps in wpsr.Query().Where(w => w.ParentId == 0).OrderBy(w => w.SortOrder))
                {
                    var wpsSummary = WpsSummaryMapping.MapToWpsSummaryExplicit(wps);
                    var summary = summaries.FirstOrDefault(s => s.WpsId == wps.Id);

                    if (summary != null)
                    {
                        wpsSummary.HasAttempted = true;
                        wpsSummary.HighScore = summary.HighScore;
                        wpsSummary.LastTestDate = summary.LastTestDate;
                        wpsSummary.NumberOfAttempts = summary.NumberOfAttempts;
                        wpsSummary.HasPassed = summary.Passed;
                    }
                    else
                    {
                        wpsSummary.HasAttempted = false;
                    }

                   response.WpsSummaries.Add(wpsSummary);
                }

                
                response.Success = true;            
            }
            catch (Exception ex)
            {

                // Unlike the other handlers, no ResponseStatus message is set here. Any summaries
                // added before the failure stay in the response.
                log.Error("Problem getting summaries: " + ex.Message);
                response.Success = false;
            }


            return response;

        }

        /// <summary>
        /// Returns every parent by SortOrder with no per-user figures.
        /// </summary>
        public WpsSummaryResponse Get(GetWpsSummariesForAssignmentManagement request)
        {
            var response = new WpsSummaryResponse();

            try
            {
                var sir = new Repository<WpsEntity>();
                var summaries = sir.Query();

                foreach (var wps in summaries.Where(w => w.ParentId == 0).OrderBy(w => w.SortOrder))
                {                    
                    var wpsSummary = WpsSummaryMapping.MapToWpsSummary(wps);
                    response.WpsSummaries.Add(wpsSummary);
                }

                response.Success = true;
            }
            catch (Exception e)
            {
                response.Success = false;
                response.ResponseStatus.Message = "Error Searching for Wps \n" + e.Message;
                log.Error("Search: " + e.GetBaseException().Message);
            }


            return response;

        }

        /// <summary>
        /// Only an existing row for this user and parent is changed. When none exists, nothing is
        /// created and Success is still true. LastTestDate takes the server's local time, HighScore
        /// only rises, and Passed stays true once set. NumberOfAttempts is left untouched.
        /// </summary>
        public UpdateSummaryInfoResponse Post(UpdateSummaryInfoRequest request)
        {
            var response = new UpdateSummaryInfoResponse();

            try
            {
                var summaryInfoRepository = new Repository<SummaryInfoEntity>(true);
                var summaryInfo = summaryInfoRepository.Query().FirstOrDefault(s => s.UserId == request.UserId && s.WpsId == request.WpsParentId);

                if (summaryInfo != null)
                {
                    summaryInfo.LastTestDate = DateTime.Now;
                    if (request.HighScore > summaryInfo.HighScore)
                    {
                        summaryInfo.HighScore = request.HighScore;
                    }

                    if (request.Passed)
                    {
                        summaryInfo.Passed = true;
                    }

                    summaryInfoRepository.Update(summaryInfo);
                    summaryInfoRepository.SaveChanges();
                }

                response.Success = true;

            }
            catch (Exception e)
            {
                response.Success = false;
                log.Error(e.Message);
            }

            return response;
        }

        /// <summary>
        /// The summary of the procedure WpsId.
        /// </summary>
        public WpsSummaryResponse Get(WpsSummary request)
        {
            var response = new WpsSummaryResponse();

            try
            {
                // First throws when no record has the id. That exception lands in the catch, so
                // the caller gets Success false with the error text.
                var wps = new Repository<WpsEntity>().Query().First(w => w.Id == request.WpsId);
                response.WpsSummaries.Add(WpsSummaryMapping.MapToWpsSummary(wps));
                response.Success = true;
            }
            catch (Exception e)
            {
                response.Success = false;
                response.ResponseStatus.Message = "Error Searching for Wps \n" + e.Message;
                log.Error("Search: " + e.GetBaseException().Message);
            }

            return response;
        }

        /// <summary>
        /// The user's summaries, as GetSummaries gives them, each with the user's test sets on the
        /// procedure and its revisions.
        /// </summary>
        public WpsSummaryResponse Get(GetSummariesForReport request)
        {
            // If GetSummariesLight failed, its Success false is kept. The loop below still runs
            // over whatever summaries it produced.
            var response = GetSummariesLight(new GetSummaries { UserId = request.UserId });

            try
            {
                // All of the user's test sets are loaded once into memory. Each summary then takes
                // those on the parent itself or on any child whose ParentId equals the parent's
                // WpsId, oldest first.
                var testSets = new Repository<TestSetEntity>().Query().Where(ts => ts.User.Id == request.UserId).ToList();

                foreach (var summary in response.WpsSummaries)
                {
                    summary.TestSets = testSets.Where(ts => ts.Wps.Id == summary.WpsId || ts.Wps.ParentId == summary.WpsId)
                                               .OrderBy(ts => ts.TestDate)
                                               .Select(ts => ts.MapToTestSet())
                                               .ToList();
                }
            }
            catch (Exception e)
            {
                // A failure while attaching test sets marks the whole response as failed.
                // Summaries already filled keep their test sets.
                response.Success = false;
                response.ResponseStatus.Message = "Error getting report summaries \n" + e.Message;
                log.Error("Report: " + e.GetBaseException().Message);
            }

            return response;
        }

    }
}
