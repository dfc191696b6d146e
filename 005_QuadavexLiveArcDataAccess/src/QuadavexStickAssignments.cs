/*
 * Supplies eight fixed stick-welding procedure definitions, each built by a static property getter
 * as a StickWpsEntity holding exactly one StickWpsLayerEntity. The class has no fields, so nothing
 * is cached or shared: every read allocates a new entity, layer list and range objects. The eight
 * entries differ in joint type (butt square groove or tee fillet), plate thickness (1/8 or 1/4
 * inch), position, electrode class and diameter, and the layer's numeric ranges. All of them use
 * A1008 steel on both members, a target score of 90, five tests per set with three needed to pass,
 * a 3.0 inch test length and 0.2 inch padding on each side. SortOrder runs 1 to 8 in step with the
 * property number.
 */
using System.Collections.Generic;
using Quadavex.LiveArc.DataAccess.Entities;
using Quadavex.LiveArc.DataAccess.Entities.Stick;

namespace Quadavex.LiveArc.DataAccess
{
    /// <summary>
    /// Holds no state, and each property below is a standalone factory, so reading one never
    /// affects another and the order of access does not matter.
    /// </summary>
    public static class QuadavexStickAssignments
    {
        /// <summary>
        /// Assignment 1 is a 1/8 inch butt joint with a square groove in position 1G, welded on the
        /// table with E7018 at 3/32 inch. It is the only entry whose RootFaceDimension is "0"; the
        /// other seven leave that field as an empty string, so the field arrives in both forms
        /// across these entries.
        /// </summary>
        public static StickWpsEntity StickAssignment1
        {
            // Builds a new object graph on every read. A caller that edits the returned entity or
            // its layer list changes only its own copy, and two reads never return the same
            // reference.
            get
            {
                // Sizes are stored as fractional text such as "1/8" and "1/16", each with a
                // separate units field. SecondaryThickness repeats Thickness because both members
                // use the same stock. Backing is false and is paired with BackingMaterial "N/A",
                // and GrooveAngle is left empty. Both padding widths share ScorePaddingUnits of
                // inch, and TestLength is text ("3.0") with its own units field.
                return new StickWpsEntity()
                {
                    SortOrder = 1,
                    InformationComplete = true,
                    IsVisibleToStudents = true,
                    AuthorizedBy = "",
                    WpsName = "1/8Butt-1G(D)-E7018-1",
                    JointType = "Butt",
                    WeldType = "SquareGroove",
                    Backing = false,
                    BackingMaterial = "N/A",
                    RootOpening = "1/16",
                    RootOpeningUnits = "inch",
                    RootFaceDimension = "0",
                    RootFaceDimensionUnits = "inch",
                    GrooveAngle = "",
                    Thickness = "1/8",
                    ThicknessUnits = "inch",
                    MetalType = "Steel",
                    MaterialSpec = "A1008",
                    SecondaryThickness = "1/8",
                    SecondaryThicknessUnits = "inch",
                    SecondaryMetalType = "Steel",
                    SecondaryMaterialSpec = "A1008",
                    WeldSize = "1/8 in.",
                    WpsJointImageName = "Butt-Joint-WPS.png",
                    TestLocation = "Table",
                    Position = "1G",
                    PreHeatInterpassTempNotes = "When Base Metal is below 32°F [0°C], preheat to a min. of 70°F [20°C].",
                    GeneralComments = "",
                    ScorePaddingUnits = "inch",
                    TargetScore = 90,
                    NumberOfTestsInTestSet = 5,
                    NumberOfTestsToPassTestSet = 3,
                    TestLength = "3.0",
                    TestLengthUnits = "inch",
                    PreScorePaddingWidth = 0.2,
                    PostScorePaddingWidth = 0.2,
                    RealtimeGunFeedbackSim = "Simextra",
                    RealtimeGunFeedbackWeld = "Enabled",
                    StickWpsLayers = 
                    new List<StickWpsLayerEntity>() { 
                        new StickWpsLayerEntity() { 
                            // This is the only layer. Every range is a low, preferred and high
                            // triple. Amps span 70 to 90 around 80 (±10), volts 20 to 24 around 22
                            // (±2), and both angles span ±15 degrees around their preferred values
                            // (work 0, travel -15). Those spreads hold in all eight assignments.
                            // Travel speed is not centred: it runs from 2.0 to 12.0 inches per
                            // minute with 8.0 preferred. ArcLength is zero at all three points in
                            // every entry, while ArcLengthIndex holds a ±15 spread (39, 54, 69).
                            LayerNumber = 1,
                            Comments = "",
                            VerticalProgression = "N/A",
                            ElectrodeClass = "E7018",
                            ElectrodeDiameter = "3/32",
                            ElectrodeDiameterUnits = "inch",
                            Pattern = "Stringer",
                            Amps = new DataRangeInt() { LowValue = 70, PreferredValue = 80, HighValue = 90 },

                            Volts = new DataRangeDouble() { LowValue = 20, PreferredValue = 22, HighValue = 24 },

                            WorkAngle = new DataRangeInt() { LowValue = -15, PreferredValue = 0, HighValue = 15},

                            TravelAngle = new DataRangeInt() {  LowValue = -30, PreferredValue = -15, HighValue = 0}, 
                            ArcLengthIndex = new DataRangeDouble() { LowValue = 39, PreferredValue = 54, HighValue = 69},

                            ArcLength = new DataRangeDouble() { LowValue = 0, PreferredValue = 0, HighValue = 0 },
                            TravelSpeed = new DataRangeDouble() { LowValue = 2.0, PreferredValue = 8.0, HighValue = 12.0 },
                            TravelSpeedUnits = "inchPerMin"
                        }
                    }
                };
            }
        }

