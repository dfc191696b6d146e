/*
 * Copies a stored stick test set entity, with its tests and each test's layers, into a new
 * StickTestSet DTO graph. Each entity test becomes a StickTest, whose layer list is filled field
 * by field before the test is appended to the set, so the DTO keeps the entity's enumeration
 * order.
 */
using Quadavex.LiveArc.ServiceModels.Stick.Models;
using Quadavex.LiveArc.DataAccess.Entities.Stick;

namespace  Quadavex.LiveArc.ServiceModels.Stick.Mapping
{ 
    /// <summary>
    /// Extension methods for StickTest data mapping
    /// </summary>
    public static class StickTestDataMapping
    {
        /// <summary>
        /// Converts a StickTestSetEntity to a StickTestSet DTO
        /// </summary>
        /// <param name="testSetEntity">Entity to convert to DTO</param>
        /// <returns>StickTestSet DTO</returns>
        public static StickTestSet MapToDto(this StickTestSetEntity testSetEntity)
        {
            // Only the date and Id are copied at set level. The StickTests list already exists
            // from the StickTestSet constructor, so an entity with no tests yields an empty list.
            var r = new StickTestSet
                {
                    TestDate = testSetEntity.TestDate,
                    Id=testSetEntity.Id
                };
            foreach (var sx in testSetEntity.StickTests)
            {
                // Only Id and CalibrationLength are copied at test level; all scores live on the
                // layers.
                var t = new StickTest {Id = sx.Id, CalibrationLength = sx.CalibrationLength};
                foreach (var seb in sx.StickTestLayers)
                {
                    // Each layer is a new DTO holding copied scalar values, so no layer entity
                    // object is referenced from the result.
                    t.StickTestLayers.Add(new StickTestLayer
                        {
                            ArcLengthIndexScore = seb.ArcLengthIndexScore,
                            ArcLengthScore = seb.ArcLengthScore,
                            Id = seb.Id,
                            LayerNumber = seb.LayerNumber,
                            PassFailIncomplete = seb.PassFailIncomplete,
                            PostScoreInflectionPointIndex = seb.PostScoreInflectionPointIndex,
                            PostScoreInflectionPointTimeStamp = seb.PostScoreInflectionPointTimeStamp,
                            PreScoreInflectionPointIndex = seb.PreScoreInflectionPointIndex,
                            PreScoreInflectionPointTimeStamp = seb.PreScoreInflectionPointTimeStamp,
                            RunDate = seb.RunDate,
                            TravelAngleScore = seb.TravelAngleScore,
                            TotalScore = seb.TotalScore,
                            TravelSpeedScore = seb.TravelSpeedScore,
                            WorkAngleScore = seb.WorkAngleScore,
                            WeldMode = seb.WeldMode,
                            VoltageScore = seb.VoltageScore,
                            AmperageScore = seb.AmperageScore
                        });
                }
                // The test is added only after all its layers are filled.
                r.StickTests.Add(t);
            }
            return r;
        }
    }
}
