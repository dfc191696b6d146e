/*
 * Serves stick WPS records over ServiceStack: it reads them, creates them, saves edits as numbered
 * revisions, deletes them along with their test data, and reorders them. A top-level WPS row has
 * ParentId 0 and its Revision field holds its current revision number. Revision rows point back to
 * the parent through ParentId and have Revision above 0. A revision is always built from an
 * existing parent with StickWpsMapping.MapParentToRevision, so a parent must be stored before any
 * revision made from it. Each handler opens its own repositories, catches every exception and
 * reports the outcome through the response's Success flag rather than throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using log4net;
using Quadavex.LiveArc.DataAccess.Entities;
using Quadavex.LiveArc.DataAccess.Entities.Stick;
using Quadavex.LiveArc.DataAccess.Repositories;
using Quadavex.LiveArc.ServiceModels.Stick;
using Quadavex.LiveArc.ServiceModels.Stick.Mapping;
using Quadavex.LiveArc.ServiceModels.Stick.Models;
using ServiceStack.Common;
using ServiceStack.ServiceInterface;
using ServiceStack.ServiceInterface.ServiceModel;

namespace Quadavex.LiveArc.Services.Stick
{
    /// <summary>
    /// ServiceStack routes each request to the Get or Post overload whose parameter type matches
    /// the incoming request DTO.
    /// </summary>
    public class StickWpsService : Service
    {
        /// <summary>
        /// Shared by all handlers, though only some of them log their failures; the others only
        /// fill the response.
        /// </summary>
        private static readonly ILog Log = LogManager.GetLogger(typeof(StickWpsService));

        #region Get

        /// <summary>
        /// Returns the newest revision of the WPS whose parent id is given. It loads every revision
        /// row of that parent and picks the one with the highest Revision. For example, with
        /// revisions 1, 2 and 3 it returns revision 3. If the parent id does not exist, First
        /// throws and the response reports failure.
        /// </summary>
        public GetLatestStickWpsRevisionByIdResponse Get(GetLatestStickWpsRevisionById request)
        {
            var response = new GetLatestStickWpsRevisionByIdResponse();
            try
            {
                var stickWpsRepo = new Repository<StickWpsEntity>();

                var wpsRevisions = (from w in stickWpsRepo.Query()
                                    where w.ParentId == request.StickWpsId
                                    && w.Revision > 0
                                    select w).ToList();

                //Maybe first time, create revisions
                if (!wpsRevisions.Any())
                {
                    // Reached when the parent has no revision rows yet, so revision 1 is created
                    // from the parent on demand.
                    var wps = (from w in stickWpsRepo.Query()
                               where w.Id == request.StickWpsId
                               select w).First();        
                    // The parent is marked as revision 1 before it is mapped, so the revision is
                    // built from a parent that already carries that number.
                    wps.Revision = 1;
                    var newRevision = StickWpsMapping.MapParentToRevision(wps);
                    stickWpsRepo.Add(newRevision);
                    stickWpsRepo.SaveChanges();
                    // Adding the new row to the loaded list lets the Max below see it without
                    // running the query again.
                    wpsRevisions.Add(newRevision);
                }

                // The list cannot be empty here: either the query found rows or one was just
                // added.
                int lastRevision = wpsRevisions.Max(r => r.Revision);
                response.StickWps = StickWpsMapping.MapToDTO((from r in wpsRevisions where r.Revision == lastRevision select r).FirstOrDefault());
                response.Success = true;
            }
            catch (Exception e)
            {
                response.Success = false;
                response.ResponseStatus.Message = e.Message;
                // GetBaseException gives the innermost cause, which for data-layer errors is
                // usually more specific than the outer message.
                Log.Error("Get: " + e.GetBaseException().Message);
            }
            return response;
        }

        /// <summary>
        /// Finds the WPS for a test layer. The search path yields a WPS only when the layer
        /// qualifies; otherwise wpsId stays 0 and the lookup below runs with that value.
        /// </summary>
        public StickWpsResponse Get(GetStickWpsByLayerId request)
        {
            var response = new StickWpsResponse();
            try
            {
                var stickWpsRepo = new Repository<StickWpsEntity>();
                var testLayerRepo = new Repository<StickTestLayerEntity>();

                int wpsId = 0;
                //If coming from a global search, get the first wps that we find (only uses revision 0)
                if (request.FromSearch)
                {
                    var layer = (from l in testLayerRepo.Query() where l.Id == request.LayerId select l).First();
                    var test = layer.StickTest;
                    // The search path gives a WPS only if some layer of the same test has WeldMode
                    // "Weld" and the requested layer is the earliest of all the test's layers by
                    // RunDate, whatever its own WeldMode.
                    if (test.StickTestLayers.Any(tl => tl.WeldMode == "Weld"))
                    {
                        //if this is the first weld layer
                        if (layer == test.StickTestLayers.OrderBy(tl => tl.RunDate).First())
                        {
                            wpsId = test.StickTestSet.StickWps.Id;
                        }
                    }
                }
                //if coming from all sessions page or data entry, use passback testset id and user id. Find wps revision for user for testset    
                else
                {
                    // This path follows layer, test, test set and WPS. If any link in that chain
                    // is null, an exception is thrown and the catch reports failure.
                    var layer = (from l in testLayerRepo.Query() where l.Id == request.LayerId select l).First();
                    wpsId = layer.StickTest.StickTestSet.StickWps.Id;
                }
                var wps = (from w in stickWpsRepo.Query() where w.Id == wpsId select w).FirstOrDefault();
                response.StickWps = StickWpsMapping.MapToDTOWithTestData(wps);
                response.Success = true;
            }
            catch (Exception e)
            {
                response.Success = false;
                // This catch only logs and leaves ResponseStatus untouched.
                Log.Error("Error Finding Wps with layerId" + request.LayerId + " : " + e.Message);
            }
            return response;
        }

        /// <summary>
        /// Returns the WPS attached to a test set, which may be a revision row. If no test set has
        /// that id, First throws and the message goes into ResponseStatus without being logged.
        /// </summary>
        public StickWpsResponse Get(GetStickWpsByTestSetId request)
        {
            var response = new StickWpsResponse();
            try
            {
                var testSetRepository = new Repository<StickTestSetEntity>(true);
                response.StickWps = StickWpsMapping.MapToDTO(
                    testSetRepository.Query().First(ts => ts.Id == request.TestSetId).StickWps);
                response.Success = true;
            }
            catch (Exception e)
            {
                response.ResponseStatus.Message = "Error Finding Wps By TestsetId: " + e.Message;
                response.Success = false;
            }
            return response;
        }

        /// <summary>
        /// Like the revision lookup above, but it tries three sources in turn: revisions used by
        /// this user's test sets, then all revisions, then a revision 1 created from the parent.
        /// For example, with revisions 1 to 4 and the user's test sets on 1 and 2, it returns
        /// revision 2. The result is mapped with test data.
        /// </summary>
        public StickWpsResponse Get(GetLatestStickWpsRevisionByIdAndUserId request)
        {
            var response = new StickWpsResponse();
            try
            {
                var stickWpsRepo = new Repository<StickWpsEntity>();
                // Only revisions that have a test set owned by this user count here. If this user
                // has none, all revisions of the WPS are used instead.
                var wpsRevisions = (from w in stickWpsRepo.Query()
                                    where w.ParentId == request.StickWpsId
                                    && w.Revision > 0
                                    && w.StickTestSets.Any(ts => ts.User.Id == request.UserId)
                                    select w).ToList();
                if (!wpsRevisions.Any())
                {
                    wpsRevisions = (from w in stickWpsRepo.Query()
                                    where w.ParentId == request.StickWpsId
                                    && w.Revision > 0
                                    select w).ToList();
                }

                //Maybe first time, create revisions
                if (!wpsRevisions.Any())
                {
                    var wps = (from w in stickWpsRepo.Query()
                               where w.Id == request.StickWpsId
                               select w).First();
                    wps.Revision = 1;
                    var newRevision = StickWpsMapping.MapParentToRevision(wps);
                    stickWpsRepo.Add(newRevision);
                    stickWpsRepo.SaveChanges();
                    wpsRevisions.Add(newRevision);
                }

                // Max is taken only over the rows that survived the filtering above, so an older
                // revision wins if it is the newest one this user tested.
                int lastRevision = wpsRevisions.Max(r => r.Revision);
                response.StickWps = StickWpsMapping.MapToDTOWithTestData(
                    (from r in wpsRevisions where r.Revision == lastRevision select r).FirstOrDefault());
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

        /// <summary>
        /// Looks up the id directly, with no ParentId filter, so it can return either a parent row
        /// or a revision row.
        /// </summary>
        public StickWpsResponse Get(GetStickWpsById request)
        {
            var response = new StickWpsResponse();
            try
            {
                var stickWpsRepo = new Repository<StickWpsEntity>();
                var wps = (from w in stickWpsRepo.Query() where w.Id == request.StickWpsId select w).First();
                response.StickWps = StickWpsMapping.MapToDTO(wps);
                response.Success = true;
            }
            catch (Exception e)
            {
                response.Success = false;
                response.ResponseStatus.Message = "Error Finding Wps " + request.StickWpsId + ": \n" + e.Message;
            }
            return response;
        }
        #endregion

        #region PUT

        /// <summary>
        /// Creates a new top-level WPS. First every existing parent, and its newest revision, moves
        /// down one place in sort order. Any parent without revisions gets a revision 1 on the way.
        /// The new WPS and its first revision are then stored, and the new parent is returned.
        /// </summary>
        public StickWpsResponse Post(StickWps request)
        {
            var response = new StickWpsResponse();
            try
            {
                var stickWpsRepo = new Repository<StickWpsEntity>();
                //Inserting new Wps. Change everybody else's sort order and revision is new to 0
                var wpsList = (from w in stickWpsRepo.Query() where w.ParentId == 0 select w).ToList();
                foreach (var innerWps in wpsList)
                {
                    // The increment is held on the entity and is stored only by a later
                    // SaveChanges in this method.
                    innerWps.SortOrder++;
                    //Make sure a revision 1 exists
                    var wpsRevisions = (from w in stickWpsRepo.Query() where w.ParentId == innerWps.Id select w).ToList();
                    if (!wpsRevisions.Any())
                    {
                        innerWps.Revision = 1;
                        var newRevision = StickWpsMapping.MapParentToRevision(innerWps);
                        stickWpsRepo.Add(newRevision);
                        stickWpsRepo.SaveChanges();
                        // The list is loaded again after the save so that Max below sees the
                        // revision just created.
                        wpsRevisions = (from w in stickWpsRepo.Query() where w.ParentId == innerWps.Id select w).ToList();
                    }
                    // Only the newest revision's SortOrder follows the parent. For example, with
                    // revisions 1 and 2 of a parent at SortOrder 4, the parent and revision 2 both
                    // move to 5 while revision 1 stays at 4.
                    int maxRevision = wpsRevisions.Max(r => r.Revision);
                    var wps = (from l in stickWpsRepo.Query() where l.ParentId == innerWps.Id && l.Revision == maxRevision select l).FirstOrDefault();
                    if (wps != null) wps.SortOrder++;
                }
                var newStickWpsEntity = StickWpsMapping.MapToEntity(request); 
                stickWpsRepo.Add(newStickWpsEntity);
                // The parent is saved before its revision is mapped, so it is stored before the
                // revision that refers to it is built.
                stickWpsRepo.SaveChanges();

                var newRevisionEntity = StickWpsMapping.MapParentToRevision(newStickWpsEntity);
                stickWpsRepo.Add(newRevisionEntity);
                stickWpsRepo.SaveChanges();
                response.StickWps = StickWpsMapping.MapToDTO(newStickWpsEntity);
                response.Success = true;
            }
            catch (Exception e)
            {
                response.Success = false;
                response.ResponseStatus.Message = "Error Saving Wps " + request.Id + ": \n" + e.Message;
            }
            return response;
        }

        /// <summary>
        /// Saves edits onto the parent and then mirrors them into its current revision. If a test
        /// set uses that revision, a new revision is made and the tested one is left unchanged. For
        /// example, a parent at Revision 3 whose revision 3 has a test set moves to 4, and a new
        /// revision 4 is added. Without test sets, revision 3 is overwritten in place.
        /// </summary>
        public StickWpsResponse Post(SaveStickWpsChanges request)
        {
            var response = new StickWpsResponse();
            try
            {
                var stickWpsRepo = new Repository<StickWpsEntity>();
                var currentWps = request.StickWps;
                // The incoming WPS may be the parent itself (ParentId 0) or one of its revisions,
                // and either way this resolves to the parent row.
                var lastWpsParentEntity = (from w in stickWpsRepo.Query() where w.Id == (request.StickWps.ParentId == 0 ? request.StickWps.Id : request.StickWps.ParentId) select w).First();
                // The current revision is the row whose number equals the parent's Revision. It
                // can be missing, in which case a revision is created further down.
                var lastWpsRevisionEntity = (from w in stickWpsRepo.Query() where w.ParentId == lastWpsParentEntity.Id && w.Revision == lastWpsParentEntity.Revision select w).FirstOrDefault();

                //Check for tests on last revision, don't want to delete the existing revision if it has test data.
                //When object comes across, if it has id of 0, but it has a parentId, means it had test data, create revision before updating
                bool isNewRevisionRequired = false;
                if (lastWpsRevisionEntity != null)
                {
                    var testsetCheckRepo = new Repository<StickTestSetEntity>();
                    int lastRevisionId = lastWpsRevisionEntity.Id;
                    // Any test set pointing at the current revision means test data depends on it,
                    // so that revision must not be overwritten.
                    isNewRevisionRequired = testsetCheckRepo.Query().Any(ts => ts.StickWps.Id == lastRevisionId);
                }

                if (lastWpsParentEntity == null) throw new Exception();
                // The revision number goes up by one only when the current revision has tests;
                // otherwise it stays the same.
                lastWpsParentEntity.Revision = isNewRevisionRequired ? lastWpsParentEntity.Revision + 1 : lastWpsParentEntity.Revision;
                lastWpsParentEntity.AuthorizedBy = currentWps.AuthorizedBy;
                lastWpsParentEntity.LastEditedDate = currentWps.LastEditedDate;
                lastWpsParentEntity.GeneralComments = currentWps.GeneralComments;
                lastWpsParentEntity.TargetScore = currentWps.TargetScore;
                lastWpsParentEntity.TestLength = currentWps.TestLength;
                lastWpsParentEntity.TestLengthUnits = currentWps.TestLengthUnits;
                lastWpsParentEntity.NumberOfTestsInTestSet = currentWps.NumberOfTestsInTestSet;
                lastWpsParentEntity.NumberOfTestsToPassTestSet = currentWps.NumberOfTestsToPassTestSet;
                lastWpsParentEntity.WpsName = currentWps.WpsName;
                lastWpsParentEntity.JointType = currentWps.JointType;
                lastWpsParentEntity.WeldType = currentWps.WeldType;
                lastWpsParentEntity.Backing = currentWps.Backing;
                lastWpsParentEntity.BackingMaterial = currentWps.BackingMaterial;
                lastWpsParentEntity.RootOpening = currentWps.RootOpening;
                lastWpsParentEntity.RootOpeningUnits = currentWps.RootOpeningUnits;
                lastWpsParentEntity.RootFaceDimension = currentWps.RootFaceDimension;
                lastWpsParentEntity.RootFaceDimensionUnits = currentWps.RootFaceDimensionUnits;
                lastWpsParentEntity.GrooveAngle = currentWps.GrooveAngle;
                lastWpsParentEntity.MaterialSpec = currentWps.MaterialSpec;
                lastWpsParentEntity.MetalType = currentWps.MetalType;
                lastWpsParentEntity.Thickness = currentWps.Thickness;
                lastWpsParentEntity.ThicknessUnits = currentWps.ThicknessUnits;
                lastWpsParentEntity.SecondaryMaterialSpec = currentWps.SecondaryMaterialSpec;
                lastWpsParentEntity.SecondaryMetalType = currentWps.SecondaryMetalType;
                lastWpsParentEntity.SecondaryThickness = currentWps.SecondaryThickness;
                lastWpsParentEntity.SecondaryThicknessUnits = currentWps.SecondaryThicknessUnits;
                lastWpsParentEntity.Position = currentWps.Position;
                lastWpsParentEntity.TestLocation = currentWps.TestLocation;
                lastWpsParentEntity.PreHeatInterpassTempNotes = currentWps.PreHeatInterpassTempNotes;
                lastWpsParentEntity.WpsJointImageName = currentWps.WpsJointImageName;
                lastWpsParentEntity.WeldSize = currentWps.WeldSize;
                lastWpsParentEntity.PreScorePaddingWidth = currentWps.PreScorePaddingWidth;
                lastWpsParentEntity.PostScorePaddingWidth = currentWps.PostScorePaddingWidth;
                lastWpsParentEntity.ScorePaddingUnits = currentWps.ScorePaddingUnits;
                lastWpsParentEntity.SortOrder = currentWps.SortOrder;
                lastWpsParentEntity.IsVisibleToStudents = currentWps.IsVisibleToStudents;
                lastWpsParentEntity.InformationComplete = currentWps.InformationComplete;
                lastWpsParentEntity.RealtimeGunFeedbackSim = currentWps.RealtimeGunFeedbackSim;
                lastWpsParentEntity.RealtimeGunFeedbackWeld = currentWps.RealtimeGunFeedbackWeld;

                // Incoming layers are matched to stored ones by LayerNumber, not by Id. A layer
                // with a number the parent lacks is added as a new entity and keeps the Id it came
                // in with.
                foreach (var stickWpsLayer in currentWps.StickWpsLayers)
                {
                    var layerEntity = (from l in lastWpsParentEntity.StickWpsLayers
                                       where l.LayerNumber == stickWpsLayer.LayerNumber
                                       select l).FirstOrDefault();
                    if (layerEntity == null)
                    {
                        lastWpsParentEntity.StickWpsLayers.Add(new StickWpsLayerEntity()
                        {
                            WorkAngle = stickWpsLayer.WorkAngle.TranslateTo<DataRangeInt>(),
                            TravelAngle = stickWpsLayer.TravelAngle.TranslateTo<DataRangeInt>(),
                            TravelSpeed = stickWpsLayer.TravelSpeed.TranslateTo<DataRangeDouble>(),
                            Amps = stickWpsLayer.Amps.TranslateTo<DataRangeInt>(),
                            Volts = stickWpsLayer.Volts.TranslateTo<DataRangeDouble>(),
                            ArcLengthIndex = stickWpsLayer.ArcLengthIndex.TranslateTo<DataRangeDouble>(),
                            ArcLength = stickWpsLayer.ArcLength.TranslateTo<DataRangeDouble>(),
                            ArcLengthUnits = stickWpsLayer.ArcLengthUnits,
                            ElectrodeClass = stickWpsLayer.ElectrodeClass,
                            Comments = stickWpsLayer.Comments,
                            ElectrodeDiameter = stickWpsLayer.ElectrodeDiameter,
                            ElectrodeDiameterUnits = stickWpsLayer.ElectrodeDiameterUnits,
                            Pattern = stickWpsLayer.Pattern,
                            LayerNumber = stickWpsLayer.LayerNumber,
                            VerticalProgression = stickWpsLayer.VerticalProgression,
                            TravelSpeedUnits = stickWpsLayer.TravelSpeedUnits,
                            Id = stickWpsLayer.Id
                        });
                    }
                    else
                    {
                        // Existing layer entities are updated in place, so their identity and
                        // links stay the same.
                        layerEntity.WorkAngle = stickWpsLayer.WorkAngle.TranslateTo<DataRangeInt>();
                        layerEntity.TravelAngle = stickWpsLayer.TravelAngle.TranslateTo<DataRangeInt>();
                        layerEntity.TravelSpeed = stickWpsLayer.TravelSpeed.TranslateTo<DataRangeDouble>();
                        layerEntity.Amps = stickWpsLayer.Amps.TranslateTo<DataRangeInt>();
                        layerEntity.Volts = stickWpsLayer.Volts.TranslateTo<DataRangeDouble>();
                        layerEntity.ArcLengthIndex = stickWpsLayer.ArcLengthIndex.TranslateTo<DataRangeDouble>();
                        layerEntity.ArcLength = stickWpsLayer.ArcLength.TranslateTo<DataRangeDouble>();
                        layerEntity.ArcLengthUnits = stickWpsLayer.ArcLengthUnits;
                        layerEntity.ElectrodeClass = stickWpsLayer.ElectrodeClass;
                        layerEntity.Comments = stickWpsLayer.Comments;
                        layerEntity.ElectrodeDiameter = stickWpsLayer.ElectrodeDiameter;
                        layerEntity.ElectrodeDiameterUnits = stickWpsLayer.ElectrodeDiameterUnits;
                        layerEntity.Pattern = stickWpsLayer.Pattern;
                        layerEntity.LayerNumber = stickWpsLayer.LayerNumber;
                        layerEntity.VerticalProgression = stickWpsLayer.VerticalProgression;
                        layerEntity.TravelSpeedUnits = stickWpsLayer.TravelSpeedUnits;
                    }
                }
                // Chosen after the parent's fields and layers are updated, so a newly mapped
                // revision copies the edited parent. Otherwise the existing revision is loaded
                // again by Id, because it will be overwritten from the parent below.
                var lastRevisionEntity = isNewRevisionRequired || lastWpsRevisionEntity == null ? 
                    StickWpsMapping.MapParentToRevision(lastWpsParentEntity) : 
                    (from w in stickWpsRepo.Query() where w.Id == lastWpsRevisionEntity.Id select w).First();
                var parentLayerCount = lastWpsParentEntity.StickWpsLayers.Count;
                var incomingLayerCount = currentWps.StickWpsLayers.Count;
                // Layers are assumed to be numbered 1 to n. For example, if the parent holds 5
                // layers and 3 come in, layers 4 and 5 are removed from both the parent and the
                // revision.
                if (incomingLayerCount < parentLayerCount) //Removed layers
                {
                    for (int i = incomingLayerCount + 1; i <= parentLayerCount; i++)
                    {
                        var parentLayer = (from l in lastWpsParentEntity.StickWpsLayers where l.LayerNumber == i select l).FirstOrDefault();
                        //Because EF doesn't delete these rows without updating them first to remove the key, just keep them for revisonsistency
                        var revisionLayer = (from l in lastRevisionEntity.StickWpsLayers where l.LayerNumber == i select l).FirstOrDefault();
                        lastWpsParentEntity.StickWpsLayers.Remove(parentLayer);
                        lastRevisionEntity.StickWpsLayers.Remove(revisionLayer);
                    }
                }
                // The parent and the revision are both queued and then stored together by the
                // single SaveChanges below.
                stickWpsRepo.Update(lastWpsParentEntity);
                if (isNewRevisionRequired || lastWpsRevisionEntity == null)
                {
                    stickWpsRepo.Add(lastRevisionEntity);

                }
                else
                {
                    // Copies the parent's updated data into the existing revision, which has no
                    // tests, so it is safe to overwrite.
                    StickWpsMapping.UpdateRevision(lastRevisionEntity, lastWpsParentEntity); //Update all data to exisiting revision
                    stickWpsRepo.Update(lastRevisionEntity);
                }
                stickWpsRepo.SaveChanges();
                // The response carries the revision row, not the parent.
                response.StickWps = StickWpsMapping.MapToDTO(lastRevisionEntity);
                response.Success = true;
            }
            catch (Exception e)
            {
                response.Success = false;
                response.ResponseStatus.Message = "Error Saving Wps Changes #" + request.StickWps.Id + ": \n" + e.Message;
                Log.Error("Saving WPS Changes #: " + request.StickWps.Id + " " + e.GetBaseException().Message);
            }
            return response;
        }

        /// <summary>
        /// Deletes each listed WPS and all of its revision rows. Before each WPS row is removed,
        /// its summary info and WPS layers are deleted, along with its test sets, tests and test
        /// layers. The ids of the deleted test layers are returned to the caller in the response.
        /// </summary>
        public DeleteStickWpsResponse Post(DeleteStickWpsFromList request)
        {
            var response = new DeleteStickWpsResponse();
            try
            {
                var stickWpsRepository = new Repository<StickWpsEntity>(true);
                var stickWpsLayerRepository = new Repository<StickWpsLayerEntity>(true);
                var stickTestSetRepository = new Repository<StickTestSetEntity>(true);
                var stickTestRepository = new Repository<StickTestEntity>(true);
                var stickTestLayerRepository = new Repository<StickTestLayerEntity>(true);
                var stickSummaryInfoRepository = new Repository<StickSummaryInfoEntity>(true);

                // Every row whose Id or ParentId equals a requested id is collected, so asking for
                // a parent also removes all of its revisions.
                var stickWpsToDelete = request.Ids.SelectMany(id => (from x in stickWpsRepository.Query() where x.Id == id || x.ParentId==id select x)).ToList();

                foreach (var stickWpsEntity in stickWpsToDelete)
                {
                    var stickWps = stickWpsEntity;

                    var stickSummaryInfoEntity =
                        (from si in stickSummaryInfoRepository.Query() where si.StickWpsId == stickWps.Id select si)
                            .FirstOrDefault();

                    if (stickSummaryInfoEntity != null)
                    {
                        stickSummaryInfoRepository.Delete(stickSummaryInfoEntity);
                    }

                    foreach (var stickWpsLayer in stickWps.StickWpsLayers.ToList())
                    {
                        // Delete the WPS Layer
                        stickWpsLayerRepository.Delete(stickWpsLayer);
                    }

                    foreach (var stickTestSet in stickWps.StickTestSets.ToList())
                    {
                        // Each test set, test and test layer has its links cleared and is marked
                        // as updated before it is deleted. This is the same pattern the
                        // removed-layer code above relies on, where rows are not deleted while
                        // their keys are still set.
                        stickTestSet.User = null;

                        if (stickTestSet.StickWps != null)
                        {
                            stickWpsRepository.Delete(stickTestSet.StickWps);
                        }

                        stickTestSet.StickWps = null;

                        foreach (var stickTest in stickTestSet.StickTests.ToList())
                        {
                            stickTest.StickTestSet = null;
                            foreach (var stickTestLayer in stickTest.StickTestLayers.ToList())
                            {
                                stickTestLayer.StickTest = null;

                                // Delete the Test Layer
                                response.LayerIdsToDelete.Add(stickTestLayer.Id);
                                stickTestLayerRepository.Update(stickTestLayer);
                                stickTestLayerRepository.Delete(stickTestLayer);
                            }
                            stickTestRepository.Update(stickTest);
                            stickTestRepository.Delete(stickTest);
                        }

                        // Delete the Test Set
                        stickTestSetRepository.Update(stickTestSet);
                        stickTestSetRepository.Delete(stickTestSet);
                    }
                    stickWpsRepository.Delete(stickWpsEntity);
                }

                // All the deletes queued on the repositories are committed by this one SaveChanges
                // call at the end.
                stickWpsRepository.SaveChanges();
                response.Success = true;
            }
            catch (Exception e)
            {
                Log.Error(e.Message);
                response.Success = false;
                // This is the message the caller receives on failure.
                response.ResponseStatus.Message = "Error saving sort order: " + e.Message;
            }
            return response;
        }

        /// <summary>
        /// Applies the sort positions and student visibility sent by the client. Ids that match no
        /// row are skipped without error, and all changes are stored by one SaveChanges after the
        /// loop.
        /// </summary>
        public StickSaveSortOrderChangesResponse Post(StickSaveSortOrderChanges request)
        {
            var response = new StickSaveSortOrderChangesResponse();
            try
            {
                var stickWpsRepo = new Repository<StickWpsEntity>();
                foreach (var sortOrderObject in request.SortOrderObjects)
                {
                    var wps = (from x in stickWpsRepo.Query() where x.Id == sortOrderObject.Id select x)
                        .FirstOrDefault();
                    if (wps != null)
                    {
                        wps.SortOrder = sortOrderObject.SortOrder;
                        // A WPS can be shown to students only when its information is complete.
                        // For example, a request to show a WPS whose InformationComplete is false
                        // still stores false.
                        wps.IsVisibleToStudents = wps.InformationComplete && sortOrderObject.IsVisibleToStudents;
                        stickWpsRepo.Update(wps);

                    }
                }
                stickWpsRepo.SaveChanges();
                response.Success = true;

            }
            catch (Exception e)
            {
                response.Success = false;
                response.ResponseStatus.Message = "Error saving sort order: " + e.Message;
                Log.Error("Get: " + e.GetBaseException().Message);
            }
            return response;
        }



        #endregion
    }
}