        /// <summary>
        /// Assignment 2 is the same 1/8 inch butt joint in 1G as assignment 1, but with an E6010
        /// electrode, which changes only the layer's numbers.
        /// </summary>
        public static StickWpsEntity StickAssignment2
        {
            get
            {
                // The header matches assignment 1 field for field except SortOrder, WpsName and
                // the empty RootFaceDimension. Because the shared values are written out in every
                // property, a change to a common setting such as TargetScore or the test counts
                // has to be made in each one.
                return new StickWpsEntity()
                {
                    SortOrder = 2,
                    InformationComplete = true,
                    IsVisibleToStudents = true,
                    AuthorizedBy = "",
                    WpsName = "1/8Butt-1G(D)-E6010-1",
                    JointType = "Butt",
                    WeldType = "SquareGroove",
                    Backing = false,
                    BackingMaterial = "N/A",
                    RootOpening = "1/16",
                    RootOpeningUnits = "inch",
                    RootFaceDimension = "",
                    RootFaceDimensionUnits = "inch",
                    GrooveAngle = "",
                    Thickness = "1/8",
                    ThicknessUnits = "inch",
                    MetalType = "Steel",
                    MaterialSpec = "A1008",
                    SecondaryThickness = "1/8",
                    SecondaryThicknessUnits = "inch",
                    SecondaryMetalType = "Steel",
                    SecondaryMaterialSpec = "A1008",
                    WeldSize = "1/8 in.",
                    WpsJointImageName = "Butt-Joint-WPS.png",
                    TestLocation = "Table",
                    Position = "1G",
                    PreHeatInterpassTempNotes = "When Base Metal is below 32°F [0°C], preheat to a min. of 70°F [20°C].",
                    GeneralComments = "",
                    ScorePaddingUnits = "inch",
                    TargetScore = 90,
                    NumberOfTestsInTestSet = 5,
                    NumberOfTestsToPassTestSet = 3,
                    TestLength = "3.0",
                    TestLengthUnits = "inch",
                    PreScorePaddingWidth = 0.2,
                    PostScorePaddingWidth = 0.2,
                    RealtimeGunFeedbackSim = "Simextra",
                    RealtimeGunFeedbackWeld = "Enabled",
                    StickWpsLayers = 
                    new List<StickWpsLayerEntity>() { 
                        new StickWpsLayerEntity() { 
                            // Compared with assignment 1's E7018 layer, amps drop to 40–60
                            // (preferred 50) and volts rise to 25–29 (preferred 27).
                            // ArcLengthIndex moves up to 50–80 around 65, and preferred travel
                            // speed falls from 8.0 to 6.0 while the 2.0 and 12.0 bounds stay the
                            // same.
                            LayerNumber = 1,
                            Comments = "",
                            VerticalProgression = "N/A",
                            ElectrodeClass = "E6010",
                            ElectrodeDiameter = "3/32",
                            ElectrodeDiameterUnits = "inch",
                            Pattern = "Stringer",
                            Amps = new DataRangeInt() { LowValue = 40, PreferredValue = 50, HighValue = 60 },

                            Volts = new DataRangeDouble() { LowValue = 25, PreferredValue = 27, HighValue = 29 },

                            WorkAngle = new DataRangeInt() { LowValue = -15, PreferredValue = 0, HighValue = 15},

                            TravelAngle = new DataRangeInt() {  LowValue = -30, PreferredValue = -15, HighValue = 0}, 
                            ArcLengthIndex = new DataRangeDouble() { LowValue = 50, PreferredValue = 65, HighValue = 80},

                            ArcLength = new DataRangeDouble() { LowValue = 0, PreferredValue = 0, HighValue = 0 },
                            TravelSpeed = new DataRangeDouble() { LowValue = 2.0, PreferredValue = 6.0, HighValue = 12.0 },
                            TravelSpeedUnits = "inchPerMin"
                        }
                    }
                };
            }
        }

