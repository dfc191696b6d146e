/*
 * Converts stick welding procedure records between their stored entity form and their service DTO
 * form. It also copies one entity into another, either to create a revision or to refresh one.
 * Mapping an entity to a DTO keeps stored ids and rebuilds each layer's low, preferred and high
 * settings as new DataRange objects; one variant also walks test sets, their tests and per-layer
 * scores. Mapping a DTO or parent entity to an entity builds a new object with zero ids and sets
 * ParentId to the source Id. UpdateRevision edits an existing revision in place and matches layers
 * by LayerNumber, while test records are copied by ServiceStack's name-based TranslateTo.
 */
using System.Linq;
using Quadavex.LiveArc.DataAccess.Entities.Stick;
using Quadavex.LiveArc.ServiceModels.Models;
using Quadavex.LiveArc.ServiceModels.Stick.Models;
using ServiceStack.Common;


namespace Quadavex.LiveArc.ServiceModels.Stick.Mapping
{
    /// <summary>
    /// Holds only extension methods and no fields, so each call works solely on the objects passed
    /// in and the objects it creates.
    /// </summary>
    public static class StickWpsMapping
    {
        #region Mapper

        /// <summary>
        /// Builds a new entity holding every procedure-level setting and every layer of wps, with
        /// Id 0 and ParentId set to wps.Id. Revision is copied unchanged rather than incremented,
        /// so a caller wanting a higher number must set it afterwards. Layers also get Id 0, and
        /// test sets are not copied. Example: wps with Id 42, Revision 3 and two layers yields an
        /// entity with Id 0, ParentId 42, Revision 3 and two new layers.
        /// </summary>
        public static StickWpsEntity MapParentToRevision(this StickWpsEntity wps)
        {
            // The source Id is not reused for the copy; it survives only as ParentId further down
            // this initializer.
            var revision = new StickWpsEntity
            {
                Id = 0,
                AuthorizedBy = wps.AuthorizedBy,
                LastEditedDate = wps.LastEditedDate,
                Revision = wps.Revision,
                GeneralComments = wps.GeneralComments,
                TargetScore = wps.TargetScore,
                TestLength = wps.TestLength,
                TestLengthUnits = wps.TestLengthUnits,
                NumberOfTestsInTestSet = wps.NumberOfTestsInTestSet,
                NumberOfTestsToPassTestSet = wps.NumberOfTestsToPassTestSet,
                WpsName = wps.WpsName,
                JointType = wps.JointType,
                WeldType = wps.WeldType,
                Backing = wps.Backing,
                BackingMaterial = wps.BackingMaterial,
                RootOpening = wps.RootOpening,
                RootOpeningUnits = wps.RootOpeningUnits,
                RootFaceDimension = wps.RootFaceDimension,
                RootFaceDimensionUnits = wps.RootFaceDimensionUnits,
                GrooveAngle = wps.GrooveAngle,
                MaterialSpec = wps.MaterialSpec,
                MetalType = wps.MetalType,
                Thickness = wps.Thickness,
                ThicknessUnits = wps.ThicknessUnits,
                SecondaryMaterialSpec = wps.SecondaryMaterialSpec,
                SecondaryMetalType = wps.SecondaryMetalType,
                SecondaryThickness = wps.SecondaryThickness,
                SecondaryThicknessUnits = wps.SecondaryThicknessUnits,
                Position = wps.Position,
                TestLocation = wps.TestLocation,
                WpsJointImageName = wps.WpsJointImageName,
                WeldSize = wps.WeldSize,
                PreScorePaddingWidth = wps.PreScorePaddingWidth,
                PostScorePaddingWidth = wps.PostScorePaddingWidth,
                ScorePaddingUnits = wps.ScorePaddingUnits,
                ParentId = wps.Id,
                SortOrder = wps.SortOrder,
                IsVisibleToStudents = wps.IsVisibleToStudents,
                InformationComplete = wps.InformationComplete,
                RealtimeGunFeedbackSim = wps.RealtimeGunFeedbackSim,
                RealtimeGunFeedbackWeld = wps.RealtimeGunFeedbackWeld,
                PreHeatInterpassTempNotes = wps.PreHeatInterpassTempNotes
            };
            // Iterates a ToList snapshot of the source layers and copies each field by field into
            // a new layer entity, so the revision shares no layer object with wps.
            foreach (var layer in wps.StickWpsLayers.ToList())
            {
                // Nested initializers such as Amps = { ... } assign into the range object the new
                // layer entity already holds rather than creating one. StickWpsLayerEntity must
                // therefore construct these members itself; a null member would throw
                // NullReferenceException here. Id is reset to 0 instead of copying layer.Id.
                var layerEntity = new StickWpsLayerEntity
                {
                    Id = 0,
                    Amps =
                    {
                        LowValue = layer.Amps.LowValue,
                        PreferredValue = layer.Amps.PreferredValue,
                        HighValue = layer.Amps.HighValue
                    },
                    TravelAngle =
                    {
                        LowValue = layer.TravelAngle.LowValue,
                        PreferredValue = layer.TravelAngle.PreferredValue,
                        HighValue = layer.TravelAngle.HighValue
                    },
                    TravelSpeed =
                    {
                        LowValue = layer.TravelSpeed.LowValue,
                        PreferredValue = layer.TravelSpeed.PreferredValue,
                        HighValue = layer.TravelSpeed.HighValue
                    },
                    Volts =
                    {
                        LowValue = layer.Volts.LowValue,
                        PreferredValue = layer.Volts.PreferredValue,
                        HighValue = layer.Volts.HighValue
                    },
                    WorkAngle =
                    {
                        LowValue = layer.WorkAngle.LowValue,
                        PreferredValue = layer.WorkAngle.PreferredValue,
                        HighValue = layer.WorkAngle.HighValue
                    },
                    Comments = layer.Comments,
                    LayerNumber = layer.LayerNumber,
                    VerticalProgression = layer.VerticalProgression,
                    TravelSpeedUnits = layer.TravelSpeedUnits,
                    ArcLength =
                    {
                        LowValue = layer.ArcLength.LowValue,
                        PreferredValue = layer.ArcLength.PreferredValue,
                        HighValue = layer.ArcLength.HighValue
                    },
                    ArcLengthIndex =
                    {
                        LowValue = layer.ArcLengthIndex.LowValue,
                        PreferredValue = layer.ArcLengthIndex.PreferredValue,
                        HighValue = layer.ArcLengthIndex.HighValue
                    },
                    ElectrodeClass = layer.ElectrodeClass,
                    ElectrodeDiameter = layer.ElectrodeDiameter,
                    ElectrodeDiameterUnits = layer.ElectrodeDiameterUnits,
                    Pattern = layer.Pattern,
                    ArcLengthUnits = layer.ArcLengthUnits
                };

                // Adds to the collection the new entity already owns; nothing in this method
                // creates it, and order follows the source enumeration.
                revision.StickWpsLayers.Add(layerEntity);
            }

            // The returned entity is detached from wps: changing its scalars or layers does not
            // touch the parent object.
            return revision;
        }

