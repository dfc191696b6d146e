/*
 * Round-trips service models and data-access entities through the mapping extension methods. Each
 * test checks that every collection arrives exactly once and in order, neither dropped nor
 * duplicated. A user goes from model to entity and back. A MIG procedure built by WireWps goes
 * through the shallow and the full entity mapping, then out to a test, a response and a summary. A
 * seeded stick assignment and hand-built stick test entities go through their DTO mappings.
 */
using System.Linq;
using Quadavex.LiveArc.DataAccess;
using Quadavex.LiveArc.DataAccess.Entities;
using Quadavex.LiveArc.DataAccess.Entities.Mig;
using Quadavex.LiveArc.DataAccess.Entities.Stick;
using Quadavex.LiveArc.ServiceModels;
using Quadavex.LiveArc.ServiceModels.Mapping;
using Quadavex.LiveArc.ServiceModels.Stick.Mapping;
using Xunit;

namespace ServiceModels.Tests
{
    public class MappingTests
    {
        [Fact]
        public void UserRolesAndStickPreferencesMapOnceEachWay()
        {
            // On the model Roles is a plain int list; on the entity each role becomes an object
            // with a Role property, which the selects below compare in order.
            var user = new User { Username = "ann", FirstName = "Ann", Roles = { 100, 200 } };
            // UserStickPreferences is used without being assigned, so the test relies on User
            // creating it; Pos3G = 4 is the one value checked to survive both directions.
            user.UserStickPreferences.Pos3G = 4;

            var entity = user.MapToUserEntity();
            Assert.Equal("ann", entity.Username);
            // Comparing the projected sequence to {100, 200} checks both order and count, so a
            // mapping that added each role twice would fail here.
            Assert.Equal(new[] { 100, 200 }, entity.Roles.Select(r => r.Role));
            Assert.Equal(4, entity.UserStickPreferences.Pos3G);

            var back = entity.MapToUser();
            Assert.Equal("Ann", back.FirstName);
            Assert.Equal(new[] { 100, 200 }, back.Roles);
            Assert.Equal(4, back.UserStickPreferences.Pos3G);
        }

        /// <summary>
        /// Builds a two-layer MIG procedure with one test set holding one test that has a score per
        /// layer. Only layer 1 carries a work angle range and 'inch' aim units; layer 2 uses 'mm',
        /// so the entity-level AimUnits check shows which layer the value comes from.
        /// </summary>
        private static Wps WireWps()
        {
            var wps = new Wps { WpsName = "W1", Fillet = "2F", Groove = "N/A", Thickness = "0.25" };
            wps.WpsLayers.Add(new WpsLayer { LayerNumber = 1, Process = "GMAW", AimUnits = "inch", WorkAngle = new Quadavex.LiveArc.ServiceModels.Models.DataRange<int> { LowValue = 40, PreferredValue = 45, HighValue = 50 } });
            wps.WpsLayers.Add(new WpsLayer { LayerNumber = 2, Process = "GMAW", AimUnits = "mm" });
            var test = new Test { WeldMode = "Weld" };
            test.TestLayers.Add(new TestLayer { LayerNumber = 1, TotalScore = 80 });
            test.TestLayers.Add(new TestLayer { LayerNumber = 2, TotalScore = 90 });
            var testSet = new TestSet();
            testSet.Tests.Add(test);
            wps.TestSets.Add(testSet);
            return wps;
        }

        [Fact]
        public void WireWpsLayersTestsAndSummaryMapOnce()
        {
            // A fresh procedure is built for each call; MapToWpsEntity keeps both layers but,
            // unlike FullMapToWpsEntity, leaves TestSets empty.
            Assert.Equal(2, WireWps().MapToWpsEntity().WpsLayers.Count);
            Assert.Empty(WireWps().MapToWpsEntity().TestSets);

            var entity = WireWps().FullMapToWpsEntity();
            Assert.Equal("W1", entity.WpsName);
            // The entity's single AimUnits is expected to be layer 1's 'inch', not layer 2's 'mm'.
            Assert.Equal("inch", entity.AimUnits);
            Assert.Equal(new[] { 1, 2 }, entity.WpsLayers.Select(l => l.LayerNumber));
            // 45 is the preferred value of layer 1's 40–50 range, so the DataRange is carried
            // through the full mapping.
            Assert.Equal(45, entity.WpsLayers.First().WorkAngle.PreferredValue);
            var testEntity = entity.TestSets.Single().Tests.Single();
            Assert.Equal(new[] { 80, 90 }, testEntity.TestLayers.Select(l => l.TotalScore));

            Assert.Equal(new[] { 80, 90 }, testEntity.MapToTest().TestLayers.Select(l => l.TotalScore));
            var response = entity.MapToWpsResponse();
            Assert.Equal(2, response.Wps.WpsLayers.Count);
            Assert.Equal(2, response.Wps.TestSets.Single().Tests.Single().TestLayers.Count);

            // Id is set only after mapping because the summary's WpsId is read from the entity's
            // Id: with 7 set, the summary reports 7.
            entity.Id = 7;
            var summary = entity.MapToWpsSummary();
            Assert.Equal(7, summary.WpsId);
            Assert.Equal("W1", summary.WpsName);
            Assert.Equal("0.25", summary.MaterialThickness);
            // Both layers use GMAW, yet the summary lists it once, so weld processes are expected
            // to be distinct.
            Assert.Equal(new[] { "GMAW" }, summary.WeldProcess);
        }

        [Fact]
        public void StickWpsAndStickTestDataMapEachLayerOnce()
        {
            // The expected values come from the seed itself, so the comparisons hold whatever
            // number of layers the seed has.
            var seeded = QuadavexStickAssignments.StickAssignment1;
            var dto = seeded.MapToDTO();
            Assert.Equal(seeded.WpsName, dto.WpsName);
            Assert.Equal(seeded.StickWpsLayers.Select(l => l.Amps.PreferredValue), dto.StickWpsLayers.Select(l => l.Amps.PreferredValue));
            Assert.Equal(seeded.StickWpsLayers.Count, dto.MapToEntity().StickWpsLayers.Count);

            var testEntity = new StickTestEntity { Id = 3 };
            testEntity.StickTestLayers.Add(new StickTestLayerEntity { LayerNumber = 1, TotalScore = 70 });
            testEntity.StickTestLayers.Add(new StickTestLayerEntity { LayerNumber = 2, TotalScore = 75 });
            // Scores 70 and 75 must appear once each and in order, first from a test entity alone
            // and then nested in a test set entity.
            Assert.Equal(new[] { 70, 75 }, testEntity.MapToStickTest().StickTestLayers.Select(l => l.TotalScore));
            var setEntity = new StickTestSetEntity { Id = 2 };
            setEntity.StickTests.Add(testEntity);
            var set = setEntity.MapToDto();
            Assert.Equal(new[] { 70, 75 }, set.StickTests.Single().StickTestLayers.Select(l => l.TotalScore));
        }
    }
}