        /// <summary>
        /// Assignment 3 is a tee joint with a fillet weld in position 2F on 1/8 inch plates, welded
        /// on the table with E7018 at 3/32 inch. The joint image switches to the tee drawing.
        /// </summary>
        public static StickWpsEntity StickAssignment3
        {
            get
            {
                // RootOpening is "0" in every tee fillet entry (3, 4, 5 and 7) and "1/16" in every
                // butt entry (1, 2, 6 and 8). WeldSize tracks plate thickness, so it is "1/8 in."
                // here.
                return new StickWpsEntity()
                {
                    SortOrder = 3,
                    InformationComplete = true,
                    IsVisibleToStudents = true,
                    AuthorizedBy = "",
                    WpsName = "1/8T-2F(D)-E7018-1",
                    JointType = "Tee",
                    WeldType = "Fillet",
                    Backing = false,
                    BackingMaterial = "N/A",
                    RootOpening = "0",
                    RootOpeningUnits = "inch",
                    RootFaceDimension = "",
                    RootFaceDimensionUnits = "inch",
                    GrooveAngle = "",
                    Thickness = "1/8",
                    ThicknessUnits = "inch",
                    MetalType = "Steel",
                    MaterialSpec = "A1008",
                    SecondaryThickness = "1/8",
                    SecondaryThicknessUnits = "inch",
                    SecondaryMetalType = "Steel",
                    SecondaryMaterialSpec = "A1008",
                    WeldSize = "1/8 in.",
                    WpsJointImageName = "T-Joint-WPS.png",
                    TestLocation = "Table",
                    Position = "2F",
                    PreHeatInterpassTempNotes = "When Base Metal is below 32°F [0°C], preheat to a min. of 70°F [20°C].",
                    GeneralComments = "",
                    ScorePaddingUnits = "inch",
                    TargetScore = 90,
                    NumberOfTestsInTestSet = 5,
                    NumberOfTestsToPassTestSet = 3,
                    TestLength = "3.0",
                    TestLengthUnits = "inch",
                    PreScorePaddingWidth = 0.2,
                    PostScorePaddingWidth = 0.2,
                    RealtimeGunFeedbackSim = "Simextra",
                    RealtimeGunFeedbackWeld = "Enabled",
                    StickWpsLayers = 
                    new List<StickWpsLayerEntity>() { 
                        new StickWpsLayerEntity() { 
                            // Amps keep assignment 1's 70–90 band for E7018 at this diameter, but
                            // volts move up by one to 21–25. The work angle becomes 30–60 around
                            // 45 degrees, which every tee entry uses, while every butt entry uses
                            // -15 to 15.
                            LayerNumber = 1,
                            Comments = "",
                            VerticalProgression = "N/A",
                            ElectrodeClass = "E7018",
                            ElectrodeDiameter = "3/32",
                            ElectrodeDiameterUnits = "inch",
                            Pattern = "Stringer",
                            Amps = new DataRangeInt() { LowValue = 70, PreferredValue = 80, HighValue = 90 },

                            Volts = new DataRangeDouble() { LowValue = 21, PreferredValue = 23, HighValue = 25 },

                            WorkAngle = new DataRangeInt() { LowValue = 30, PreferredValue = 45, HighValue = 60},

                            TravelAngle = new DataRangeInt() {  LowValue = -30, PreferredValue = -15, HighValue = 0}, 
                            ArcLengthIndex = new DataRangeDouble() { LowValue = 43, PreferredValue = 58, HighValue = 73},

                            ArcLength = new DataRangeDouble() { LowValue = 0, PreferredValue = 0, HighValue = 0 },
                            TravelSpeed = new DataRangeDouble() { LowValue = 2.0, PreferredValue = 6.0, HighValue = 12.0 },
                            TravelSpeedUnits = "inchPerMin"
                        }
                    }
                };
            }
        }

