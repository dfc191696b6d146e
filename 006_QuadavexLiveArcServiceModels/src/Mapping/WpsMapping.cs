/*
 * Converts welding procedure data between the persistence entities and the service models in both
 * directions, and makes revision copies of stored entities. MapToWpsResponse builds on
 * MapToWpsManual, then adds test sets, tests and test layers itself. MapToWpsEntity and
 * FullMapToWpsEntity start from ServiceStack's name-based TranslateTo and then set each
 * measurement range explicitly; the Manual variants copy every property by hand. MapRevision
 * produces a new unsaved copy whose ParentId points at the source, while UpdateRevision overwrites
 * an existing revision in place and merges layers by LayerNumber. The small Test* helpers convert
 * one level of the test tree, and MapToTest and MapToTestSet also walk the levels below.
 */
namespace Quadavex.LiveArc.ServiceModels.Mapping
{
	#region Using Directives

	using System;
	using System.Linq;
	using DataAccess.Entities;
	using DataAccess.Entities.Mig;
	using ServiceStack.Common;

    #endregion

    /// <summary>
    /// Holds only static extension methods and no fields, so calls share no state and may be made
    /// in any order.
    /// </summary>
    public static class WpsMapping
	{
		/// <summary>
		/// Builds the response model from a stored entity by calling MapToWpsManual for the scalar
		/// fields and layers, then fixing up units, weld location and creation date, and finally
		/// copying the test set, test and test layer tree. Fillet and ObjDates must be non-null,
		/// because they are dereferenced directly below.
		/// </summary>
		public static WpsResponse MapToWpsResponse(this WpsEntity wpsEntity)
		{
			// Only the Wps property is filled in on the response; any other response properties
			// keep their defaults.
			var wpsResponse = new WpsResponse();

			// MapToWpsManual also applies the Butt joint rule for SecondaryThickness and copies
			// all layers, so that work is not repeated here.
			wpsResponse.Wps = wpsEntity.MapToWpsManual();

			// The first layer in collection order supplies the WPS-level units. Example: with
			// layers whose AimUnits are "mm" and then "in", the response reports "mm". With no
			// layers, the unit values copied by MapToWpsManual are kept.
			var firstWpsLayer = wpsResponse.Wps.WpsLayers.FirstOrDefault();

			if (firstWpsLayer != null)
			{
				wpsResponse.Wps.AimUnits = firstWpsLayer.AimUnits;
				wpsResponse.Wps.DiameterUnits = firstWpsLayer.DiameterUnits;
				wpsResponse.Wps.CTWDUnits = firstWpsLayer.CTWDUnits;
				wpsResponse.Wps.WireFeedSpeedUnits = firstWpsLayer.WireFeedSpeedUnits;
				wpsResponse.Wps.TravelSpeedUnits = firstWpsLayer.TravelSpeedUnits;
			}

			wpsResponse.Wps.Id = wpsEntity.Id;

			// The match is a case-sensitive ordinal search for a capital F. Example: Fillet "2F"
			// passes "2F"; Fillet "" or "2f" passes Groove instead.
			wpsResponse.Wps.WeldLocation = WpsSummaryMapping.DetermineWeldLocation(wpsEntity.Fillet.Contains("F") ? wpsEntity.Fillet : wpsEntity.Groove);

			// The response's creation date comes from the entity's ObjDates rather than from any
			// field copied by MapToWpsManual.
			wpsResponse.Wps.CreateDate = wpsEntity.ObjDates.Created;

			// add TestSets and Tests
			foreach (var testSetEntity in wpsEntity.TestSets)
			{
				// Only Id and TestDate are carried onto each test set. Other TestSet properties
				// keep their defaults.
				var testSet = new TestSet
					{
						Id = testSetEntity.Id,
						TestDate = testSetEntity.TestDate
					};

				// Tests are appended in the entity's collection order, and that order is kept in
				// the response.
				foreach (var testEntity in testSetEntity.Tests)
				{
					// Only CalibrationLength and Id are copied onto the test here. WeldMode is not
					// set on the test in this method, whereas MapToTestSet does set it.
					var test = new Test()
						{
							CalibrationLength = testEntity.CalibrationLength,
							Id = testEntity.Id
					};

					// A stored LayerNumber of 0 is reported as 1 and every other value passes
					// through unchanged. Example: 0 becomes 1, while 2 stays 2. MapToTestSet does
					// not apply this rule. The Select is lazy and runs as the foreach enumerates
					// it.
					foreach (var TestLayer in testEntity.TestLayers.Select(testLayer => new TestLayer
						{
							Id = testLayer.Id,
							LayerNumber = testLayer.LayerNumber == 0 ? 1: testLayer.LayerNumber,
							WeldMode = testLayer.WeldMode,
							AimScore = testLayer.AimScore,
							CTWDScore = testLayer.CTWDScore,
							TravelAngleScore = testLayer.TravelAngleScore,
							TravelSpeedScore = testLayer.TravelSpeedScore,
							WorkAngleScore = testLayer.WorkAngleScore,
							TotalScore = testLayer.TotalScore,
							PreScoreInflectionPointTimeStamp = testLayer.PreScoreInflectionPointTimeStamp,
							PostScoreInflectionPointTimeStamp = testLayer.PostScoreInflectionPointTimeStamp,
							PreScoreInflectionPointIndex = testLayer.PreScoreInflectionPointIndex,
							PostScoreInflectionPointIndex = testLayer.PostScoreInflectionPointIndex,
							RunDate = testLayer.RunDate,
							PassFailIncomplete = testLayer.PassFailIncomplete,
							AmperageScore = testLayer.AmperageScore,
							VoltageScore = testLayer.VoltageScore,
							HasArcCharacteristics = testLayer.HasArcCharacteristics
						}))
					{
						// Each projected layer is appended to the Test's own TestLayers
						// collection, so that collection must already exist on a new Test.
						test.TestLayers.Add(TestLayer);
					}

					testSet.Tests.Add(test);
				}

				// The test set is attached only after all of its tests have been filled in.
				wpsResponse.Wps.TestSets.Add(testSet);
			}
			
			return wpsResponse;
		}