        /// <summary>
        /// Projects an entity to the StickWps DTO and keeps Id and ParentId as stored. Only
        /// procedure fields and layers are mapped; StickTestSets is left as the DTO creates it,
        /// which is what separates this from MapToDTOWithTestData. Revision is not among the copied
        /// fields.
        /// </summary>
        public static StickWps MapToDTO(this StickWpsEntity entity)
        {
            // This field list is duplicated in MapToDTOWithTestData, so a field added here must be
            // added there too.
            var wps = new StickWps
            {
                AuthorizedBy = entity.AuthorizedBy,
                Backing = entity.Backing,
                BackingMaterial = entity.BackingMaterial,
                GeneralComments = entity.GeneralComments,
                GrooveAngle = entity.GrooveAngle,
                Id = entity.Id,
                InformationComplete = entity.InformationComplete,
                IsVisibleToStudents = entity.IsVisibleToStudents,
                JointType = entity.JointType,
                LastEditedDate = entity.LastEditedDate,
                MaterialSpec = entity.MaterialSpec,
                MetalType = entity.MetalType,
                NumberOfTestsInTestSet = entity.NumberOfTestsInTestSet,
                NumberOfTestsToPassTestSet = entity.NumberOfTestsToPassTestSet,
                ParentId = entity.ParentId,
                Position = entity.Position,
                PostScorePaddingWidth = entity.PostScorePaddingWidth,
                PreHeatInterpassTempNotes = entity.PreHeatInterpassTempNotes,
                PreScorePaddingWidth = entity.PreScorePaddingWidth,
                RealtimeGunFeedbackSim = entity.RealtimeGunFeedbackSim,
                RealtimeGunFeedbackWeld = entity.RealtimeGunFeedbackWeld,
                RootFaceDimension = entity.RootFaceDimension,
                RootFaceDimensionUnits = entity.RootFaceDimensionUnits,
                RootOpening = entity.RootOpening,
                RootOpeningUnits = entity.RootOpeningUnits,
                ScorePaddingUnits = entity.ScorePaddingUnits,
                SecondaryMaterialSpec = entity.SecondaryMaterialSpec,
                SecondaryMetalType = entity.SecondaryMetalType,
                SecondaryThickness = entity.SecondaryThickness,
                SecondaryThicknessUnits = entity.SecondaryThicknessUnits,
                SortOrder = entity.SortOrder,
                TargetScore = entity.TargetScore,
                TestLength = entity.TestLength,
                TestLengthUnits = entity.TestLengthUnits,
                TestLocation = entity.TestLocation,
                Thickness = entity.Thickness,
                ThicknessUnits = entity.ThicknessUnits,
                WeldSize = entity.WeldSize,
                WeldType = entity.WeldType,
                WpsJointImageName = entity.WpsJointImageName,
                WpsName = entity.WpsName
            };

            // Each entity layer becomes a new StickWpsLayer that keeps its stored Id. Amps,
            // TravelAngle and WorkAngle become DataRange<int>, while ArcLength, ArcLengthIndex,
            // TravelSpeed and Volts become DataRange<double>.
            foreach (var layer in entity.StickWpsLayers)
            {
                // Unlike the entity direction, each range here is newly constructed, so the DTO
                // never references the entity's range objects.
                var layerEntity = new StickWpsLayer
                {
                    Amps = new DataRange<int>
                    {
                        LowValue = layer.Amps.LowValue,
                        PreferredValue = layer.Amps.PreferredValue,
                        HighValue = layer.Amps.HighValue
                    },
                    ArcLength = new DataRange<double>
                    {
                        LowValue = layer.ArcLength.LowValue,
                        PreferredValue = layer.ArcLength.PreferredValue,
                        HighValue = layer.ArcLength.HighValue
                    },
                    ArcLengthUnits = layer.ArcLengthUnits,
                    ArcLengthIndex = new DataRange<double>
                    {
                        LowValue = layer.ArcLengthIndex.LowValue,
                        PreferredValue = layer.ArcLengthIndex.PreferredValue,
                        HighValue = layer.ArcLengthIndex.HighValue
                    },
                    Comments = layer.Comments,
                    ElectrodeClass = layer.ElectrodeClass,
                    ElectrodeDiameter = layer.ElectrodeDiameter,
                    ElectrodeDiameterUnits = layer.ElectrodeDiameterUnits,
                    Id = layer.Id,
                    LayerNumber = layer.LayerNumber,
                    Pattern = layer.Pattern,
                    TravelAngle = new DataRange<int>
                    {
                        LowValue = layer.TravelAngle.LowValue,
                        PreferredValue = layer.TravelAngle.PreferredValue,
                        HighValue = layer.TravelAngle.HighValue
                    },
                    TravelSpeed = new DataRange<double>
                    {
                        LowValue = layer.TravelSpeed.LowValue,
                        PreferredValue = layer.TravelSpeed.PreferredValue,
                        HighValue = layer.TravelSpeed.HighValue
                    },
                    TravelSpeedUnits = layer.TravelSpeedUnits,
                    VerticalProgression = layer.VerticalProgression,
                    Volts = new DataRange<double>
                    {
                        LowValue = layer.Volts.LowValue,
                        PreferredValue = layer.Volts.PreferredValue,
                        HighValue = layer.Volts.HighValue
                    },
                    WorkAngle = new DataRange<int>
                    {
                        LowValue = layer.WorkAngle.LowValue,
                        PreferredValue = layer.WorkAngle.PreferredValue,
                        HighValue = layer.WorkAngle.HighValue
                    }
                };
                // Layers are appended in the entity collection's enumeration order; no sorting by
                // LayerNumber happens here.
                wps.StickWpsLayers.Add(layerEntity);
            }
            // An entity with no layers yields a DTO whose StickWpsLayers collection stays as the
            // DTO constructor left it.
            return wps;
        }