        /// <summary>
        /// Assignment 4 is the E6010 counterpart of assignment 3: the same tee fillet in 2F on 1/8
        /// inch plates.
        /// </summary>
        public static StickWpsEntity StickAssignment4
        {
            get
            {
                // Only SortOrder and WpsName differ from assignment 3's header; the electrode
                // change lives entirely in the layer.
                return new StickWpsEntity()
                {
                    SortOrder = 4,
                    InformationComplete = true,
                    IsVisibleToStudents = true,
                    AuthorizedBy = "",
                    WpsName = "1/8T-2F(D)-E6010-1",
                    JointType = "Tee",
                    WeldType = "Fillet",
                    Backing = false,
                    BackingMaterial = "N/A",
                    RootOpening = "0",
                    RootOpeningUnits = "inch",
                    RootFaceDimension = "",
                    RootFaceDimensionUnits = "inch",
                    GrooveAngle = "",
                    Thickness = "1/8",
                    ThicknessUnits = "inch",
                    MetalType = "Steel",
                    MaterialSpec = "A1008",
                    SecondaryThickness = "1/8",
                    SecondaryThicknessUnits = "inch",
                    SecondaryMetalType = "Steel",
                    SecondaryMaterialSpec = "A1008",
                    WeldSize = "1/8 in.",
                    WpsJointImageName = "T-Joint-WPS.png",
                    TestLocation = "Table",
                    Position = "2F",
                    PreHeatInterpassTempNotes = "When Base Metal is below 32°F [0°C], preheat to a min. of 70°F [20°C].",
                    GeneralComments = "",
                    ScorePaddingUnits = "inch",
                    TargetScore = 90,
                    NumberOfTestsInTestSet = 5,
                    NumberOfTestsToPassTestSet = 3,
                    TestLength = "3.0",
                    TestLengthUnits = "inch",
                    PreScorePaddingWidth = 0.2,
                    PostScorePaddingWidth = 0.2,
                    RealtimeGunFeedbackSim = "Simextra",
                    RealtimeGunFeedbackWeld = "Enabled",
                    StickWpsLayers = 
                    new List<StickWpsLayerEntity>() { 
                        new StickWpsLayerEntity() { 
                            // Amps of 45–65 around 55 sit 5 above assignment 2's E6010 band, and
                            // volts of 24–28 sit 1 below it. Preferred travel speed drops to 4.0,
                            // the lowest of the four 1/8 inch entries, and ArcLengthIndex repeats
                            // assignment 2's 50–65–80.
                            LayerNumber = 1,
                            Comments = "",
                            VerticalProgression = "N/A",
                            ElectrodeClass = "E6010",
                            ElectrodeDiameter = "3/32",
                            ElectrodeDiameterUnits = "inch",
                            Pattern = "Stringer",
                            Amps = new DataRangeInt() { LowValue = 45, PreferredValue = 55, HighValue = 65 },

                            Volts = new DataRangeDouble() { LowValue = 24, PreferredValue = 26, HighValue = 28 },

                            WorkAngle = new DataRangeInt() { LowValue = 30, PreferredValue = 45, HighValue = 60},

                            TravelAngle = new DataRangeInt() {  LowValue = -30, PreferredValue = -15, HighValue = 0}, 
                            ArcLengthIndex = new DataRangeDouble() { LowValue = 50, PreferredValue = 65, HighValue = 80},

                            ArcLength = new DataRangeDouble() { LowValue = 0, PreferredValue = 0, HighValue = 0 },
                            TravelSpeed = new DataRangeDouble() { LowValue = 2.0, PreferredValue = 4.0, HighValue = 12.0 },
                            TravelSpeedUnits = "inchPerMin"
                        }
                    }
                };
            }
        }