		/// <summary>
		/// Copies the entity into a new service model one property at a time, plus its layers. When
		/// JointType is exactly "Butt" (case-sensitive), SecondaryThickness and its units take the
		/// primary thickness values. Example: Butt, Thickness 6, SecondaryThickness 3 gives 6;
		/// "Tee" with the same values gives 3. Test sets are not mapped here.
		/// </summary>
		public static Wps MapToWpsManual(this WpsEntity wps)
		{
			//INFO:: DO NOT USE TRANSLATE TO, WE MANUALLY MAP ENTITIES TO SERVICE MODELS, ONLY USE ONE TO ONE PROPERTIES WHEN MANUALLY MAPPING
			var wpsRest = new Wps
			{
				Id = wps.Id,
				Revision = wps.Revision,
				AuthorizedBy = wps.AuthorizedBy,
				LastEditedDate = wps.LastEditedDate,
				GeneralComments = wps.GeneralComments,
				TargetScore = wps.TargetScore,
				TestLength = wps.TestLength,
				TestLengthUnits = wps.TestLengthUnits,
				TestSetNumber = wps.TestSetNumber,
				TestSetRequiredToPass = wps.TestSetRequiredToPass,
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
				SecondaryThickness = (wps.JointType == "Butt") ? wps.Thickness : wps.SecondaryThickness,
				SecondaryThicknessUnits = (wps.JointType == "Butt") ? wps.ThicknessUnits : wps.SecondaryThicknessUnits,
				GasComposition = wps.GasComposition,
				FlowRate = wps.FlowRate,
				FlowRateUnits = wps.FlowRateUnits,
				GasCupSize = wps.GasCupSize,
				ContactTipSetback = wps.ContactTipSetback,
				Groove = wps.Groove,
				Fillet = wps.Fillet,
				TestLocation = wps.TestLocation,
				PowerSource = wps.PowerSource,
				StringerOrWeave = wps.StringerOrWeave,
				PreHeatTempMin = wps.PreHeatTempMin,
				WpsJointImageName = wps.WpsJointImageName,
				DiameterUnits = wps.DiameterUnits,
				WireFeedSpeedUnits = wps.WireFeedSpeedUnits,
				TravelSpeedUnits = wps.TravelSpeedUnits,
				AimUnits = wps.AimUnits,
       			CTWDUnits = wps.CTWDUnits,
				WeldSize = wps.WeldSize,
				PreScorePaddingWidth = wps.PreScorePaddingWidth,
				PostScorePaddingWidth = wps.PostScorePaddingWidth,
				ScorePaddingUnits = wps.ScorePaddingUnits,
				ParentId = wps.ParentId,
				SortOrder = wps.SortOrder,
				IsVisibleToStudents = wps.IsVisibleToStudents,
				InformationComplete = wps.InformationComplete,
				RealtimeGunFeedbackSim = wps.RealtimeGunFeedbackSim,
				RealtimeGunFeedbackWeld = wps.RealtimeGunFeedbackWeld,
				FailWhenArcNotDetected = wps.FailWhenArcNotDetected
			};
			

			// Each range uses a nested object initializer without new, which by C# rules writes
			// Low, Preferred and High into the range object the new WpsLayer already holds. A
			// layer type that left these ranges null would therefore fail here. Layer Ids are
			// kept, and the layers are added in source order.
			foreach (var wpsLayerEntity in wps.WpsLayers.Select(layer => new WpsLayer
				{
					Id = layer.Id,
					Aim = { LowValue = layer.Aim.LowValue, PreferredValue = layer.Aim.PreferredValue, HighValue = layer.Aim.HighValue },
					Amps = { LowValue = layer.Amps.LowValue, PreferredValue = layer.Amps.PreferredValue, HighValue = layer.Amps.HighValue },
					CTWD = { LowValue = layer.CTWD.LowValue, PreferredValue = layer.CTWD.PreferredValue, HighValue = layer.CTWD.HighValue },
					TravelAngle = { LowValue = layer.TravelAngle.LowValue, PreferredValue = layer.TravelAngle.PreferredValue, HighValue = layer.TravelAngle.HighValue },
					TravelSpeed = { LowValue = layer.TravelSpeed.LowValue, PreferredValue = layer.TravelSpeed.PreferredValue, HighValue = layer.TravelSpeed.HighValue },
					Volts = { LowValue = layer.Volts.LowValue, PreferredValue = layer.Volts.PreferredValue, HighValue = layer.Volts.HighValue },
					WirefeedSpeed = { LowValue = layer.WirefeedSpeed.LowValue, PreferredValue = layer.WirefeedSpeed.PreferredValue, HighValue = layer.WirefeedSpeed.HighValue },
					WorkAngle = { LowValue = layer.WorkAngle.LowValue, PreferredValue = layer.WorkAngle.PreferredValue, HighValue = layer.WorkAngle.HighValue },
					AimUnits = layer.AimUnits,
					Diameter = layer.Diameter,
					StringerOrWeave = layer.StringerOrWeave,
					Comments = layer.Comments,
					DiameterUnits = layer.DiameterUnits,
					CTWDUnits = layer.CTWDUnits,
					Class = layer.Class,
					Current = layer.Current,
					WireFeedSpeedUnits = layer.WireFeedSpeedUnits,
					LayerNumber = layer.LayerNumber,
					Process = layer.Process,
					VerticalProgression = layer.VerticalProgression,
					TravelSpeedUnits = layer.TravelSpeedUnits
				})) 
			{
				// Layers are appended to the WpsLayers collection created with wpsRest, so a layer
				// count of zero leaves it as it was constructed.
				wpsRest.WpsLayers.Add(wpsLayerEntity);
			}
			// The returned model has no test sets; MapToWpsResponse adds them afterwards.
			return wpsRest;
		}

