/*
 * Builds per-assignment summaries for stick welding and records a user's test results against
 * them. Get reads top-level WPS entities (ParentId 0) with their layers, optionally skipping
 * hidden ones. It turns each entity into a StickWpsSummary with a readable position and distinct
 * electrode classes. When a user is given, it attaches that user's stored results. Post updates
 * those stored results after a test, keyed by user and parent WPS id. The stored rows are only
 * read back, never created, by this code.
 */
using System;
using System.Linq;
using ServiceStack.ServiceInterface;
using Quadavex.LiveArc.ServiceModels.Stick.Models;
using Quadavex.LiveArc.DataAccess.Repositories;
using Quadavex.LiveArc.DataAccess.Entities.Stick;
using Quadavex.LiveArc.ServiceModels.Stick;
using log4net;
using System.Data.Entity;

namespace Quadavex.LiveArc.Services.Stick
{
    public class StickAssignmentSummaryService : Service
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof (StickAssignmentSummaryService));

        public GetStickAssignmentSummariesResponse Get(GetStickAssignmentSummaries request)
        {
            var response = new GetStickAssignmentSummariesResponse();

            // The query is deferred and runs once, when the foreach below enumerates it. Include
            // loads StickWpsLayers for the electrode class step.
            try
            {
                //Include StickWpsLayers
                var parents = request.IncludeHiddenAssignments
                                  ? new Repository<StickWpsEntity>().Query()
                                                                    .Where(a => a.ParentId == 0)
                                                                    .Include(a => a.StickWpsLayers)
                                  : new Repository<StickWpsEntity>().Query()
                                                                    .Where(a => a.ParentId == 0 && a.IsVisibleToStudents)
                                                                    .Include(a => a.StickWpsLayers);


                foreach (var parent in parents)
                {
                    var summary = new StickWpsSummary
                        {
                            Id = parent.Id,
                            AssignmentName = parent.WpsName,
                            JointType = parent.JointType,
                            MetalType = parent.MetalType,
                            Thickness = parent.Thickness,
                            ThicknessUnits = parent.ThicknessUnits,
                            SecondaryMetalType = parent.SecondaryMetalType,
                            SecondaryThickness = parent.SecondaryThickness,
                            SecondaryThicknessUnits = parent.SecondaryThicknessUnits,
                            WeldType = parent.WeldType,
                            SortOrder = parent.SortOrder,
                            TestLocation = parent.TestLocation,
                            InformationComplete = parent.InformationComplete,
                            IsVisibleToStudents = parent.IsVisibleToStudents,
                            LastEditedDate = parent.LastEditedDate,
                            AuthorizedBy = parent.AuthorizedBy,
                        };

                    // The checks run in order and the first match wins, so a position such as "13"
                    // becomes Flat. If no digit from 1 to 4 is present, Position keeps whatever
                    // value StickWpsSummary gives it.
                    if (parent.Position.Contains("1"))
                    {
                        summary.Position = "Flat";

                    }
                    else if (parent.Position.Contains("2"))
                    {
                        summary.Position = "Horizontal";
                    }
                    else if (parent.Position.Contains("3"))
                    {
                        summary.Position = "Vertical";
                    }
                    else if (parent.Position.Contains("4"))
                    {
                        summary.Position = "Overhead";
                    }

                    // Where is evaluated lazily against the list as it grows, so a class repeated
                    // across layers is added only once. For example, layers with E6010, E7018,
                    // E6010 give [E6010, E7018].
                    foreach (var layer in parent.StickWpsLayers.Where(layer => !summary.ElectrodeClasses.Contains(layer.ElectrodeClass)))
                    {
                        summary.ElectrodeClasses.Add(layer.ElectrodeClass);
                    }

                    // A UserId of 0 skips the lookup, so the summaries carry no pass, score or
                    // attempt data. Otherwise, one query runs for each parent.
                    if (request.UserId != 0)
                    {
                        var stickSummaryInfo = new Repository<StickSummaryInfoEntity>().Query() 
                                                                        .FirstOrDefault(s => s.UserId == request.UserId
                                            && s.StickWpsId == summary.Id);
                      
                        // With no stored row for this user and WPS, the result fields keep their
                        // defaults.
                        if(stickSummaryInfo !=null)
                        {
                            summary.Passed =  stickSummaryInfo.Passed;
                            summary.HighScore =  stickSummaryInfo.HighScore;
                            summary.LastTestDate =  stickSummaryInfo.LastTestDate;
                            summary.NumberOfAttempts = stickSummaryInfo.NumberOfAttempts;
                        }
                    }
                  

                    response.StickAssignmentSummaries.Add(summary);
                }

                response.Success = true;
            }
            catch (Exception e)
            {
                response.Success = false;
                response.ResponseStatus.Message = e.Message;
                Log.Error("Get: " + e.GetBaseException().Message);
            }

         

            return response;

        }


        public UpdateStickSummaryInfoResponse Post(UpdateStickSummaryInfo request)
        {
            var response = new UpdateStickSummaryInfoResponse();
            try
            {

                var repository = new Repository<StickSummaryInfoEntity>(true);

                // The lookup uses WpsParentId, so results from any layer are stored on the parent
                // WPS row.
                var StickSummaryInfo = repository.Query().FirstOrDefault(s => s.UserId == request.UserId
                                            && s.StickWpsId == request.WpsParentId); // we want to store summary for WPS not Layer
                // When no row matches, nothing is written, yet Success is still reported as true.
                if (StickSummaryInfo != null)
                {
                        StickSummaryInfo.LastTestDate = DateTime.Now;

                        // HighScore only ever rises. A stored 80 with a request of 75 stays 80,
                        // while a request of 90 replaces it.
                        if (request.HighScore > StickSummaryInfo.HighScore)
                        {
                            StickSummaryInfo.HighScore = request.HighScore;
                        }

                        // Passed is sticky. A later failing attempt never clears it.
                        if (request.Passed)
	                    {
                            StickSummaryInfo.Passed = true;
	                    }
                        repository.Update(StickSummaryInfo);
                        repository.SaveChanges();

                }

                response.Success = true;

            }
            catch (Exception e)
            {
                response.Success = false;
                // ResponseStatus is not filled here, so callers see only Success set to false.
                Log.Error(e.Message);
            }

            return response;
        }
    }
}