        /// <summary>
        /// Assignment 5 is the first of the 1/4 inch entries: a tee fillet in position 3F with
        /// E7018 at 1/8 inch. From this entry through assignment 8, TestLocation is "Arm" instead
        /// of "Table".
        /// </summary>
        public static StickWpsEntity StickAssignment5
        {
            get
            {
                // Thickness, SecondaryThickness and WeldSize all move to 1/4 together, and in
                // every entry those three agree.
                return new StickWpsEntity()
                {
                    SortOrder = 5,
                    InformationComplete = true,
                    IsVisibleToStudents = true,
                    AuthorizedBy = "",
                    WpsName = "1/4T-3F(Up)-E7018-1",
                    JointType = "Tee",
                    WeldType = "Fillet",
                    Backing = false,
                    BackingMaterial = "N/A",
                    RootOpening = "0",
                    RootOpeningUnits = "inch",
                    RootFaceDimension = "",
                    RootFaceDimensionUnits = "inch",
                    GrooveAngle = "",
                    Thickness = "1/4",
                    ThicknessUnits = "inch",
                    MetalType = "Steel",
                    MaterialSpec = "A1008",
                    SecondaryThickness = "1/4",
                    SecondaryThicknessUnits = "inch",
                    SecondaryMetalType = "Steel",
                    SecondaryMaterialSpec = "A1008",
                    WeldSize = "1/4 in.",
                    WpsJointImageName = "T-Joint-WPS.png",
                    TestLocation = "Arm",
                    Position = "3F",
                    PreHeatInterpassTempNotes = "When Base Metal is below 32°F [0°C], preheat to a min. of 70°F [20°C].",
                    GeneralComments = "",
                    ScorePaddingUnits = "inch",
                    TargetScore = 90,
                    NumberOfTestsInTestSet = 5,
                    NumberOfTestsToPassTestSet = 3,
                    TestLength = "3.0",
                    TestLengthUnits = "inch",
                    PreScorePaddingWidth = 0.2,
                    PostScorePaddingWidth = 0.2,
                    RealtimeGunFeedbackSim = "Simextra",
                    RealtimeGunFeedbackWeld = "Enabled",
                    StickWpsLayers = 
                    new List<StickWpsLayerEntity>() { 
                        new StickWpsLayerEntity() { 
                            // VerticalProgression is "Up" only here and in assignment 6. Those two
                            // are also the only layers whose travel angle runs 0 to 30 around 15
                            // instead of -30 to 0 around -15. The 1/8 inch electrode raises amps
                            // to 95–115 around 105. The travel speed low bound is 0.5, the only
                            // entry not at 2.0, which widens the range to 0.5–12.0 with 4.0
                            // preferred.
                            LayerNumber = 1,
                            Comments = "",
                            VerticalProgression = "Up",
                            ElectrodeClass = "E7018",
                            ElectrodeDiameter = "1/8",
                            ElectrodeDiameterUnits = "inch",
                            Pattern = "Stringer",
                            Amps = new DataRangeInt() { LowValue = 95, PreferredValue = 105, HighValue = 115 },

                            Volts = new DataRangeDouble() { LowValue = 21, PreferredValue = 23, HighValue = 25 },

                            WorkAngle = new DataRangeInt() { LowValue = 30, PreferredValue = 45, HighValue = 60},

                            TravelAngle = new DataRangeInt() {  LowValue = 0, PreferredValue = 15, HighValue = 30}, 
                            ArcLengthIndex = new DataRangeDouble() { LowValue = 42, PreferredValue = 57, HighValue = 72},

                            ArcLength = new DataRangeDouble() { LowValue = 0, PreferredValue = 0, HighValue = 0 },
                            TravelSpeed = new DataRangeDouble() { LowValue = 0.5, PreferredValue = 4.0, HighValue = 12.0 },
                            TravelSpeedUnits = "inchPerMin"
                        }
                    }
                };
            }
        }