		/// <summary>
		/// Converts a service model to an entity using ServiceStack's TranslateTo, which matches
		/// properties by name. Each layer's eight ranges are then translated on their own into the
		/// entity's range types. WorkAngle, TravelAngle and Amps become DataRangeInt; CTWD,
		/// TravelSpeed, Volts, Aim and WirefeedSpeed become DataRangeDouble. Unlike
		/// FullMapToWpsEntity, this method adds no test sets.
		/// </summary>
		public static WpsEntity MapToWpsEntity(this Wps wps)
		{
			var entity = new WpsEntity();
			// The translated object replaces the instance created on the line above, so everything
			// after this point works on the translated entity.
			entity = wps.TranslateTo<WpsEntity>();
			

			// The first layer is captured before the loop so that its units can be applied to the
			// WPS level once every layer has been added.
			var firstWpsLayers = wps.WpsLayers.FirstOrDefault();

			foreach (var wpsLayerData in wps.WpsLayers)
			{
				// TranslateTo copies the layer's scalar fields. The range properties are then
				// replaced by the results of the explicit range translations that follow.
				var wpsLayerEntity = wpsLayerData.TranslateTo<WpsLayerEntity>();
				wpsLayerEntity.WorkAngle = wpsLayerData.WorkAngle.TranslateTo<DataRangeInt>();
				wpsLayerEntity.TravelAngle = wpsLayerData.TravelAngle.TranslateTo<DataRangeInt>();
				wpsLayerEntity.CTWD = wpsLayerData.CTWD.TranslateTo<DataRangeDouble>();
				wpsLayerEntity.TravelSpeed = wpsLayerData.TravelSpeed.TranslateTo<DataRangeDouble>();
				wpsLayerEntity.Amps = wpsLayerData.Amps.TranslateTo<DataRangeInt>();
				wpsLayerEntity.Volts = wpsLayerData.Volts.TranslateTo<DataRangeDouble>();
				wpsLayerEntity.Aim = wpsLayerData.Aim.TranslateTo<DataRangeDouble>();
				wpsLayerEntity.WirefeedSpeed = wpsLayerData.WirefeedSpeed.TranslateTo<DataRangeDouble>();


				// Layers keep the order of the incoming model, and the Id values that TranslateTo
				// copied.
				entity.WpsLayers.Add(wpsLayerEntity);
			}

			// The WPS-level units are overwritten from the first layer only when at least one
			// layer exists. Otherwise the translated values stay.
			if (firstWpsLayers != null)
			{
				entity.AimUnits = firstWpsLayers.AimUnits;
				entity.DiameterUnits = firstWpsLayers.DiameterUnits;
				entity.CTWDUnits = firstWpsLayers.CTWDUnits;
				entity.WireFeedSpeedUnits = firstWpsLayers.WireFeedSpeedUnits;
				entity.TravelSpeedUnits = firstWpsLayers.TravelSpeedUnits;
			}

			return entity;
		}
		/// <summary>
		/// Mirrors MapToWpsManual in the opposite direction, but SecondaryThickness and its units
		/// are copied as given, with no Butt joint substitution. The first layer's units are not
		/// applied to the WPS level, and no test sets are copied.
		/// </summary>
		public static WpsEntity MapToWpsEntityManual(this Wps wps)
		{
			//INFO:: DO NOT USE TRANSLATE TO, WE MANUALLY MAP ENTITIES TO SERVICE MODELS, ONLY USE ONE TO ONE PROPERTIES WHEN MANUALLY MAPPING
			var entity = new WpsEntity
				{
					Id = wps.Id,
					Revision = wps.Revision,
					AuthorizedBy = wps.AuthorizedBy,
					LastEditedDate = wps.LastEditedDate,
					GeneralComments = wps.GeneralComments,
					TargetScore = wps.TargetScore,
					TestLength = wps.TestLength,
					TestLengthUnits = wps.TestLengthUnits,
					TestSetNumber = wps.TestSetNumber,
					TestSetRequiredToPass = wps.TestSetRequiredToPass,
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
					SecondaryThickness = wps.SecondaryThickness,
					SecondaryThicknessUnits = wps.SecondaryThicknessUnits,
					GasComposition = wps.GasComposition,
					FlowRate = wps.FlowRate,
					FlowRateUnits = wps.FlowRateUnits,
					GasCupSize = wps.GasCupSize,
					ContactTipSetback = wps.ContactTipSetback,
					Groove = wps.Groove,
					Fillet = wps.Fillet,
					TestLocation = wps.TestLocation,
					PowerSource = wps.PowerSource,
					StringerOrWeave = wps.StringerOrWeave,
					PreHeatTempMin = wps.PreHeatTempMin,
					WpsJointImageName = wps.WpsJointImageName,
					DiameterUnits = wps.DiameterUnits,
					WireFeedSpeedUnits = wps.WireFeedSpeedUnits,
					TravelSpeedUnits = wps.TravelSpeedUnits,
					AimUnits = wps.AimUnits,
					CTWDUnits = wps.CTWDUnits,
					WeldSize = wps.WeldSize,
					PreScorePaddingWidth = wps.PreScorePaddingWidth,
					PostScorePaddingWidth = wps.PostScorePaddingWidth,
					ScorePaddingUnits = wps.ScorePaddingUnits,
					ParentId = wps.ParentId,
					SortOrder = wps.SortOrder,
					IsVisibleToStudents = wps.IsVisibleToStudents,
					InformationComplete = wps.InformationComplete,
					RealtimeGunFeedbackSim = wps.RealtimeGunFeedbackSim,
					RealtimeGunFeedbackWeld = wps.RealtimeGunFeedbackWeld,
					FailWhenArcNotDetected = wps.FailWhenArcNotDetected
					
				};

			// Layer Ids are copied, so the resulting entity layers carry the same Ids as the
			// incoming layers. The range values are again written into range objects that the new
			// WpsLayerEntity already holds, through nested initializers.
			foreach (var wpsLayerEntity in wps.WpsLayers.Select(layer => new WpsLayerEntity
			{
				Id = layer.Id,
				Aim =
					{
						LowValue = layer.Aim.LowValue,
						PreferredValue = layer.Aim.PreferredValue,
						HighValue = layer.Aim.HighValue
					},
				Amps =
					{
						LowValue = layer.Amps.LowValue,
						PreferredValue = layer.Amps.PreferredValue,
						HighValue = layer.Amps.HighValue
					},
				CTWD =
					{
						LowValue = layer.CTWD.LowValue,
						PreferredValue = layer.CTWD.PreferredValue,
						HighValue = layer.CTWD.HighValue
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
				WirefeedSpeed =
					{
						LowValue = layer.WirefeedSpeed.LowValue,
						PreferredValue = layer.WirefeedSpeed.PreferredValue,
						HighValue = layer.WirefeedSpeed.HighValue
					},
				WorkAngle =
					{
						LowValue = layer.WorkAngle.LowValue,
						PreferredValue = layer.WorkAngle.PreferredValue,
						HighValue = layer.WorkAngle.HighValue
					},
				AimUnits = layer.AimUnits,
				Diameter = layer.Diameter,
				StringerOrWeave = layer.StringerOrWeave,
				Comments = layer.Comments,
				DiameterUnits = layer.DiameterUnits,
				CTWDUnits = layer.CTWDUnits,
				Class = layer.Class,
				Current = layer.Current,
				WireFeedSpeedUnits = layer.WireFeedSpeedUnits,
				LayerNumber = layer.LayerNumber,
				Process = layer.Process,
				VerticalProgression = layer.VerticalProgression,
				TravelSpeedUnits = layer.TravelSpeedUnits
			}))
			{
				// Layers are appended in the source order, and each one is produced lazily as this
				// foreach enumerates the Select.
				entity.WpsLayers.Add(wpsLayerEntity);
			}

			return entity;
		}

		/// <summary>
		/// Builds a new entity to be stored as a revision of the given one. Its Id is 0, its
		/// ParentId is set to the source's Id, and every layer also gets Id 0. Example: copying the
		/// entity with Id 42 gives Id 0 and ParentId 42. The source's own ParentId and its test
		/// sets are not carried over. ObjDates is assigned from the source rather than being
		/// rebuilt.
		/// </summary>
		public static WpsEntity MapRevision(this WpsEntity wps)
		{
			//INFO:: DO NOT USE TRANSLATE TO, WE MANUALLY MAP ENTITIES TO SERVICE MODELS, ONLY USE ONE TO ONE PROPERTIES WHEN MANUALLY MAPPING
			var revision = new WpsEntity
				{
					//INFO Id is not mapped over, you only need to map Id over if it is new or a revision
					Id = 0,
					AuthorizedBy = wps.AuthorizedBy,
					LastEditedDate = wps.LastEditedDate,
					Revision = wps.Revision,
					GeneralComments = wps.GeneralComments,
					TargetScore = wps.TargetScore,
					TestLength = wps.TestLength,
					TestLengthUnits = wps.TestLengthUnits,
					TestSetNumber = wps.TestSetNumber,
					TestSetRequiredToPass = wps.TestSetRequiredToPass,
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
					SecondaryThickness = wps.SecondaryThickness,
					SecondaryThicknessUnits = wps.SecondaryThicknessUnits,
					GasComposition = wps.GasComposition,
					FlowRate = wps.FlowRate,
					FlowRateUnits = wps.FlowRateUnits,
					GasCupSize = wps.GasCupSize,
					ContactTipSetback = wps.ContactTipSetback,
					Groove = wps.Groove,
					Fillet = wps.Fillet,
					TestLocation = wps.TestLocation,
					PowerSource = wps.PowerSource,
					StringerOrWeave = wps.StringerOrWeave,
					PreHeatTempMin = wps.PreHeatTempMin,
					WpsJointImageName = wps.WpsJointImageName,
					DiameterUnits = wps.DiameterUnits,
					WireFeedSpeedUnits = wps.WireFeedSpeedUnits,
					TravelSpeedUnits = wps.TravelSpeedUnits,
					AimUnits = wps.AimUnits,
					CTWDUnits = wps.CTWDUnits,
					WeldSize = wps.WeldSize,
					PreScorePaddingWidth = wps.PreScorePaddingWidth,
					PostScorePaddingWidth = wps.PostScorePaddingWidth,
					ScorePaddingUnits = wps.ScorePaddingUnits,
					ObjDates = wps.ObjDates,
					ParentId = wps.Id,
					SortOrder = wps.SortOrder,
					IsVisibleToStudents = wps.IsVisibleToStudents,
					InformationComplete = wps.InformationComplete,
					RealtimeGunFeedbackSim = wps.RealtimeGunFeedbackSim,
					RealtimeGunFeedbackWeld = wps.RealtimeGunFeedbackWeld,
					FailWhenArcNotDetected = wps.FailWhenArcNotDetected					
				};

			// ToList materialises the source layers before projecting them. Each projected layer
			// has Id 0, and its range values are written into the new entity's existing range
			// objects.
			foreach (var wpsLayerEntity in wps.WpsLayers.ToList().Select(layer => new WpsLayerEntity
				{
					Id = 0,
					Aim = {
							LowValue = layer.Aim.LowValue,
							PreferredValue = layer.Aim.PreferredValue,
							HighValue = layer.Aim.HighValue
						},

					Amps = {
							LowValue = layer.Amps.LowValue,
							PreferredValue = layer.Amps.PreferredValue,
							HighValue = layer.Amps.HighValue
						},

					CTWD = {
							LowValue = layer.CTWD.LowValue,
							PreferredValue = layer.CTWD.PreferredValue,
							HighValue = layer.CTWD.HighValue
						},

					TravelAngle = {
							LowValue = layer.TravelAngle.LowValue,
							PreferredValue = layer.TravelAngle.PreferredValue,
							HighValue = layer.TravelAngle.HighValue
						},

					TravelSpeed = {
							LowValue = layer.TravelSpeed.LowValue,
							PreferredValue = layer.TravelSpeed.PreferredValue,
							HighValue = layer.TravelSpeed.HighValue
						},

					Volts = {
							LowValue = layer.Volts.LowValue,
							PreferredValue = layer.Volts.PreferredValue,
							HighValue = layer.Volts.HighValue
						},

					WirefeedSpeed = {
									LowValue = layer.WirefeedSpeed.LowValue,
									PreferredValue = layer.WirefeedSpeed.PreferredValue,
									HighValue = layer.WirefeedSpeed.HighValue
					},

					WorkAngle = {
								LowValue = layer.WorkAngle.LowValue,
								PreferredValue = layer.WorkAngle.PreferredValue,
								HighValue = layer.WorkAngle.HighValue
					},

					AimUnits = layer.AimUnits,
					CTWDUnits = layer.CTWDUnits,
					Comments = layer.Comments,
					Current = layer.Current,
					Class = layer.Class,
					Diameter = layer.Diameter,
					DiameterUnits = layer.DiameterUnits,
					WireFeedSpeedUnits = layer.WireFeedSpeedUnits,
					LayerNumber = layer.LayerNumber,
					StringerOrWeave = layer.StringerOrWeave,
					Process = layer.Process,
					VerticalProgression = layer.VerticalProgression,
					TravelSpeedUnits = layer.TravelSpeedUnits
				}))
			{
				// Each pass overwrites the revision-level units, so after the loop they hold the
				// last layer's units rather than the first layer's, as the other mappers use.
				// Example: layers in "in" and then "mm" leave "mm". With no layers, the source's
				// own unit values stay.
				revision.AimUnits = wpsLayerEntity.AimUnits;
				revision.DiameterUnits = wpsLayerEntity.DiameterUnits;
				revision.CTWDUnits = wpsLayerEntity.CTWDUnits;
				revision.WireFeedSpeedUnits = wpsLayerEntity.WireFeedSpeedUnits;
				revision.TravelSpeedUnits = wpsLayerEntity.TravelSpeedUnits;

				// Layers are appended in the order of the materialised list.
				revision.WpsLayers.Add(wpsLayerEntity);
			}
			// The revision is returned without being stored, so the caller is responsible for
			// saving it.
			return revision;
		}
		/// <summary>
		/// Overwrites an existing revision in place from wps. The revision's own Id is never
		/// touched, and ParentId is reset to wps.Id. Layers are merged by LayerNumber: matched
		/// layers are updated in place and keep their Ids, while unmatched ones are added with Id
		/// 0. Revision layers that have no counterpart in wps are left as they are, and test sets
		/// are not touched.
		/// </summary>
		public static void UpdateRevision(this WpsEntity revision, WpsEntity wps)
		{
			// The scalar fields are copied one by one, in the same set MapRevision copies, so
			// adding a new WPS field means changing both methods.
			revision.AuthorizedBy = wps.AuthorizedBy;
			revision.LastEditedDate = wps.LastEditedDate;
			revision.Revision = wps.Revision;
			revision.GeneralComments = wps.GeneralComments;
			revision.TargetScore = wps.TargetScore;
			revision.TestLength = wps.TestLength;
			revision.TestLengthUnits = wps.TestLengthUnits;
			revision.TestSetNumber = wps.TestSetNumber;
			revision.TestSetRequiredToPass = wps.TestSetRequiredToPass;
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
			revision.SecondaryThickness = wps.SecondaryThickness;
			revision.SecondaryThicknessUnits = wps.SecondaryThicknessUnits;
			revision.GasComposition = wps.GasComposition;
			revision.FlowRate = wps.FlowRate;
			revision.FlowRateUnits = wps.FlowRateUnits;
			revision.GasCupSize = wps.GasCupSize;
			revision.ContactTipSetback = wps.ContactTipSetback;
			revision.Groove = wps.Groove;
			revision.Fillet = wps.Fillet;
			revision.TestLocation = wps.TestLocation;
			revision.PowerSource = wps.PowerSource;
			revision.StringerOrWeave = wps.StringerOrWeave;
			revision.PreHeatTempMin = wps.PreHeatTempMin;
			revision.WpsJointImageName = wps.WpsJointImageName;
			revision.DiameterUnits = wps.DiameterUnits;
			revision.WireFeedSpeedUnits = wps.WireFeedSpeedUnits;
			revision.TravelSpeedUnits = wps.TravelSpeedUnits;
			revision.AimUnits = wps.AimUnits;
			revision.CTWDUnits = wps.CTWDUnits;
			revision.WeldSize = wps.WeldSize;
			revision.PreScorePaddingWidth = wps.PreScorePaddingWidth;
			revision.PostScorePaddingWidth = wps.PostScorePaddingWidth;
			revision.ScorePaddingUnits = wps.ScorePaddingUnits;
			// ObjDates is taken from wps as a whole, so the revision's earlier value is discarded.
			revision.ObjDates = wps.ObjDates;
			// ParentId always points at the entity being copied from, not at that entity's own
			// parent.
			revision.ParentId = wps.Id;
			revision.SortOrder = wps.SortOrder;
			revision.IsVisibleToStudents = wps.IsVisibleToStudents;
			revision.InformationComplete = wps.InformationComplete;
			revision.RealtimeGunFeedbackSim = wps.RealtimeGunFeedbackSim;
			revision.RealtimeGunFeedbackWeld = wps.RealtimeGunFeedbackWeld;
			revision.FailWhenArcNotDetected = wps.FailWhenArcNotDetected;

			// The lookup below runs against revision.WpsLayers while new layers are being added to
			// it. Example: if wps has two layers numbered 2 and the revision has none, the first
			// creates a layer and the second then finds that new layer and overwrites it.
			foreach (var wpsLayer in wps.WpsLayers)
			{

				// find the revision layer that this wps layer mapps to
				var revisionLayer = revision.WpsLayers.FirstOrDefault(l => l.LayerNumber == wpsLayer.LayerNumber);
				// if not found, this is a new layer
				if (revisionLayer == null)
				{
					// A layer number that the revision does not yet have gets a fresh entity with
					// Id 0, so it is stored as a new row rather than being matched to an existing
					// one.
					var newLayer = new WpsLayerEntity
						{
							//INFO Id is not mapped over, you only need to map Id over if it is new or a revision
							Id = 0,
							Aim =
								{
									LowValue = wpsLayer.Aim.LowValue,
									PreferredValue = wpsLayer.Aim.PreferredValue,
									HighValue = wpsLayer.Aim.HighValue
								},
							Amps =
								{
									LowValue = wpsLayer.Amps.LowValue,
									PreferredValue = wpsLayer.Amps.PreferredValue,
									HighValue = wpsLayer.Amps.HighValue
								},
							CTWD =
								{
									LowValue = wpsLayer.CTWD.LowValue,
									PreferredValue = wpsLayer.CTWD.PreferredValue,
									HighValue = wpsLayer.CTWD.HighValue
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
							WirefeedSpeed =
								{
									LowValue = wpsLayer.WirefeedSpeed.LowValue,
									PreferredValue = wpsLayer.WirefeedSpeed.PreferredValue,
									HighValue = wpsLayer.WirefeedSpeed.HighValue
								},
							WorkAngle =
								{
									LowValue = wpsLayer.WorkAngle.LowValue,
									PreferredValue = wpsLayer.WorkAngle.PreferredValue,
									HighValue = wpsLayer.WorkAngle.HighValue
								},
							AimUnits = wpsLayer.AimUnits,
							CTWDUnits = wpsLayer.CTWDUnits,
							Comments = wpsLayer.Comments,
							Current = wpsLayer.Current,
							Class = wpsLayer.Class,
							Diameter = wpsLayer.Diameter,
							DiameterUnits = wpsLayer.DiameterUnits,
							WireFeedSpeedUnits = wpsLayer.WireFeedSpeedUnits,
							LayerNumber = wpsLayer.LayerNumber,
							StringerOrWeave = wpsLayer.StringerOrWeave,
							Process = wpsLayer.Process,
							VerticalProgression = wpsLayer.VerticalProgression,
							TravelSpeedUnits = wpsLayer.TravelSpeedUnits
						};
					// The layer is added to the revision's collection immediately, so later
					// iterations of this loop can match it by LayerNumber.
					revision.WpsLayers.Add(newLayer);
				}
				else
				{
					//update existing layer
					revisionLayer.Aim.LowValue = wpsLayer.Aim.LowValue;
					// Values are written into the revision layer's existing range objects rather
					// than replacing them. If the revision holds duplicate LayerNumbers, only the
					// first match found by FirstOrDefault is updated.
					revisionLayer.Aim.PreferredValue = wpsLayer.Aim.PreferredValue;
					revisionLayer.Aim.HighValue = wpsLayer.Aim.HighValue;
					revisionLayer.Amps.LowValue = wpsLayer.Amps.LowValue;
					revisionLayer.Amps.PreferredValue = wpsLayer.Amps.PreferredValue;
					revisionLayer.Amps.HighValue = wpsLayer.Amps.HighValue;
					revisionLayer.CTWD.LowValue = wpsLayer.CTWD.LowValue;
					revisionLayer.CTWD.PreferredValue = wpsLayer.CTWD.PreferredValue;
					revisionLayer.CTWD.HighValue = wpsLayer.CTWD.HighValue;
					revisionLayer.TravelAngle.LowValue = wpsLayer.TravelAngle.LowValue;
					revisionLayer.TravelAngle.PreferredValue = wpsLayer.TravelAngle.PreferredValue;
					revisionLayer.TravelAngle.HighValue = wpsLayer.TravelAngle.HighValue;
					revisionLayer.TravelSpeed.LowValue = wpsLayer.TravelSpeed.LowValue;
					revisionLayer.TravelSpeed.PreferredValue = wpsLayer.TravelSpeed.PreferredValue;
					revisionLayer.TravelSpeed.HighValue = wpsLayer.TravelSpeed.HighValue;
					revisionLayer.Volts.LowValue = wpsLayer.Volts.LowValue;
					revisionLayer.Volts.PreferredValue = wpsLayer.Volts.PreferredValue;
					revisionLayer.Volts.HighValue = wpsLayer.Volts.HighValue;
					revisionLayer.WirefeedSpeed.LowValue = wpsLayer.WirefeedSpeed.LowValue;
					revisionLayer.WirefeedSpeed.PreferredValue = wpsLayer.WirefeedSpeed.PreferredValue;
					revisionLayer.WirefeedSpeed.HighValue = wpsLayer.WirefeedSpeed.HighValue;
					revisionLayer.WorkAngle.LowValue = wpsLayer.WorkAngle.LowValue;
					revisionLayer.WorkAngle.PreferredValue = wpsLayer.WorkAngle.PreferredValue;
					revisionLayer.WorkAngle.HighValue = wpsLayer.WorkAngle.HighValue;
					// Units, comments and process fields are copied after the ranges, so a matched
					// layer ends up with every value from wps except its Id.
					revisionLayer.AimUnits = wpsLayer.AimUnits;
					revisionLayer.CTWDUnits = wpsLayer.CTWDUnits;
					revisionLayer.Comments = wpsLayer.Comments;
					revisionLayer.Current = wpsLayer.Current;
					revisionLayer.Class = wpsLayer.Class;
					revisionLayer.Diameter = wpsLayer.Diameter;
					revisionLayer.DiameterUnits = wpsLayer.DiameterUnits;
					revisionLayer.WireFeedSpeedUnits = wpsLayer.WireFeedSpeedUnits;
					revisionLayer.LayerNumber = wpsLayer.LayerNumber;
					revisionLayer.StringerOrWeave = wpsLayer.StringerOrWeave;
					revisionLayer.Process = wpsLayer.Process;
					revisionLayer.VerticalProgression = wpsLayer.VerticalProgression;
					revisionLayer.TravelSpeedUnits = wpsLayer.TravelSpeedUnits;
				}
			}
		}
		/// <summary>
		/// Works like MapToWpsEntity, but also converts the whole test tree with TranslateTo at
		/// each level. Test sets, tests and test layers are converted one level at a time, and each
		/// level's children are added explicitly. The WPS-level units come from the first layer.
		/// </summary>
		public static WpsEntity FullMapToWpsEntity(this Wps wps)
		{
			var entity = new WpsEntity();
			// As in MapToWpsEntity, the translated entity replaces the instance created on the
			// line above.
			entity = wps.TranslateTo<WpsEntity>();


			var firstWpsLayers = wps.WpsLayers.FirstOrDefault();

			foreach (var wpsLayerData in wps.WpsLayers)
			{
				// Scalar layer fields come from TranslateTo. The eight ranges are then replaced
				// with their separately translated int or double ranges.
				var wpsLayerEntity = wpsLayerData.TranslateTo<WpsLayerEntity>();
				wpsLayerEntity.WorkAngle = wpsLayerData.WorkAngle.TranslateTo<DataRangeInt>();
				wpsLayerEntity.TravelAngle = wpsLayerData.TravelAngle.TranslateTo<DataRangeInt>();
				wpsLayerEntity.CTWD = wpsLayerData.CTWD.TranslateTo<DataRangeDouble>();
				wpsLayerEntity.TravelSpeed = wpsLayerData.TravelSpeed.TranslateTo<DataRangeDouble>();
				wpsLayerEntity.Amps = wpsLayerData.Amps.TranslateTo<DataRangeInt>();
				wpsLayerEntity.Volts = wpsLayerData.Volts.TranslateTo<DataRangeDouble>();
				wpsLayerEntity.Aim = wpsLayerData.Aim.TranslateTo<DataRangeDouble>();
				wpsLayerEntity.WirefeedSpeed = wpsLayerData.WirefeedSpeed.TranslateTo<DataRangeDouble>();
				
				entity.WpsLayers.Add(wpsLayerEntity);
			}

			// Test sets, tests and layers are attached only after each one's children have been
			// added, and source order is kept at every level.
			foreach (var testSetData in wps.TestSets)
			{
				var testSetEntity = testSetData.TranslateTo<TestSetEntity>();

				foreach (var testData in testSetData.Tests)
				{
					var testEntity = testData.TranslateTo<TestEntity>();

					// Test layers are translated as they are, so a LayerNumber of 0 stays 0 here,
					// unlike in MapToWpsResponse.
					foreach (var testLayerEntity in testData.TestLayers.Select(
							testLayerData => testLayerData.TranslateTo<TestLayerEntity>()))
					{
						testEntity.TestLayers.Add(testLayerEntity);
					}

					testSetEntity.Tests.Add(testEntity);
				}

				entity.TestSets.Add(testSetEntity);
			}

			// This runs after the test sets have been added but only touches the WPS-level unit
			// fields. When there are no layers, the translated units are kept.
			if (firstWpsLayers != null)
			{
				entity.AimUnits = firstWpsLayers.AimUnits;
				entity.DiameterUnits = firstWpsLayers.DiameterUnits;
				entity.CTWDUnits = firstWpsLayers.CTWDUnits;
				entity.WireFeedSpeedUnits = firstWpsLayers.WireFeedSpeedUnits;
				entity.TravelSpeedUnits = firstWpsLayers.TravelSpeedUnits;
			}

			return entity;
		}

		/// <summary>
		/// Converts a single layer by property name only. There are no child collections to walk.
		/// </summary>
		public static TestLayerEntity MapToTestLayerEntity(this TestLayer testLayer)
		{
			var testLayerEntity = testLayer.TranslateTo<TestLayerEntity>();
			return testLayerEntity;
		}

		/// <summary>
		/// Converts only the test set's own properties with TranslateTo. This method does not add
		/// tests itself.
		/// </summary>
		public static TestSetEntity MapToTestSetEntity(this TestSet testSet)
		{
			var entity = testSet.TranslateTo<TestSetEntity>();
			return entity;
		}

		/// <summary>
		/// Converts only the test's own properties with TranslateTo. This method does not add test
		/// layers itself.
		/// </summary>
		public static TestEntity MapToTestEntity(this Test test)
		{
			var entity = test.TranslateTo<TestEntity>();
			return entity;
		}

		/// <summary>
		/// Name-based translation from entity to service model, used by MapToTest for each layer.
		/// </summary>
		public static TestLayer MapToTestLayer(this TestLayerEntity testLayerEntity)
		{
			return testLayerEntity.TranslateTo<TestLayer>();
		}
		/// <summary>
		/// Translates the test's own properties, then appends each of its layers through
		/// MapToTestLayer in the entity's order.
		/// </summary>
		public static Test MapToTest(this TestEntity testEntity)
		{
			var test = testEntity.TranslateTo<Test>();

			foreach (var testLayer in testEntity.TestLayers)
				{
					test.TestLayers.Add(testLayer.MapToTestLayer());
				}
			return test;
		}
		/// <summary>
		/// Builds a TestSet by hand from the entity tree, copying Id and TestDate for the set, Id,
		/// WeldMode and CalibrationLength for each test, and the score fields for each layer.
		/// LayerNumber is copied unchanged. Example: a stored 0 stays 0 here but becomes 1 in
		/// MapToWpsResponse.
		/// </summary>
		public static TestSet MapToTestSet(this TestSetEntity testSetEntity)
		{
			var testSet = new TestSet
			{
				TestDate = testSetEntity.TestDate,
				Id = testSetEntity.Id
			};

			foreach (var testEntity in testSetEntity.Tests)
			{
				var test = new Test
					{
						Id = testEntity.Id,
						WeldMode = testEntity.WeldMode,
						CalibrationLength = testEntity.CalibrationLength
					};

				foreach (var testLayer in testEntity.TestLayers)
				{
					// Each test layer also carries WeldMode, which MapToWpsResponse copies onto
					// its test layers as well.
					test.TestLayers.Add(new TestLayer
						{
							AimScore = testLayer.AimScore,
							CTWDScore = testLayer.CTWDScore,
							Id = testLayer.Id,
							LayerNumber = testLayer.LayerNumber,
							PassFailIncomplete = testLayer.PassFailIncomplete,
							PostScoreInflectionPointIndex = testLayer.PostScoreInflectionPointIndex,
							PostScoreInflectionPointTimeStamp = testLayer.PostScoreInflectionPointTimeStamp,
							PreScoreInflectionPointIndex = testLayer.PreScoreInflectionPointIndex,
							PreScoreInflectionPointTimeStamp = testLayer.PreScoreInflectionPointTimeStamp,
							RunDate = testLayer.RunDate,
							TravelAngleScore = testLayer.TravelAngleScore,
							TotalScore = testLayer.TotalScore,
							TravelSpeedScore = testLayer.TravelSpeedScore,
							WorkAngleScore = testLayer.WorkAngleScore,
							WeldMode = testLayer.WeldMode,
							VoltageScore = testLayer.VoltageScore,
							AmperageScore = testLayer.AmperageScore,
							HasArcCharacteristics = testLayer.HasArcCharacteristics
						});
				}

				// The test is attached only after all of its layers have been added.
				testSet.Tests.Add(test);
			}
			return testSet;

		}
	}
}