        /// <summary>
        /// Performs the same procedure and layer projection as MapToDTO, then a three-level walk.
        /// Each test set becomes a StickTestSet, each of its tests a StickTest, and each test's
        /// layers a StickTestLayer carrying the per-setting scores. Every collection read here and
        /// each set's StickWps reference must be loaded on the entity, because a null one throws.
        /// The two methods are independent copies, so a change to one does not reach the other.
        /// </summary>
        public static StickWps MapToDTOWithTestData(this StickWpsEntity entity)
        {
            // Same field list as MapToDTO; Revision is again not copied.
            var wps = new StickWps
            {
                AuthorizedBy = entity.AuthorizedBy,
                Backing = entity.Backing,
                BackingMaterial = entity.BackingMaterial,
                GeneralComments = entity.GeneralComments,
                GrooveAngle = entity.GrooveAngle,
                Id = entity.Id,
                InformationComplete = entity.InformationComplete,
                IsVisibleToStudents = entity.IsVisibleToStudents,
                JointType = entity.JointType,
                LastEditedDate = entity.LastEditedDate,
                MaterialSpec = entity.MaterialSpec,
                MetalType = entity.MetalType,
                NumberOfTestsInTestSet = entity.NumberOfTestsInTestSet,
                NumberOfTestsToPassTestSet = entity.NumberOfTestsToPassTestSet,
                ParentId = entity.ParentId,
                Position = entity.Position,
                PostScorePaddingWidth = entity.PostScorePaddingWidth,
                PreHeatInterpassTempNotes = entity.PreHeatInterpassTempNotes,
                PreScorePaddingWidth = entity.PreScorePaddingWidth,
                RealtimeGunFeedbackSim = entity.RealtimeGunFeedbackSim,
                RealtimeGunFeedbackWeld = entity.RealtimeGunFeedbackWeld,
                RootFaceDimension = entity.RootFaceDimension,
                RootFaceDimensionUnits = entity.RootFaceDimensionUnits,
                RootOpening = entity.RootOpening,
                RootOpeningUnits = entity.RootOpeningUnits,
                ScorePaddingUnits = entity.ScorePaddingUnits,
                SecondaryMaterialSpec = entity.SecondaryMaterialSpec,
                SecondaryMetalType = entity.SecondaryMetalType,
                SecondaryThickness = entity.SecondaryThickness,
                SecondaryThicknessUnits = entity.SecondaryThicknessUnits,
                SortOrder = entity.SortOrder,
                TargetScore = entity.TargetScore,
                TestLength = entity.TestLength,
                TestLengthUnits = entity.TestLengthUnits,
                TestLocation = entity.TestLocation,
                Thickness = entity.Thickness,
                ThicknessUnits = entity.ThicknessUnits,
                WeldSize = entity.WeldSize,
                WeldType = entity.WeldType,
                WpsJointImageName = entity.WpsJointImageName,
                WpsName = entity.WpsName
            };

            // Layer projection matches MapToDTO, including which ranges are int and which are
            // double.
            foreach (var layer in entity.StickWpsLayers)
            {
                var layerEntity = new StickWpsLayer
                {
                    Amps = new DataRange<int>
                    {
                        LowValue = layer.Amps.LowValue,
                        PreferredValue = layer.Amps.PreferredValue,
                        HighValue = layer.Amps.HighValue
                    },
                    ArcLength = new DataRange<double>
                    {
                        LowValue = layer.ArcLength.LowValue,
                        PreferredValue = layer.ArcLength.PreferredValue,
                        HighValue = layer.ArcLength.HighValue
                    },
                    ArcLengthUnits = layer.ArcLengthUnits,
                    ArcLengthIndex = new DataRange<double>
                    {
                        LowValue = layer.ArcLengthIndex.LowValue,
                        PreferredValue = layer.ArcLengthIndex.PreferredValue,
                        HighValue = layer.ArcLengthIndex.HighValue
                    },
                    Comments = layer.Comments,
                    ElectrodeClass = layer.ElectrodeClass,
                    ElectrodeDiameter = layer.ElectrodeDiameter,
                    ElectrodeDiameterUnits = layer.ElectrodeDiameterUnits,
                    Id = layer.Id,
                    LayerNumber = layer.LayerNumber,
                    Pattern = layer.Pattern,
                    TravelAngle = new DataRange<int>
                    {
                        LowValue = layer.TravelAngle.LowValue,
                        PreferredValue = layer.TravelAngle.PreferredValue,
                        HighValue = layer.TravelAngle.HighValue
                    },
                    TravelSpeed = new DataRange<double>
                    {
                        LowValue = layer.TravelSpeed.LowValue,
                        PreferredValue = layer.TravelSpeed.PreferredValue,
                        HighValue = layer.TravelSpeed.HighValue
                    },
                    TravelSpeedUnits = layer.TravelSpeedUnits,
                    VerticalProgression = layer.VerticalProgression,
                    Volts = new DataRange<double>
                    {
                        LowValue = layer.Volts.LowValue,
                        PreferredValue = layer.Volts.PreferredValue,
                        HighValue = layer.Volts.HighValue
                    },
                    WorkAngle = new DataRange<int>
                    {
                        LowValue = layer.WorkAngle.LowValue,
                        PreferredValue = layer.WorkAngle.PreferredValue,
                        HighValue = layer.WorkAngle.HighValue
                    }
                };
                wps.StickWpsLayers.Add(layerEntity);
            }

            // Test sets are mapped after the layers and do not depend on them; an entity with no
            // test sets returns just the procedure and layers.
            foreach (var test in entity.StickTestSets)
            {
                // StickWpsId is read through the set's StickWps navigation reference, not through
                // a key field on the set, so that reference must be populated or this line throws.
                var testDto = new StickTestSet
                {
                    StickWpsId = test.StickWps.Id,
                    TestDate = test.TestDate,
                    Id = test.Id
                };

                // Only CalibrationLength and Id are carried for each test; the inner loop fills
                // its layers.
                foreach (var entityTest in test.StickTests)
                {
                    // A new StickTest is built for each entity test, so tests are not shared
                    // between sets even if the entity graph repeats one.
                    var stickTest = new StickTest
                    {
                        CalibrationLength = entityTest.CalibrationLength,
                        Id = entityTest.Id
                    };

                    // Each test layer keeps its LayerNumber and Id, the score for every setting,
                    // the total score and pass/fail state, the weld mode and run date. It also
                    // keeps the pre- and post-score inflection points as both an index and a
                    // timestamp.
                    foreach (var testLayer in entityTest.StickTestLayers)
                    {
                        var stickTestLayer = new StickTestLayer
                        {
                            AmperageScore = testLayer.AmperageScore,
                            ArcLengthIndexScore = testLayer.ArcLengthIndexScore,
                            ArcLengthScore = testLayer.ArcLengthScore,
                            Id = testLayer.Id,
                            LayerNumber = testLayer.LayerNumber,
                            PassFailIncomplete = testLayer.PassFailIncomplete,
                            PostScoreInflectionPointIndex = testLayer.PostScoreInflectionPointIndex,
                            PostScoreInflectionPointTimeStamp = testLayer.PostScoreInflectionPointTimeStamp,
                            PreScoreInflectionPointIndex = testLayer.PreScoreInflectionPointIndex,
                            PreScoreInflectionPointTimeStamp = testLayer.PreScoreInflectionPointTimeStamp,
                            TravelAngleScore = testLayer.TravelAngleScore,
                            TravelSpeedScore = testLayer.TravelSpeedScore,
                            WorkAngleScore = testLayer.WorkAngleScore,
                            RunDate = testLayer.RunDate,
                            WeldMode = testLayer.WeldMode,
                            TotalScore = testLayer.TotalScore,
                            VoltageScore = testLayer.VoltageScore
                        };
                        // Test layers follow the entity's enumeration order, matching how
                        // procedure layers are added above.
                        stickTest.StickTestLayers.Add(stickTestLayer);
                    }
                    // The test is attached to its set only after all its layers are added.
                    testDto.StickTests.Add(stickTest);
                }

                // The set is added once its tests are complete, so the returned DTO graph is fully
                // built when the method ends.
                wps.StickTestSets.Add(testDto);
            }

            return wps;
        }