        /// <summary>
        /// Assignment 6 is a 1/4 inch butt joint with a square groove in position 3G, welded on the
        /// arm with E6010 at 1/8 inch.
        /// </summary>
        public static StickWpsEntity StickAssignment6
        {
            get
            {
                // The header follows assignment 5 for thickness, weld size and location, and takes
                // the butt values of assignments 1 and 2: SquareGroove, a 1/16 inch root opening
                // and the butt joint image.
                return new StickWpsEntity()
                {
                    SortOrder = 6,
                    InformationComplete = true,
                    IsVisibleToStudents = true,
                    AuthorizedBy = "",
                    WpsName = "1/4Butt-3G(Up)-E6010-1",
                    JointType = "Butt",
                    WeldType = "SquareGroove",
                    Backing = false,
                    BackingMaterial = "N/A",
                    RootOpening = "1/16",
                    RootOpeningUnits = "inch",
                    RootFaceDimension = "",
                    RootFaceDimensionUnits = "inch",
                    GrooveAngle = "",
                    Thickness = "1/4",
                    ThicknessUnits = "inch",
                    MetalType = "Steel",
                    MaterialSpec = "A1008",
                    SecondaryThickness = "1/4",
                    SecondaryThicknessUnits = "inch",
                    SecondaryMetalType = "Steel",
                    SecondaryMaterialSpec = "A1008",
                    WeldSize = "1/4 in.",
                    WpsJointImageName = "Butt-Joint-WPS.png",
                    TestLocation = "Arm",
                    Position = "3G",
                    PreHeatInterpassTempNotes = "When Base Metal is below 32°F [0°C], preheat to a min. of 70°F [20°C].",
                    GeneralComments = "",
                    ScorePaddingUnits = "inch",
                    TargetScore = 90,
                    NumberOfTestsInTestSet = 5,
                    NumberOfTestsToPassTestSet = 3,
                    TestLength = "3.0",
                    TestLengthUnits = "inch",
                    PreScorePaddingWidth = 0.2,
                    PostScorePaddingWidth = 0.2,
                    RealtimeGunFeedbackSim = "Simextra",
                    RealtimeGunFeedbackWeld = "Enabled",
                    StickWpsLayers = 
                    new List<StickWpsLayerEntity>() { 
                        new StickWpsLayerEntity() { 
                            // Amps span 85–105 around 95 and volts 24–28 around 26. The work angle
                            // returns to the butt range of -15 to 15, while the travel angle keeps
                            // assignment 5's upward 0–30 range, which shows that the two angle
                            // ranges are set independently in each layer. ArcLengthIndex is 48–78
                            // around 63.
                            LayerNumber = 1,
                            Comments = "",
                            VerticalProgression = "Up",
                            ElectrodeClass = "E6010",
                            ElectrodeDiameter = "1/8",
                            ElectrodeDiameterUnits = "inch",
                            Pattern = "Stringer",
                            Amps = new DataRangeInt() { LowValue = 85, PreferredValue = 95, HighValue = 105 },

                            Volts = new DataRangeDouble() { LowValue = 24, PreferredValue = 26, HighValue = 28 },

                            WorkAngle = new DataRangeInt() { LowValue = -15, PreferredValue = 0, HighValue = 15},

                            TravelAngle = new DataRangeInt() {  LowValue = 0, PreferredValue = 15, HighValue = 30}, 
                            ArcLengthIndex = new DataRangeDouble() { LowValue = 48, PreferredValue = 63, HighValue = 78},

                            ArcLength = new DataRangeDouble() { LowValue = 0, PreferredValue = 0, HighValue = 0 },
                            TravelSpeed = new DataRangeDouble() { LowValue = 2.0, PreferredValue = 4.0, HighValue = 12.0 },
                            TravelSpeedUnits = "inchPerMin"
                        }
                    }
                };
            }
        }

        /// <summary>
        /// Assignment 7 is a 1/4 inch tee fillet in position 4F with E6010 at 1/8 inch, and its
        /// VerticalProgression is "N/A".
        /// </summary>
        public static StickWpsEntity StickAssignment7
        {
            get
            {
                return new StickWpsEntity()
                {
                    SortOrder = 7,
                    InformationComplete = true,
                    IsVisibleToStudents = true,
                    AuthorizedBy = "",
                    WpsName = "1/4T-4F(D)-E6010-1",
                    JointType = "Tee",
                    WeldType = "Fillet",
                    Backing = false,
                    BackingMaterial = "N/A",
                    RootOpening = "0",
                    RootOpeningUnits = "inch",
                    RootFaceDimension = "",
                    RootFaceDimensionUnits = "inch",
                    GrooveAngle = "",
                    Thickness = "1/4",
                    ThicknessUnits = "inch",
                    MetalType = "Steel",
                    MaterialSpec = "A1008",
                    SecondaryThickness = "1/4",
                    SecondaryThicknessUnits = "inch",
                    SecondaryMetalType = "Steel",
                    SecondaryMaterialSpec = "A1008",
                    WeldSize = "1/4 in.",
                    WpsJointImageName = "T-Joint-WPS.png",
                    TestLocation = "Arm",
                    Position = "4F",
                    PreHeatInterpassTempNotes = "When Base Metal is below 32°F [0°C], preheat to a min. of 70°F [20°C].",
                    GeneralComments = "",
                    ScorePaddingUnits = "inch",
                    TargetScore = 90,
                    NumberOfTestsInTestSet = 5,
                    NumberOfTestsToPassTestSet = 3,
                    TestLength = "3.0",
                    TestLengthUnits = "inch",
                    PreScorePaddingWidth = 0.2,
                    PostScorePaddingWidth = 0.2,
                    RealtimeGunFeedbackSim = "Simextra",
                    RealtimeGunFeedbackWeld = "Enabled",
                    StickWpsLayers = 
                    new List<StickWpsLayerEntity>() { 
                        new StickWpsLayerEntity() { 
                            // Amps of 75–95 around 85 are 10 below assignment 6's E6010 band at
                            // the same diameter, and volts stay at 24–28. The travel angle goes
                            // back to -30 to 0, and preferred travel speed is 5.0.
                            LayerNumber = 1,
                            Comments = "",
                            VerticalProgression = "N/A",
                            ElectrodeClass = "E6010",
                            ElectrodeDiameter = "1/8",
                            ElectrodeDiameterUnits = "inch",
                            Pattern = "Stringer",
                            Amps = new DataRangeInt() { LowValue = 75, PreferredValue = 85, HighValue = 95 },

                            Volts = new DataRangeDouble() { LowValue = 24, PreferredValue = 26, HighValue = 28 },

                            WorkAngle = new DataRangeInt() { LowValue = 30, PreferredValue = 45, HighValue = 60},

                            TravelAngle = new DataRangeInt() {  LowValue = -30, PreferredValue = -15, HighValue = 0}, 
                            ArcLengthIndex = new DataRangeDouble() { LowValue = 50, PreferredValue = 65, HighValue = 80},

                            ArcLength = new DataRangeDouble() { LowValue = 0, PreferredValue = 0, HighValue = 0 },
                            TravelSpeed = new DataRangeDouble() { LowValue = 2.0, PreferredValue = 5.0, HighValue = 12.0 },
                            TravelSpeedUnits = "inchPerMin"
                        }
                    }
                };
            }
        }