        /// <summary>
        /// Turns a DTO into a new entity with Id 0 and Revision forced to 1, taking ParentId from
        /// the DTO's Id. Any revision value the DTO may carry is not read. Example: a DTO with Id
        /// 42 yields Id 0, Revision 1 and ParentId 42, while a DTO with Id 0 yields ParentId 0.
        /// Layers are rebuilt with Id 0, and the DTO's test sets are not mapped.
        /// </summary>
        public static StickWpsEntity MapToEntity(this StickWps wps)
        {
            // The field order mirrors MapParentToRevision, which makes the two lists easy to
            // compare when adding a field.
            var entity = new StickWpsEntity
            {
                Id = 0,
                AuthorizedBy = wps.AuthorizedBy,
                LastEditedDate = wps.LastEditedDate,
                Revision = 1,
                GeneralComments = wps.GeneralComments,
                TargetScore = wps.TargetScore,
                TestLength = wps.TestLength,
                TestLengthUnits = wps.TestLengthUnits,
                NumberOfTestsInTestSet = wps.NumberOfTestsInTestSet,
                NumberOfTestsToPassTestSet = wps.NumberOfTestsToPassTestSet,
                WpsName = wps.WpsName,
                JointType = wps.JointType,
                WeldType = wps.WeldType,
                Backing = wps.Backing,
                BackingMaterial = wps.BackingMaterial,
                RootOpening = wps.RootOpening,
                RootOpeningUnits = wps.RootOpeningUnits,
                RootFaceDimension = wps.RootFaceDimension,
                RootFaceDimensionUnits = wps.RootFaceDimensionUnits,
                GrooveAngle = wps.GrooveAngle,
                MaterialSpec = wps.MaterialSpec,
                MetalType = wps.MetalType,
                Thickness = wps.Thickness,
                ThicknessUnits = wps.ThicknessUnits,
                SecondaryMaterialSpec = wps.SecondaryMaterialSpec,
                SecondaryMetalType = wps.SecondaryMetalType,
                SecondaryThickness = wps.SecondaryThickness,
                SecondaryThicknessUnits = wps.SecondaryThicknessUnits,
                Position = wps.Position,
                TestLocation = wps.TestLocation,
                WpsJointImageName = wps.WpsJointImageName,
                WeldSize = wps.WeldSize,
                PreScorePaddingWidth = wps.PreScorePaddingWidth,
                PostScorePaddingWidth = wps.PostScorePaddingWidth,
                ScorePaddingUnits = wps.ScorePaddingUnits,
                ParentId = wps.Id,
                SortOrder = wps.SortOrder,
                IsVisibleToStudents = wps.IsVisibleToStudents,
                InformationComplete = wps.InformationComplete,
                RealtimeGunFeedbackSim = wps.RealtimeGunFeedbackSim,
                RealtimeGunFeedbackWeld = wps.RealtimeGunFeedbackWeld,
                PreHeatInterpassTempNotes = wps.PreHeatInterpassTempNotes
            };
            // Iterates a ToList snapshot of the DTO layers, and each one becomes a new layer
            // entity.
            foreach (var layer in wps.StickWpsLayers.ToList())
            {
                // Uses the same nested-initializer pattern as MapParentToRevision: DTO range
                // values are written into range objects the new entity already owns. Those members
                // must exist on a newly constructed StickWpsLayerEntity.
                var layerEntity = new StickWpsLayerEntity
                {
                    Id = 0,
                    Amps =
                    {
                        LowValue = layer.Amps.LowValue,
                        PreferredValue = layer.Amps.PreferredValue,
                        HighValue = layer.Amps.HighValue
                    },
                    TravelAngle =
                    {
                        LowValue = layer.TravelAngle.LowValue,
                        PreferredValue = layer.TravelAngle.PreferredValue,
                        HighValue = layer.TravelAngle.HighValue
                    },
                    TravelSpeed =
                    {
                        LowValue = layer.TravelSpeed.LowValue,
                        PreferredValue = layer.TravelSpeed.PreferredValue,
                        HighValue = layer.TravelSpeed.HighValue
                    },
                    Volts =
                    {
                        LowValue = layer.Volts.LowValue,
                        PreferredValue = layer.Volts.PreferredValue,
                        HighValue = layer.Volts.HighValue
                    },
                    WorkAngle =
                    {
                        LowValue = layer.WorkAngle.LowValue,
                        PreferredValue = layer.WorkAngle.PreferredValue,
                        HighValue = layer.WorkAngle.HighValue
                    },
                    Comments = layer.Comments,
                    LayerNumber = layer.LayerNumber,
                    VerticalProgression = layer.VerticalProgression,
                    TravelSpeedUnits = layer.TravelSpeedUnits,
                    ArcLength =
                    {
                        LowValue = layer.ArcLength.LowValue,
                        PreferredValue = layer.ArcLength.PreferredValue,
                        HighValue = layer.ArcLength.HighValue
                    },
                    ArcLengthIndex =
                    {
                        LowValue = layer.ArcLengthIndex.LowValue,
                        PreferredValue = layer.ArcLengthIndex.PreferredValue,
                        HighValue = layer.ArcLengthIndex.HighValue
                    },
                    ElectrodeClass = layer.ElectrodeClass,
                    ElectrodeDiameter = layer.ElectrodeDiameter,
                    ElectrodeDiameterUnits = layer.ElectrodeDiameterUnits,
                    Pattern = layer.Pattern,
                    ArcLengthUnits = layer.ArcLengthUnits
                };

                // Adds to the collection the new entity owns, and ordering follows the DTO list.
                entity.StickWpsLayers.Add(layerEntity);
            }

            // The entity is returned without any test data, whatever the DTO held.
            return entity;
        }