        /// <summary>
        /// Assignment 8 is a 1/4 inch butt joint with a square groove, welded on the arm with E7018
        /// at 1/8 inch; its Position field is "4G".
        /// </summary>
        public static StickWpsEntity StickAssignment8
        {
            get
            {
                // SortOrder 8 ends the 1 to 8 sequence that follows the property numbers.
                return new StickWpsEntity()
                {
                    SortOrder = 8,
                    InformationComplete = true,
                    IsVisibleToStudents = true,
                    AuthorizedBy = "",
                    WpsName = "1/4Butt-4F(D)-E7018-1",
                    JointType = "Butt",
                    WeldType = "SquareGroove",
                    Backing = false,
                    BackingMaterial = "N/A",
                    RootOpening = "1/16",
                    RootOpeningUnits = "inch",
                    RootFaceDimension = "",
                    RootFaceDimensionUnits = "inch",
                    GrooveAngle = "",
                    Thickness = "1/4",
                    ThicknessUnits = "inch",
                    MetalType = "Steel",
                    MaterialSpec = "A1008",
                    SecondaryThickness = "1/4",
                    SecondaryThicknessUnits = "inch",
                    SecondaryMetalType = "Steel",
                    SecondaryMaterialSpec = "A1008",
                    WeldSize = "1/4 in.",
                    WpsJointImageName = "Butt-Joint-WPS.png",
                    TestLocation = "Arm",
                    Position = "4G",
                    PreHeatInterpassTempNotes = "When Base Metal is below 32°F [0°C], preheat to a min. of 70°F [20°C].",
                    GeneralComments = "",
                    ScorePaddingUnits = "inch",
                    TargetScore = 90,
                    NumberOfTestsInTestSet = 5,
                    NumberOfTestsToPassTestSet = 3,
                    TestLength = "3.0",
                    TestLengthUnits = "inch",
                    PreScorePaddingWidth = 0.2,
                    PostScorePaddingWidth = 0.2,
                    RealtimeGunFeedbackSim = "Simextra",
                    RealtimeGunFeedbackWeld = "Enabled",
                    StickWpsLayers = 
                    new List<StickWpsLayerEntity>() { 
                        new StickWpsLayerEntity() { 
                            // This layer has the same amps (95–115), volts (21–25) and
                            // ArcLengthIndex (42–72) as assignment 5's E7018 layer at this
                            // diameter. It uses the butt work angle of -15 to 15 and the -30 to 0
                            // travel angle, with 5.0 preferred travel speed within 2.0–12.0.
                            LayerNumber = 1,
                            Comments = "",
                            VerticalProgression = "N/A",
                            ElectrodeClass = "E7018",
                            ElectrodeDiameter = "1/8",
                            ElectrodeDiameterUnits = "inch",
                            Pattern = "Stringer",
                            Amps = new DataRangeInt() { LowValue = 95, PreferredValue = 105, HighValue = 115 },

                            Volts = new DataRangeDouble() { LowValue = 21, PreferredValue = 23, HighValue = 25 },

                            WorkAngle = new DataRangeInt() { LowValue = -15, PreferredValue = 0, HighValue = 15},
                            
                            TravelAngle = new DataRangeInt() {  LowValue = -30, PreferredValue = -15, HighValue = 0}, 
                            ArcLengthIndex = new DataRangeDouble() { LowValue = 42, PreferredValue = 57, HighValue = 72},

                            ArcLength = new DataRangeDouble() { LowValue = 0, PreferredValue = 0, HighValue = 0 },
                            TravelSpeed = new DataRangeDouble() { LowValue = 2.0, PreferredValue = 5.0, HighValue = 12.0 },
                            TravelSpeedUnits = "inchPerMin"
                        }
                    }
                };
            }
        }
    }
}