        /// <summary>
        /// Overwrites an existing revision in place with the procedure fields of wps and reconciles
        /// layers by LayerNumber. The revision keeps its own Id, and layers it already has keep
        /// theirs. No new procedure entity is made, so any reference to the revision object stays
        /// valid. Layers present in revision but absent from wps are neither removed nor changed.
        /// </summary>
        public static void UpdateRevision(this StickWpsEntity revision, StickWpsEntity wps)
        {
            // Scalar fields are assigned one by one, and this list must match the initializer in
            // MapParentToRevision to keep the two paths in step.
            revision.AuthorizedBy = wps.AuthorizedBy;
            revision.LastEditedDate = wps.LastEditedDate;
            // The revision number is taken from wps as is, as in MapParentToRevision; it is not
            // incremented here.
            revision.Revision = wps.Revision;
            revision.GeneralComments = wps.GeneralComments;
            revision.TargetScore = wps.TargetScore;
            revision.TestLength = wps.TestLength;
            revision.TestLengthUnits = wps.TestLengthUnits;
            revision.NumberOfTestsInTestSet = wps.NumberOfTestsInTestSet;
            revision.NumberOfTestsToPassTestSet = wps.NumberOfTestsToPassTestSet;
            revision.WpsName = wps.WpsName;
            revision.JointType = wps.JointType;
            revision.WeldType = wps.WeldType;
            revision.Backing = wps.Backing;
            revision.BackingMaterial = wps.BackingMaterial;
            revision.RootOpening = wps.RootOpening;
            revision.RootOpeningUnits = wps.RootOpeningUnits;
            revision.RootFaceDimension = wps.RootFaceDimension;
            revision.RootFaceDimensionUnits = wps.RootFaceDimensionUnits;
            revision.GrooveAngle = wps.GrooveAngle;
            revision.MaterialSpec = wps.MaterialSpec;
            revision.MetalType = wps.MetalType;
            revision.Thickness = wps.Thickness;
            revision.ThicknessUnits = wps.ThicknessUnits;
            revision.SecondaryMaterialSpec = wps.SecondaryMaterialSpec;
            revision.SecondaryMetalType = wps.SecondaryMetalType;
            revision.SecondaryThickness = wps.SecondaryThickness;
            revision.SecondaryThicknessUnits = wps.SecondaryThicknessUnits;
            revision.Position = wps.Position;
            revision.TestLocation = wps.TestLocation;
            revision.PreHeatInterpassTempNotes = wps.PreHeatInterpassTempNotes;
            revision.WpsJointImageName = wps.WpsJointImageName;
            revision.WeldSize = wps.WeldSize;
            revision.PreScorePaddingWidth = wps.PreScorePaddingWidth;
            revision.PostScorePaddingWidth = wps.PostScorePaddingWidth;
            revision.ScorePaddingUnits = wps.ScorePaddingUnits;
            // ParentId is re-pointed at wps on every call, so passing a different source relinks
            // the revision to it.
            revision.ParentId = wps.Id;
            revision.SortOrder = wps.SortOrder;
            revision.IsVisibleToStudents = wps.IsVisibleToStudents;
            revision.InformationComplete = wps.InformationComplete;
            revision.RealtimeGunFeedbackSim = wps.RealtimeGunFeedbackSim;
            revision.RealtimeGunFeedbackWeld = wps.RealtimeGunFeedbackWeld;
            // For each source layer, the revision layer with the same LayerNumber is updated, or a
            // new one is appended when none matches. Example: if revision has layers 1 and 2 and
            // wps has 2 and 3, layer 2 is overwritten in place, layer 3 is added with Id 0, and
            // layer 1 is kept unchanged.
            foreach (var wpsLayer in wps.StickWpsLayers)
            {
                // FirstOrDefault picks the first revision layer with that number, so with
                // duplicate numbers only the first is updated. Layers added earlier in this loop
                // are already in revision.StickWpsLayers, so a second wps layer with the same
                // number overwrites the one just added.
                var revLayer = revision.StickWpsLayers.FirstOrDefault(l => l.LayerNumber == wpsLayer.LayerNumber);
                // Null means no revision layer carries this LayerNumber yet, and that is the only
                // case that creates a layer.
                if (revLayer == null)
                {
                    // A new layer gets Id 0 and copies of every setting. Its ranges are filled
                    // through nested initializers, so the entity must construct those range
                    // members itself.
                    var layerEntity = new StickWpsLayerEntity
                    {
                        Id = 0,
                        Amps =
                        {
                            LowValue = wpsLayer.Amps.LowValue,
                            PreferredValue = wpsLayer.Amps.PreferredValue,
                            HighValue = wpsLayer.Amps.HighValue
                        },
                        ArcLength =
                        {
                            LowValue = wpsLayer.ArcLength.LowValue,
                            PreferredValue = wpsLayer.ArcLength.PreferredValue,
                            HighValue = wpsLayer.ArcLength.HighValue
                        },
                        ArcLengthIndex =
                        {
                            LowValue = wpsLayer.ArcLengthIndex.LowValue,
                            PreferredValue = wpsLayer.ArcLengthIndex.PreferredValue,
                            HighValue = wpsLayer.ArcLengthIndex.HighValue
                        },
                        TravelAngle =
                        {
                            LowValue = wpsLayer.TravelAngle.LowValue,
                            PreferredValue = wpsLayer.TravelAngle.PreferredValue,
                            HighValue = wpsLayer.TravelAngle.HighValue
                        },
                        TravelSpeed =
                        {
                            LowValue = wpsLayer.TravelSpeed.LowValue,
                            PreferredValue = wpsLayer.TravelSpeed.PreferredValue,
                            HighValue = wpsLayer.TravelSpeed.HighValue
                        },
                        Volts =
                        {
                            LowValue = wpsLayer.Volts.LowValue,
                            PreferredValue = wpsLayer.Volts.PreferredValue,
                            HighValue = wpsLayer.Volts.HighValue
                        },
                        WorkAngle =
                        {
                            LowValue = wpsLayer.WorkAngle.LowValue,
                            PreferredValue = wpsLayer.WorkAngle.PreferredValue,
                            HighValue = wpsLayer.WorkAngle.HighValue
                        },
                        ArcLengthUnits = wpsLayer.ArcLengthUnits,
                        Comments = wpsLayer.Comments,
                        ElectrodeClass = wpsLayer.ElectrodeClass,
                        ElectrodeDiameter = wpsLayer.ElectrodeDiameter,
                        ElectrodeDiameterUnits = wpsLayer.ElectrodeDiameterUnits,
                        LayerNumber = wpsLayer.LayerNumber,
                        Pattern = wpsLayer.Pattern,
                        VerticalProgression = wpsLayer.VerticalProgression,
                        TravelSpeedUnits = wpsLayer.TravelSpeedUnits
                    };

                    // The layer is appended to the revision's own collection; the loop reads
                    // wps.StickWpsLayers, not this collection, so adding here does not disturb the
                    // enumeration.
                    revision.StickWpsLayers.Add(layerEntity);
                }
                else
                {
                    // For an existing layer, each value is written onto the revision's own range
                    // objects, so the layer and its range instances keep their identity and Id.
                    revLayer.Amps.LowValue = wpsLayer.Amps.LowValue;
                    revLayer.Amps.PreferredValue = wpsLayer.Amps.PreferredValue;
                    revLayer.Amps.HighValue = wpsLayer.Amps.HighValue;
                    revLayer.ArcLength.LowValue = wpsLayer.ArcLength.LowValue;
                    revLayer.ArcLength.PreferredValue = wpsLayer.ArcLength.PreferredValue;
                    revLayer.ArcLength.HighValue = wpsLayer.ArcLength.HighValue;
                    revLayer.ArcLengthIndex.LowValue = wpsLayer.ArcLengthIndex.LowValue;
                    revLayer.ArcLengthIndex.PreferredValue = wpsLayer.ArcLengthIndex.PreferredValue;
                    revLayer.ArcLengthIndex.HighValue = wpsLayer.ArcLengthIndex.HighValue;
                    revLayer.TravelAngle.LowValue = wpsLayer.TravelAngle.LowValue;
                    revLayer.TravelAngle.PreferredValue = wpsLayer.TravelAngle.PreferredValue;
                    revLayer.TravelAngle.HighValue = wpsLayer.TravelAngle.HighValue;
                    revLayer.TravelSpeed.LowValue = wpsLayer.TravelSpeed.LowValue;
                    revLayer.TravelSpeed.PreferredValue = wpsLayer.TravelSpeed.PreferredValue;
                    revLayer.TravelSpeed.HighValue = wpsLayer.TravelSpeed.HighValue;
                    revLayer.Volts.LowValue = wpsLayer.Volts.LowValue;
                    revLayer.Volts.PreferredValue = wpsLayer.Volts.PreferredValue;
                    revLayer.Volts.HighValue = wpsLayer.Volts.HighValue;
                    revLayer.WorkAngle.LowValue = wpsLayer.WorkAngle.LowValue;
                    revLayer.WorkAngle.PreferredValue = wpsLayer.WorkAngle.PreferredValue;
                    revLayer.WorkAngle.HighValue = wpsLayer.WorkAngle.HighValue;
                    revLayer.ArcLengthUnits = wpsLayer.ArcLengthUnits;
                    revLayer.Comments = wpsLayer.Comments;
                    revLayer.ElectrodeClass = wpsLayer.ElectrodeClass;
                    revLayer.ElectrodeDiameter = wpsLayer.ElectrodeDiameter;
                    revLayer.ElectrodeDiameterUnits = wpsLayer.ElectrodeDiameterUnits;
                    revLayer.LayerNumber = wpsLayer.LayerNumber;
                    revLayer.Pattern = wpsLayer.Pattern;
                    revLayer.VerticalProgression = wpsLayer.VerticalProgression;
                    revLayer.TravelSpeedUnits = wpsLayer.TravelSpeedUnits;
                }
            }
        }

        #endregion Mapper

        #region StickTest

        /// <summary>
        /// Uses ServiceStack's TranslateTo, which copies properties with matching names, for the
        /// test's own fields. It then appends each layer through MapToStickTestLayer. The
        /// StickTestLayers collection on the translated DTO must be non-null for Add to work.
        /// </summary>
        public static StickTest MapToStickTest(this StickTestEntity testEntity)
        {
            var testDto = testEntity.TranslateTo<StickTest>();
            // Layers are appended in entity order, and each goes through the same name-based copy
            // used for a standalone test layer.
            foreach (var testLayerEntity in testEntity.StickTestLayers)
            {
                testDto.StickTestLayers.Add(testLayerEntity.MapToStickTestLayer());
            }
            return testDto;
        }

        /// <summary>
        /// Maps a single test layer by name-matching copy alone, with no hand-written field list.
        /// </summary>
        public static StickTestLayer MapToStickTestLayer(this StickTestLayerEntity testLayerEntity)
        {
            // TranslateTo copies only properties whose names match, so renaming a property on one
            // side stops it being copied without any compile error.
            return testLayerEntity.TranslateTo<StickTestLayer>();
        }

        #endregion StickTest
    }
}
