/*
 * Seeds a LiveArc database with a fixed catalogue of welding procedure records and their per-layer
 * parameter ranges. The class inherits EF6's DropCreateDatabaseIfModelChanges for LiveArcContext,
 * but SeedAssignments is a separate static method and not an override of Seed, so the records
 * appear only when a caller passes it a context. The stick records come ready-made from
 * QuadavexStickAssignments. Each wire-feed record is built in place as a WpsEntity that holds its
 * own list of WpsLayerEntity objects. Every record is only queued with Add, and the single
 * SaveChanges at the end of the method writes the whole set; the context is the only state the
 * steps share.
 */
using Quadavex.LiveArc.DataAccess.Entities;
using Quadavex.LiveArc.DataAccess.Entities.Stick;
using Quadavex.LiveArc.DataAccess.Entities.Mig;
using System.Data.Entity;

namespace Quadavex.LiveArc.DataAccess
{
    /// <summary>
    /// Under EF6 this base type drops and recreates the database whenever it finds that the stored
    /// model no longer matches LiveArcContext, and any seeded rows go with it. The class declares
    /// no override of Seed, so if this initializer is installed, it runs the inherited Seed after a
    /// recreate, and that method does nothing. A recreated database therefore stays empty until
    /// SeedAssignments is called on it. The class has no instance state, and SeedAssignments needs
    /// no instance of it.
    /// </summary>
    public class QuadavexSeedInitialzer : DropCreateDatabaseIfModelChanges<LiveArcContext>
    {
        /// <summary>
        /// Queues the standard set of procedures on the given context and saves them. It takes
        /// eight stick procedures from QuadavexStickAssignments, then builds twenty-one wire-feed
        /// procedures inline. No existing row is looked up first, so the method expects a database
        /// that has just been created; run against a filled one, it inserts every procedure a
        /// second time. The context is used but never disposed here, so its lifetime stays with the
        /// caller.
        /// </summary>
        public static void SeedAssignments(LiveArcContext context)
        {
            // QuadavexStickAssignments
            {
                // The braces around this group and around the wire-feed group below make two
                // sibling scopes. That is what lets the names a, d and p be declared here as
                // StickWpsEntity and again below as WpsEntity. Without the braces the later
                // declarations would clash with these and the file would not compile. Each local
                // is used only once, on the line after it is set, so the names carry no meaning of
                // their own.
                StickWpsEntity a = QuadavexStickAssignments.StickAssignment1;
                // The stick procedures are built in QuadavexStickAssignments; this block only hands
                // each one to the StickWpsEntity set. Changes to their contents belong there, not
                // here.
                context.Set<StickWpsEntity>().Add(a);

                // d is declared again in the wire-feed block as the fourth WpsEntity; the two
                // never meet because each lives only inside its own braces. DbSet.Add throws
                // ArgumentNullException for a null entity, so a StickAssignment member that yields
                // null stops the method at its Add, before SaveChanges, and nothing from this call
                // reaches the database.
                StickWpsEntity d = QuadavexStickAssignments.StickAssignment2;
                // Add only marks the entity as Added in the context's change tracker. No SQL runs
                // until the SaveChanges call at the end of the method, so the stick rows and the
                // wire-feed rows go to the database in the same call.
                context.Set<StickWpsEntity>().Add(d);

                // Like a and d, p is a name the wire-feed block reuses for a different WpsEntity,
                // the one with SortOrder 16 there; renaming either variable has no effect on the
                // other.
                StickWpsEntity p = QuadavexStickAssignments.StickAssignment3;
                context.Set<StickWpsEntity>().Add(p);

                StickWpsEntity x = QuadavexStickAssignments.StickAssignment4;
                context.Set<StickWpsEntity>().Add(x);

                // From here the names switch from single letters to s1 through s4. The names and
                // the order of these Add calls feed no value in any record; the wire-feed records
                // carry their position in their own SortOrder fields.
                StickWpsEntity s1 = QuadavexStickAssignments.StickAssignment5;
                context.Set<StickWpsEntity>().Add(s1);

                StickWpsEntity s2 = QuadavexStickAssignments.StickAssignment6;
                context.Set<StickWpsEntity>().Add(s2);

                StickWpsEntity s3 = QuadavexStickAssignments.StickAssignment7;
                context.Set<StickWpsEntity>().Add(s3);

                // StickAssignment8 is the last stick record taken. This method names each
                // QuadavexStickAssignments member on its own line and does not enumerate that
                // class, so a new stick record needs both a new member there and its own Add here.
                StickWpsEntity s4 = QuadavexStickAssignments.StickAssignment8;
                context.Set<StickWpsEntity>().Add(s4);
            }


            // QuadavexMigAssignments
            {
                // Every wire-feed record below repeats the full header block instead of sharing a
                // template, so a change to a common value such as TargetScore, TestSetNumber,
                // TestLength or the padding widths has to be made in every record. Across all of
                // them, InformationComplete, IsVisibleToStudents and FailWhenArcNotDetected are
                // true, TargetScore is 90, PowerSource is CV, the length units are inch, and
                // Thickness equals SecondaryThickness. This record sets the pattern for the next
                // four: 1/8 in. steel, a table test location and a single layer.
                WpsEntity a = new WpsEntity
                {
                    SortOrder = 1,
                    InformationComplete = true,
                    IsVisibleToStudents = true,
                    AuthorizedBy = "",
                    WpsName = "1/8T-2F(D)-GMAWS-1",
                    JointType = "Tee",
                    WeldType = "Fillet",
                    Backing = false,
                    BackingMaterial = "N/A",
                    RootOpening = "0.0000",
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
                    WeldSize = "1/8 in.",
                    GasComposition = "75% AR / 25% CO2",
                    FlowRate = "35",
                    FlowRateUnits = "SCFH",
                    GasCupSize = "5/8 in.",
                    ContactTipSetback = "1/8\" Extension",
                    TestLocation = "Table",
                    Groove = "N/A",
                    Fillet = "2F",
                    PowerSource = "CV",
                    PreHeatTempMin = "When Base Metal is below 32°F [0°C], preheat to a min. of 70°F [20°C].",
                    GeneralComments = "Hobart Quantum Arc 6",
                    WpsJointImageName = "T-Joint-WPS.png",

                    ScorePaddingUnits = "inch",
                    TargetScore = 90,
                    TestSetNumber = 5,
                    TestSetRequiredToPass = 3,
                    TestLength = "3.0",
                    TestLengthUnits = "inch",
                    PreScorePaddingWidth = 0.25,
                    PostScorePaddingWidth = 0.25,
                    RealtimeGunFeedbackSim = "Simextra",
                    RealtimeGunFeedbackWeld = "Enabled",
                    FailWhenArcNotDetected = true,

                    WpsLayers = new System.Collections.Generic.List<WpsLayerEntity>
                    {
                        new WpsLayerEntity
                        {
                            // Each range in this layer is built around its preferred value with a
                            // fixed spread. Amps sit 20% either side of 140 (0.8 × 140 = 112, 1.2
                            // × 140 = 168). Wire feed sits about 7% either side of 220 (220 × 0.07
                            // = 15.4, rounded to 15, giving 205 and 235). Volts sit 10% either
                            // side of 18.5 (16.65 and 20.35, written as 16.7 and 20.4). The other
                            // single-layer records keep these proportions, and nothing in this
                            // method derives the bounds, so a changed preferred value needs both
                            // bounds recomputed by hand.
                            LayerNumber = 1,
                            Process = "GMAW-S",
                            StringerOrWeave = "Stringer",
                            VerticalProgression = "N/A",
                            Class = "ER70S-6",
                            Diameter = ".035",
                            Current = "DCEP",
                            Amps = new DataRangeInt
                            {
                                LowValue = 112,
                                PreferredValue = 140,
                                HighValue = 168
                            },
                            WirefeedSpeed = new DataRangeDouble
                            {
                                LowValue = 205,
                                PreferredValue = 220,
                                HighValue = 235
                            },
                            Volts = new DataRangeDouble
                            {
                                LowValue = 16.7,
                                PreferredValue = 18.5,
                                HighValue = 20.4
                            },
                            WorkAngle = new DataRangeInt
                            {
                                LowValue = 40,
                                PreferredValue = 45,
                                HighValue = 50
                            },
                            TravelAngle = new DataRangeInt
                            {
                                LowValue = -30,
                                PreferredValue = -20,
                                HighValue = -15
                            },
                            CTWD = new DataRangeDouble
                            {
                                LowValue = 0.28,
                                PreferredValue = 0.38,
                                HighValue = 0.48
                            },
                            TravelSpeed = new DataRangeDouble
                            {
                                LowValue = 5.0,
                                PreferredValue = 9.0,
                                HighValue = 15.0
                            },
                            Aim = new DataRangeDouble
                            {
                                LowValue = -0.15,
                                PreferredValue = 0,
                                HighValue = 0.15
                            },

                            DiameterUnits = "inch",
                            WireFeedSpeedUnits = "inchPerMin",
                            TravelSpeedUnits = "inchPerMin",
                            AimUnits = "inch",
                            CTWDUnits = "inch"
                        }
                    }
                };
                // Adding a also brings in its WpsLayers list: EF6's Add puts every untracked
                // entity reachable through navigation properties into the Added state, so the
                // layers need no Add of their own. If this line were taken out, a would be built
                // but never saved, and no error would say so.
                context.Set<WpsEntity>().Add(a);

                // b repeats a's header field for field apart from SortOrder and WpsName; the two
                // records differ only inside their layer.
                WpsEntity b = new WpsEntity
                {
                    SortOrder = 2,
                    InformationComplete = true,
                    IsVisibleToStudents = true,
                    AuthorizedBy = "",
                    WpsName = "1/8T-2F(P)-GMAWS-1",
                    JointType = "Tee",
                    WeldType = "Fillet",
                    Backing = false,
                    BackingMaterial = "N/A",
                    RootOpening = "0.0000",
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
                    WeldSize = "1/8 in.",
                    GasComposition = "75% AR / 25% CO2",
                    FlowRate = "35",
                    FlowRateUnits = "SCFH",
                    GasCupSize = "5/8 in.",
                    ContactTipSetback = "1/8\" Extension",
                    TestLocation = "Table",
                    Groove = "N/A",
                    Fillet = "2F",
                    PowerSource = "CV",
                    PreHeatTempMin = "When Base Metal is below 32°F [0°C], preheat to a min. of 70°F [20°C].",
                    GeneralComments = "Hobart Quantum Arc 6",
                    WpsJointImageName = "T-Joint-WPS.png",

                    ScorePaddingUnits = "inch",
                    TargetScore = 90,
                    TestSetNumber = 5,
                    TestSetRequiredToPass = 3,
                    TestLength = "3.0",
                    TestLengthUnits = "inch",
                    PreScorePaddingWidth = 0.25,
                    PostScorePaddingWidth = 0.25,
                    RealtimeGunFeedbackSim = "Simextra",
                    RealtimeGunFeedbackWeld = "Enabled",
                    FailWhenArcNotDetected = true,

                    WpsLayers = new System.Collections.Generic.List<WpsLayerEntity>
                    {
                        new WpsLayerEntity
                        {
                            // Against a, TravelAngle moves from the negative range −30/−20/−15 to
                            // the positive range 5/15/25, and TravelSpeed shifts up by 2, from
                            // 5/9/15 to 7/11/17. In the single-layer table records a through k,
                            // travel speed keeps low = preferred − 4 and high = preferred + 6;
                            // here 11 − 4 = 7 and 11 + 6 = 17. Amps, wire feed, volts, work angle,
                            // CTWD and aim are the same as in a.
                            LayerNumber = 1,
                            Process = "GMAW-S",
                            StringerOrWeave = "Stringer",
                            VerticalProgression = "N/A",
                            Class = "ER70S-6",
                            Diameter = ".035",
                            Current = "DCEP",
                            Amps = new DataRangeInt
                            {
                                LowValue = 112,
                                PreferredValue = 140,
                                HighValue = 168
                            },
                            WirefeedSpeed = new DataRangeDouble
                            {
                                LowValue = 205,
                                PreferredValue = 220,
                                HighValue = 235
                            },
                            Volts = new DataRangeDouble
                            {
                                LowValue = 16.7,
                                PreferredValue = 18.5,
                                HighValue = 20.4
                            },
                            WorkAngle = new DataRangeInt
                            {
                                LowValue = 40,
                                PreferredValue = 45,
                                HighValue = 50
                            },
                            TravelAngle = new DataRangeInt
                            {
                                LowValue = 5,
                                PreferredValue = 15,
                                HighValue = 25
                            },
                            CTWD = new DataRangeDouble
                            {
                                LowValue = 0.28,
                                PreferredValue = 0.38,
                                HighValue = 0.48
                            },
                            TravelSpeed = new DataRangeDouble
                            {
                                LowValue = 7.0,
                                PreferredValue = 11.0,
                                HighValue = 17.0
                            },
                            Aim = new DataRangeDouble
                            {
                                LowValue = -0.15,
                                PreferredValue = 0,
                                HighValue = 0.15
                            },

                            DiameterUnits = "inch",
                            WireFeedSpeedUnits = "inchPerMin",
                            TravelSpeedUnits = "inchPerMin",
                            AimUnits = "inch",
                            CTWDUnits = "inch"
                        }
                    }
                };
                // b gets SortOrder 2. The SortOrder values set in this block run 1 through 21 with
                // no gaps or repeats, and nothing here checks that, so a new record must pick an
                // unused value by hand.
                context.Set<WpsEntity>().Add(b);

                // c moves from the tee joint to the lap joint: JointType becomes Lap and the joint
                // image becomes Lap-Joint-WPS.png, while thickness, gas, flow rate, contact tip
                // setback and the test settings match a. JointType and the image name are set
                // separately, so changing one leaves the other as it is.
                WpsEntity c = new WpsEntity
                {
                    SortOrder = 3,
                    InformationComplete = true,
                    IsVisibleToStudents = true,
                    AuthorizedBy = "",
                    WpsName = "1/8Lap-2F(D)-GMAWS-1",
                    JointType = "Lap",
                    WeldType = "Fillet",
                    Backing = false,
                    BackingMaterial = "N/A",
                    RootOpening = "0.0000",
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
                    WeldSize = "1/8 in.",
                    GasComposition = "75% AR / 25% CO2",
                    FlowRate = "35",
                    FlowRateUnits = "SCFH",
                    GasCupSize = "5/8 in.",
                    ContactTipSetback = "1/8\" Extension",
                    TestLocation = "Table",
                    Groove = "N/A",
                    Fillet = "2F",
                    PowerSource = "CV",
                    PreHeatTempMin = "When Base Metal is below 32°F [0°C], preheat to a min. of 70°F [20°C].",
                    GeneralComments = "Hobart Quantum Arc 6",
                    WpsJointImageName = "Lap-Joint-WPS.png",

                    ScorePaddingUnits = "inch",
                    TargetScore = 90,
                    TestSetNumber = 5,
                    TestSetRequiredToPass = 3,
                    TestLength = "3.0",
                    TestLengthUnits = "inch",
                    PreScorePaddingWidth = 0.25,
                    PostScorePaddingWidth = 0.25,
                    RealtimeGunFeedbackSim = "Simextra",
                    RealtimeGunFeedbackWeld = "Enabled",
                    FailWhenArcNotDetected = true,

                    WpsLayers = new System.Collections.Generic.List<WpsLayerEntity>
                    {
                        new WpsLayerEntity
                        {
                            // Compared with a, only WorkAngle (40–50 becomes 35–45) and CTWD
                            // (0.28–0.48 becomes 0.33–0.53) change, and both keep a spread of 5
                            // degrees and 0.1 inch either side of the preferred value. Travel
                            // angle and travel speed are the same as a's.
                            LayerNumber = 1,
                            Process = "GMAW-S",
                            StringerOrWeave = "Stringer",
                            VerticalProgression = "N/A",
                            Class = "ER70S-6",
                            Diameter = ".035",
                            Current = "DCEP",
                            Amps = new DataRangeInt
                            {
                                LowValue = 112,
                                PreferredValue = 140,
                                HighValue = 168
                            },
                            WirefeedSpeed = new DataRangeDouble
                            {
                                LowValue = 205,
                                PreferredValue = 220,
                                HighValue = 235
                            },
                            Volts = new DataRangeDouble
                            {
                                LowValue = 16.7,
                                PreferredValue = 18.5,
                                HighValue = 20.4
                            },
                            WorkAngle = new DataRangeInt
                            {
                                LowValue = 35,
                                PreferredValue = 40,
                                HighValue = 45
                            },
                            TravelAngle = new DataRangeInt
                            {
                                LowValue = -30,
                                PreferredValue = -20,
                                HighValue = -15
                            },
                            CTWD = new DataRangeDouble
                            {
                                LowValue = 0.33,
                                PreferredValue = 0.43,
                                HighValue = 0.53
                            },
                            TravelSpeed = new DataRangeDouble
                            {
                                LowValue = 5.0,
                                PreferredValue = 9.0,
                                HighValue = 15.0
                            },
                            Aim = new DataRangeDouble
                            {
                                LowValue = -0.15,
                                PreferredValue = 0,
                                HighValue = 0.15
                            },

                            DiameterUnits = "inch",
                            WireFeedSpeedUnits = "inchPerMin",
                            TravelSpeedUnits = "inchPerMin",
                            AimUnits = "inch",
                            CTWDUnits = "inch"
                        }
                    }
                };
                // Every record in this block is built from its own new expressions, down to each
                // DataRange, so no two records share a layer or range object, and editing one
                // record's values cannot change another's.
                context.Set<WpsEntity>().Add(c);

                // d differs from c in the header only by SortOrder and WpsName. As with a and b,
                // the two lap records split on the sign of the layer's travel angle, and d takes
                // the positive range.
                WpsEntity d = new WpsEntity
                {
                    SortOrder = 4,
                    InformationComplete = true,
                    IsVisibleToStudents = true,
                    AuthorizedBy = "",
                    WpsName = "1/8Lap-2F(P)-GMAWS-1",
                    JointType = "Lap",
                    WeldType = "Fillet",
                    Backing = false,
                    BackingMaterial = "N/A",
                    RootOpening = "0.0000",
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
                    WeldSize = "1/8 in.",
                    GasComposition = "75% AR / 25% CO2",
                    FlowRate = "35",
                    FlowRateUnits = "SCFH",
                    GasCupSize = "5/8 in.",
                    ContactTipSetback = "1/8\" Extension",
                    TestLocation = "Table",
                    Groove = "N/A",
                    Fillet = "2F",
                    PowerSource = "CV",
                    PreHeatTempMin = "When Base Metal is below 32°F [0°C], preheat to a min. of 70°F [20°C].",
                    GeneralComments = "Hobart Quantum Arc 6",
                    WpsJointImageName = "Lap-Joint-WPS.png",

                    ScorePaddingUnits = "inch",
                    TargetScore = 90,
                    TestSetNumber = 5,
                    TestSetRequiredToPass = 3,
                    TestLength = "3.0",
                    TestLengthUnits = "inch",
                    PreScorePaddingWidth = 0.25,
                    PostScorePaddingWidth = 0.25,
                    RealtimeGunFeedbackSim = "Simextra",
                    RealtimeGunFeedbackWeld = "Enabled",
                    FailWhenArcNotDetected = true,

                    WpsLayers = new System.Collections.Generic.List<WpsLayerEntity>
                    {
                        new WpsLayerEntity
                        {
                            // Against c, TravelAngle becomes 5/15/25 and TravelSpeed becomes
                            // 5.5/9.5/15.5, which again is preferred −4/+6. CTWD goes back to a's
                            // 0.28/0.38/0.48 instead of c's 0.33/0.43/0.53, while WorkAngle stays
                            // at c's 35/40/45. So d is not c with one change, and each range has
                            // to be read on its own when editing.
                            LayerNumber = 1,
                            Process = "GMAW-S",
                            StringerOrWeave = "Stringer",
                            VerticalProgression = "N/A",
                            Class = "ER70S-6",
                            Diameter = ".035",
                            Current = "DCEP",
                            Amps = new DataRangeInt
                            {
                                LowValue = 112,
                                PreferredValue = 140,
                                HighValue = 168
                            },
                            WirefeedSpeed = new DataRangeDouble
                            {
                                LowValue = 205,
                                PreferredValue = 220,
                                HighValue = 235
                            },
                            Volts = new DataRangeDouble
                            {
                                LowValue = 16.7,
                                PreferredValue = 18.5,
                                HighValue = 20.4
                            },
                            WorkAngle = new DataRangeInt
                            {
                                LowValue = 35,
                                PreferredValue = 40,
                                HighValue = 45
                            },
                            TravelAngle = new DataRangeInt
                            {
                                LowValue = 5,
                                PreferredValue = 15,
                                HighValue = 25
                            },
                            CTWD = new DataRangeDouble
                            {
                                LowValue = 0.28,
                                PreferredValue = 0.38,
                                HighValue = 0.48
                            },
                            TravelSpeed = new DataRangeDouble
                            {
                                LowValue = 5.5,
                                PreferredValue = 9.5,
                                HighValue = 15.5
                            },
                            Aim = new DataRangeDouble
                            {
                                LowValue = -0.15,
                                PreferredValue = 0,
                                HighValue = 0.15
                            },

                            DiameterUnits = "inch",
                            WireFeedSpeedUnits = "inchPerMin",
                            TravelSpeedUnits = "inchPerMin",
                            AimUnits = "inch",
                            CTWDUnits = "inch"
                        }
                    }
                };
                // This d is the WpsEntity of the wire-feed block. The StickWpsEntity named d above
                // is out of scope here, so the two Add calls act on different objects and
                // different sets.
                context.Set<WpsEntity>().Add(d);

                // e switches to a butt joint with a square groove. Groove is 1G and Fillet is N/A,
                // the reverse of the fillet records, and WeldSize drops to 1/16 in. MaterialSpec
                // is A1011 here, while the other records in this block give A1008. RootOpening is
                // text: this record writes it as the decimal 0.0625, where the later butt records
                // r, s and t write the same width as the fraction 1/16, so the column holds both
                // forms.
                WpsEntity e = new WpsEntity
                {
                    SortOrder = 5,
                    InformationComplete = true,
                    IsVisibleToStudents = true,
                    AuthorizedBy = "",
                    WpsName = "1/8Butt-1G(P)-GMAWS-1",
                    JointType = "Butt",
                    WeldType = "SquareGroove",
                    Backing = false,
                    BackingMaterial = "N/A",
                    RootOpening = "0.0625",
                    RootOpeningUnits = "inch",
                    RootFaceDimension = "",
                    RootFaceDimensionUnits = "inch",
                    GrooveAngle = "",
                    Thickness = "1/8",
                    ThicknessUnits = "inch",
                    MetalType = "Steel",
                    MaterialSpec = "A1011",
                    SecondaryThickness = "1/8",
                    SecondaryThicknessUnits = "inch",
                    WeldSize = "1/16 in.",
                    GasComposition = "75% AR / 25% CO2",
                    FlowRate = "35",
                    FlowRateUnits = "SCFH",
                    GasCupSize = "5/8 in.",
                    ContactTipSetback = "1/8\" Extension",
                    TestLocation = "Table",
                    Groove = "1G",
                    Fillet = "N/A",
                    PowerSource = "CV",
                    PreHeatTempMin = "When Base Metal is below 32°F [0°C], preheat to a min. of 70°F [20°C].",
                    GeneralComments = "Hobart Quantum Arc 6",
                    WpsJointImageName = "Butt-Joint-WPS.png",

                    ScorePaddingUnits = "inch",
                    TargetScore = 90,
                    TestSetNumber = 5,
                    TestSetRequiredToPass = 3,
                    TestLength = "3.0",
                    TestLengthUnits = "inch",
                    PreScorePaddingWidth = 0.25,
                    PostScorePaddingWidth = 0.25,
                    RealtimeGunFeedbackSim = "Simextra",
                    RealtimeGunFeedbackWeld = "Enabled",
                    FailWhenArcNotDetected = true,

                    WpsLayers = new System.Collections.Generic.List<WpsLayerEntity>
                    {
                        new WpsLayerEntity
                        {
                            // Every range in this layer is new relative to the fillet records, but
                            // the percentage spreads still hold. 125 A ± 20% gives 100 and 150,
                            // 200 ± 14 (7%) gives 186 and 214, and 17.0 V ± 10% gives 15.3 and
                            // 18.7. WorkAngle is centred on 0 (−15 to 15) rather than on 45,
                            // TravelAngle runs 15/22/30, and CTWD 0.15/0.25/0.35 is the shortest
                            // of the single-layer table records.
                            LayerNumber = 1,
                            Process = "GMAW-S",
                            StringerOrWeave = "Stringer",
                            VerticalProgression = "N/A",
                            Class = "ER70S-6",
                            Diameter = ".035",
                            Current = "DCEP",
                            Amps = new DataRangeInt
                            {
                                LowValue = 100,
                                PreferredValue = 125,
                                HighValue = 150
                            },
                            WirefeedSpeed = new DataRangeDouble
                            {
                                LowValue = 186,
                                PreferredValue = 200,
                                HighValue = 214
                            },
                            Volts = new DataRangeDouble
                            {
                                LowValue = 15.3,
                                PreferredValue = 17.0,
                                HighValue = 18.7
                            },
                            WorkAngle = new DataRangeInt
                            {
                                LowValue = -15,
                                PreferredValue = 0,
                                HighValue = 15
                            },
                            TravelAngle = new DataRangeInt
                            {
                                LowValue = 15,
                                PreferredValue = 22,
                                HighValue = 30
                            },
                            CTWD = new DataRangeDouble
                            {
                                LowValue = 0.15,
                                PreferredValue = 0.25,
                                HighValue = 0.35
                            },
                            TravelSpeed = new DataRangeDouble
                            {
                                LowValue = 5.0,
                                PreferredValue = 9.0,
                                HighValue = 15.0
                            },
                            Aim = new DataRangeDouble
                            {
                                LowValue = -0.15,
                                PreferredValue = 0,
                                HighValue = 0.15
                            },

                            DiameterUnits = "inch",
                            WireFeedSpeedUnits = "inchPerMin",
                            TravelSpeedUnits = "inchPerMin",
                            AimUnits = "inch",
                            CTWDUnits = "inch"
                        }
                    }
                };
                // e closes the run of 1/8 in. single-layer table records with SortOrder 1 to 5;
                // records f through k use 3/16 in. material.
                context.Set<WpsEntity>().Add(e);

                // f repeats a's header with 3/16 in. in Thickness, SecondaryThickness and
                // WeldSize. The three fields are set independently and are kept equal here by
                // hand. Gas, flow rate, contact tip setback and the image match a.
                WpsEntity f = new WpsEntity
                {
                    SortOrder = 6,
                    InformationComplete = true,
                    IsVisibleToStudents = true,
                    AuthorizedBy = "",
                    WpsName = "3/16T-2F(D)-GMAWS-1",
                    JointType = "Tee",
                    WeldType = "Fillet",
                    Backing = false,
                    BackingMaterial = "N/A",
                    RootOpening = "0.0000",
                    RootOpeningUnits = "inch",
                    RootFaceDimension = "",
                    RootFaceDimensionUnits = "inch",
                    GrooveAngle = "",
                    Thickness = "3/16",
                    ThicknessUnits = "inch",
                    MetalType = "Steel",
                    MaterialSpec = "A1008",
                    SecondaryThickness = "3/16",
                    SecondaryThicknessUnits = "inch",
                    WeldSize = "3/16 in.",
                    GasComposition = "75% AR / 25% CO2",
                    FlowRate = "35",
                    FlowRateUnits = "SCFH",
                    GasCupSize = "5/8 in.",
                    ContactTipSetback = "1/8\" Extension",
                    TestLocation = "Table",
                    Groove = "N/A",
                    Fillet = "2F",
                    PowerSource = "CV",
                    PreHeatTempMin = "When Base Metal is below 32°F [0°C], preheat to a min. of 70°F [20°C].",
                    GeneralComments = "Hobart Quantum Arc 6",
                    WpsJointImageName = "T-Joint-WPS.png",

                    ScorePaddingUnits = "inch",
                    TargetScore = 90,
                    TestSetNumber = 5,
                    TestSetRequiredToPass = 3,
                    TestLength = "3.0",
                    TestLengthUnits = "inch",
                    PreScorePaddingWidth = 0.25,
                    PostScorePaddingWidth = 0.25,
                    RealtimeGunFeedbackSim = "Simextra",
                    RealtimeGunFeedbackWeld = "Enabled",
                    FailWhenArcNotDetected = true,

                    WpsLayers = new System.Collections.Generic.List<WpsLayerEntity>
                    {
                        new WpsLayerEntity
                        {
                            // Amps 150 ± 20% gives 120 and 180. Wire feed 240 ± 17 (240 × 0.07 =
                            // 16.8, rounded) gives 223 and 257, and volts stay at a's
                            // 16.7/18.5/20.4. TravelAngle −37/−32/−22 sits 5 below and 10 above
                            // its preferred value, unlike a's −30/−20/−15. TravelSpeed 2/6/12 has
                            // the lowest preferred speed of the single-layer table records.
                            LayerNumber = 1,
                            Process = "GMAW-S",
                            StringerOrWeave = "Stringer",
                            VerticalProgression = "N/A",
                            Class = "ER70S-6",
                            Diameter = ".035",
                            Current = "DCEP",
                            Amps = new DataRangeInt
                            {
                                LowValue = 120,
                                PreferredValue = 150,
                                HighValue = 180
                            },
                            WirefeedSpeed = new DataRangeDouble
                            {
                                LowValue = 223,
                                PreferredValue = 240,
                                HighValue = 257
                            },
                            Volts = new DataRangeDouble
                            {
                                LowValue = 16.7,
                                PreferredValue = 18.5,
                                HighValue = 20.4
                            },
                            WorkAngle = new DataRangeInt
                            {
                                LowValue = 40,
                                PreferredValue = 45,
                                HighValue = 50
                            },
                            TravelAngle = new DataRangeInt
                            {
                                LowValue = -37,
                                PreferredValue = -32,
                                HighValue = -22
                            },
                            CTWD = new DataRangeDouble
                            {
                                LowValue = 0.28,
                                PreferredValue = 0.38,
                                HighValue = 0.48
                            },
                            TravelSpeed = new DataRangeDouble
                            {
                                LowValue = 2.0,
                                PreferredValue = 6.0,
                                HighValue = 12.0
                            },
                            Aim = new DataRangeDouble
                            {
                                LowValue = -0.15,
                                PreferredValue = 0,
                                HighValue = 0.15
                            },

                            DiameterUnits = "inch",
                            WireFeedSpeedUnits = "inchPerMin",
                            TravelSpeedUnits = "inchPerMin",
                            AimUnits = "inch",
                            CTWDUnits = "inch"
                        }
                    }
                };
                // f and g form the 3/16 in. tee pair in the same way a and b form the 1/8 in. one,
                // differing only in their layer.
                context.Set<WpsEntity>().Add(f);

                // g is f's header with a new SortOrder and WpsName and nothing else changed.
                WpsEntity g = new WpsEntity
                {
                    SortOrder = 7,
                    InformationComplete = true,
                    IsVisibleToStudents = true,
                    AuthorizedBy = "",
                    WpsName = "3/16T-2F(P)-GMAWS-1",
                    JointType = "Tee",
                    WeldType = "Fillet",
                    Backing = false,
                    BackingMaterial = "N/A",
                    RootOpening = "0.0000",
                    RootOpeningUnits = "inch",
                    RootFaceDimension = "",
                    RootFaceDimensionUnits = "inch",
                    GrooveAngle = "",
                    Thickness = "3/16",
                    ThicknessUnits = "inch",
                    MetalType = "Steel",
                    MaterialSpec = "A1008",
                    SecondaryThickness = "3/16",
                    SecondaryThicknessUnits = "inch",
                    WeldSize = "3/16 in.",
                    GasComposition = "75% AR / 25% CO2",
                    FlowRate = "35",
                    FlowRateUnits = "SCFH",
                    GasCupSize = "5/8 in.",
                    ContactTipSetback = "1/8\" Extension",
                    TestLocation = "Table",
                    Groove = "N/A",
                    Fillet = "2F",
                    PowerSource = "CV",
                    PreHeatTempMin = "When Base Metal is below 32°F [0°C], preheat to a min. of 70°F [20°C].",
                    GeneralComments = "Hobart Quantum Arc 6",
                    WpsJointImageName = "T-Joint-WPS.png",

                    ScorePaddingUnits = "inch",
                    TargetScore = 90,
                    TestSetNumber = 5,
                    TestSetRequiredToPass = 3,
                    TestLength = "3.0",
                    TestLengthUnits = "inch",
                    PreScorePaddingWidth = 0.25,
                    PostScorePaddingWidth = 0.25,
                    RealtimeGunFeedbackSim = "Simextra",
                    RealtimeGunFeedbackWeld = "Enabled",
                    FailWhenArcNotDetected = true,

                    WpsLayers = new System.Collections.Generic.List<WpsLayerEntity>
                    {
                        new WpsLayerEntity
                        {
                            // Relative to f, TravelAngle turns positive at 10/15/25 and
                            // TravelSpeed rises by one to 3/7/13 (7 − 4 = 3, 7 + 6 = 13). Amps,
                            // wire feed, volts, work angle, CTWD and aim are f's.
                            LayerNumber = 1,
                            Process = "GMAW-S",
                            StringerOrWeave = "Stringer",
                            VerticalProgression = "N/A",
                            Class = "ER70S-6",
                            Diameter = ".035",
                            Current = "DCEP",
                            Amps = new DataRangeInt
                            {
                                LowValue = 120,
                                PreferredValue = 150,
                                HighValue = 180
                            },
                            WirefeedSpeed = new DataRangeDouble
                            {
                                LowValue = 223,
                                PreferredValue = 240,
                                HighValue = 257
                            },
                            Volts = new DataRangeDouble
                            {
                                LowValue = 16.7,
                                PreferredValue = 18.5,
                                HighValue = 20.4
                            },
                            WorkAngle = new DataRangeInt
                            {
                                LowValue = 40,
                                PreferredValue = 45,
                                HighValue = 50
                            },
                            TravelAngle = new DataRangeInt
                            {
                                LowValue = 10,
                                PreferredValue = 15,
                                HighValue = 25
                            },
                            CTWD = new DataRangeDouble
                            {
                                LowValue = 0.28,
                                PreferredValue = 0.38,
                                HighValue = 0.48
                            },
                            TravelSpeed = new DataRangeDouble
                            {
                                LowValue = 3.0,
                                PreferredValue = 7.0,
                                HighValue = 13.0
                            },
                            Aim = new DataRangeDouble
                            {
                                LowValue = -0.15,
                                PreferredValue = 0,
                                HighValue = 0.15
                            },

                            DiameterUnits = "inch",
                            WireFeedSpeedUnits = "inchPerMin",
                            TravelSpeedUnits = "inchPerMin",
                            AimUnits = "inch",
                            CTWDUnits = "inch"
                        }
                    }
                };
                // With g queued, seven wire-feed records are in the context, all using GMAW-S with
                // .035 wire and 75% AR / 25% CO2. The next two change both the process and the
                // gas.
                context.Set<WpsEntity>().Add(g);

                // h is the first record here to use 90% AR / 10% CO2 and a 1/8 in. recess for the
                // contact tip setback; FlowRate stays at 35. JointType is Lap with the lap image,
                // as in c and d.
                WpsEntity h = new WpsEntity
                {
                    SortOrder = 8,
                    InformationComplete = true,
                    IsVisibleToStudents = true,
                    AuthorizedBy = "",
                    WpsName = "3/16Lap-2F(P)-GMAW-1",
                    JointType = "Lap",
                    WeldType = "Fillet",
                    Backing = false,
                    BackingMaterial = "N/A",
                    RootOpening = "0.0000",
                    RootOpeningUnits = "inch",
                    RootFaceDimension = "",
                    RootFaceDimensionUnits = "inch",
                    GrooveAngle = "",
                    Thickness = "3/16",
                    ThicknessUnits = "inch",
                    MetalType = "Steel",
                    MaterialSpec = "A1008",
                    SecondaryThickness = "3/16",
                    SecondaryThicknessUnits = "inch",
                    WeldSize = "3/16 in.",
                    GasComposition = "90% AR / 10% CO2",
                    FlowRate = "35",
                    FlowRateUnits = "SCFH",
                    GasCupSize = "5/8 in.",
                    ContactTipSetback = "1/8\" Recess",
                    TestLocation = "Table",
                    Groove = "N/A",
                    Fillet = "2F",
                    PowerSource = "CV",
                    PreHeatTempMin = "When Base Metal is below 32°F [0°C], preheat to a min. of 70°F [20°C].",
                    GeneralComments = "Hobart Quantum Arc 6",
                    WpsJointImageName = "Lap-Joint-WPS.png",

                    ScorePaddingUnits = "inch",
                    TargetScore = 90,
                    TestSetNumber = 5,
                    TestSetRequiredToPass = 3,
                    TestLength = "3.0",
                    TestLengthUnits = "inch",
                    PreScorePaddingWidth = 0.25,
                    PostScorePaddingWidth = 0.25,
                    RealtimeGunFeedbackSim = "Simextra",
                    RealtimeGunFeedbackWeld = "Enabled",
                    FailWhenArcNotDetected = true,

                    WpsLayers = new System.Collections.Generic.List<WpsLayerEntity>
                    {
                        new WpsLayerEntity
                        {
                            // Process is GMAW here, not GMAW-S, and the ranges rise with it. 180 A
                            // ± 20% gives 144 and 216, 375 ± 26 gives 349 and 401 (375 × 0.07 =
                            // 26.25), and 25.5 V ± 10% gives 22.95 and 28.05, written as 23 and
                            // 28.1. CTWD 0.46/0.56/0.66 keeps the ±0.1 spread, and TravelSpeed
                            // 7.5/11.5/17.5 keeps −4/+6.
                            LayerNumber = 1,
                            Process = "GMAW",
                            StringerOrWeave = "Stringer",
                            VerticalProgression = "N/A",
                            Class = "ER70S-6",
                            Diameter = ".035",
                            Current = "DCEP",
                            Amps = new DataRangeInt
                            {
                                LowValue = 144,
                                PreferredValue = 180,
                                HighValue = 216
                            },
                            WirefeedSpeed = new DataRangeDouble
                            {
                                LowValue = 349,
                                PreferredValue = 375,
                                HighValue = 401
                            },
                            Volts = new DataRangeDouble
                            {
                                LowValue = 23,
                                PreferredValue = 25.5,
                                HighValue = 28.1
                            },
                            WorkAngle = new DataRangeInt
                            {
                                LowValue = 35,
                                PreferredValue = 40,
                                HighValue = 45
                            },
                            TravelAngle = new DataRangeInt
                            {
                                LowValue = 10,
                                PreferredValue = 15,
                                HighValue = 25
                            },
                            CTWD = new DataRangeDouble
                            {
                                LowValue = 0.46,
                                PreferredValue = 0.56,
                                HighValue = 0.66
                            },
                            TravelSpeed = new DataRangeDouble
                            {
                                LowValue = 7.5,
                                PreferredValue = 11.5,
                                HighValue = 17.5
                            },                            
                            Aim = new DataRangeDouble
                            {
                                LowValue = -0.15,
                                PreferredValue = 0,
                                HighValue = 0.15
                            },

                            DiameterUnits = "inch",
                            WireFeedSpeedUnits = "inchPerMin",
                            TravelSpeedUnits = "inchPerMin",
                            AimUnits = "inch",
                            CTWDUnits = "inch"
                        }
                    }
                };
                // h is the only lap record in this block with Process GMAW; c and d use GMAW-S and
                // k uses FCAW-G.
                context.Set<WpsEntity>().Add(h);

                // i uses h's gas and recess setting on a tee joint. Apart from those two fields,
                // SortOrder and WpsName, its header matches f and g.
                WpsEntity i = new WpsEntity
                {
                    SortOrder = 9,
                    InformationComplete = true,
                    IsVisibleToStudents = true,
                    AuthorizedBy = "",
                    WpsName = "3/16T-2F(P)-GMAW-1",
                    JointType = "Tee",
                    WeldType = "Fillet",
                    Backing = false,
                    BackingMaterial = "N/A",
                    RootOpening = "0.0000",
                    RootOpeningUnits = "inch",
                    RootFaceDimension = "",
                    RootFaceDimensionUnits = "inch",
                    GrooveAngle = "",
                    Thickness = "3/16",
                    ThicknessUnits = "inch",
                    MetalType = "Steel",
                    MaterialSpec = "A1008",
                    SecondaryThickness = "3/16",
                    SecondaryThicknessUnits = "inch",
                    WeldSize = "3/16 in.",
                    GasComposition = "90% AR / 10% CO2",
                    FlowRate = "35",
                    FlowRateUnits = "SCFH",
                    GasCupSize = "5/8 in.",
                    ContactTipSetback = "1/8\" Recess",
                    TestLocation = "Table",
                    Groove = "N/A",
                    Fillet = "2F",
                    PowerSource = "CV",
                    PreHeatTempMin = "When Base Metal is below 32°F [0°C], preheat to a min. of 70°F [20°C].",
                    GeneralComments = "Hobart Quantum Arc 6",
                    WpsJointImageName = "T-Joint-WPS.png",

                    ScorePaddingUnits = "inch",
                    TargetScore = 90,
                    TestSetNumber = 5,
                    TestSetRequiredToPass = 3,
                    TestLength = "3.0",
                    TestLengthUnits = "inch",
                    PreScorePaddingWidth = 0.25,
                    PostScorePaddingWidth = 0.25,
                    RealtimeGunFeedbackSim = "Simextra",
                    RealtimeGunFeedbackWeld = "Enabled",
                    FailWhenArcNotDetected = true,

                    WpsLayers = new System.Collections.Generic.List<WpsLayerEntity>
                    {
                        new WpsLayerEntity
                        {
                            // i is the only record in this block with .045 wire; every other
                            // wire-feed layer uses .035 or .052. Amps 245 ± 20% gives 196 and 294,
                            // and wire feed 310 ± 22 (310 × 0.07 = 21.7) gives 288 and 332; volts
                            // are h's. CTWD 0.65/0.75/0.85 and TravelSpeed 15/19/25 are the
                            // longest and fastest among the GMAW and GMAW-S layers here.
                            // TravelAngle 17/25/32 sits 8 below and 7 above.
                            LayerNumber = 1,
                            Process = "GMAW",
                            StringerOrWeave = "Stringer",
                            VerticalProgression = "N/A",
                            Class = "ER70S-6",
                            Diameter = ".045",
                            Current = "DCEP",
                            Amps = new DataRangeInt
                            {
                                LowValue = 196,
                                PreferredValue = 245,
                                HighValue = 294
                            },
                            WirefeedSpeed = new DataRangeDouble
                            {
                                LowValue = 288,
                                PreferredValue = 310,
                                HighValue = 332
                            },
                            Volts = new DataRangeDouble
                            {
                                LowValue = 23,
                                PreferredValue = 25.5,
                                HighValue = 28.1
                            },
                            WorkAngle = new DataRangeInt
                            {
                                LowValue = 40,
                                PreferredValue = 45,
                                HighValue = 50
                            },
                            TravelAngle = new DataRangeInt
                            {
                                LowValue = 17,
                                PreferredValue = 25,
                                HighValue = 32
                            },
                            CTWD = new DataRangeDouble
                            {
                                LowValue = 0.65,
                                PreferredValue = 0.75,
                                HighValue = 0.85
                            },
                            TravelSpeed = new DataRangeDouble
                            {
                                LowValue = 15.0,
                                PreferredValue = 19.0,
                                HighValue = 25.0
                            },
                            Aim = new DataRangeDouble
                            {
                                LowValue = -0.15,
                                PreferredValue = 0,
                                HighValue = 0.15
                            },

                            DiameterUnits = "inch",
                            WireFeedSpeedUnits = "inchPerMin",
                            TravelSpeedUnits = "inchPerMin",
                            AimUnits = "inch",
                            CTWDUnits = "inch"
                        }
                    }
                };
                // i closes the run of GMAW-process records. j and k that follow use FCAW-G with
                // class E71T-1M.
                context.Set<WpsEntity>().Add(i);

                // j goes back to 75% AR / 25% CO2 but keeps the recess setting of h and i, and its
                // GeneralComments text differs from the records before it. The rest of the header
                // matches f.
                WpsEntity j = new WpsEntity
                {
                    SortOrder = 10,
                    InformationComplete = true,
                    IsVisibleToStudents = true,
                    AuthorizedBy = "",
                    WpsName = "3/16T-2F(D)-FCAWG-1",
                    JointType = "Tee",
                    WeldType = "Fillet",
                    Backing = false,
                    BackingMaterial = "N/A",
                    RootOpening = "0.0000",
                    RootOpeningUnits = "inch",
                    RootFaceDimension = "",
                    RootFaceDimensionUnits = "inch",
                    GrooveAngle = "",
                    Thickness = "3/16",
                    ThicknessUnits = "inch",
                    MetalType = "Steel",
                    MaterialSpec = "A1008",
                    SecondaryThickness = "3/16",
                    SecondaryThicknessUnits = "inch",
                    WeldSize = "3/16 in.",
                    GasComposition = "75% AR / 25% CO2",
                    FlowRate = "35",
                    FlowRateUnits = "SCFH",
                    GasCupSize = "5/8 in.",
                    ContactTipSetback = "1/8\" Recess",
                    TestLocation = "Table",
                    Groove = "N/A",
                    Fillet = "2F",
                    PowerSource = "CV",
                    PreHeatTempMin = "When Base Metal is below 32°F [0°C], preheat to a min. of 70°F [20°C].",
                    GeneralComments = "Hobart ExcelArc 71",
                    WpsJointImageName = "T-Joint-WPS.png",

                    ScorePaddingUnits = "inch",
                    TargetScore = 90,
                    TestSetNumber = 5,
                    TestSetRequiredToPass = 3,
                    TestLength = "3.0",
                    TestLengthUnits = "inch",
                    PreScorePaddingWidth = 0.25,
                    PostScorePaddingWidth = 0.25,
                    RealtimeGunFeedbackSim = "Simextra",
                    RealtimeGunFeedbackWeld = "Enabled",
                    FailWhenArcNotDetected = true,

                    WpsLayers = new System.Collections.Generic.List<WpsLayerEntity>
                    {
                        new WpsLayerEntity
                        {
                            // Process FCAW-G, Class E71T-1M and .052 wire appear only in j and k.
                            // Amps 275 ± 20% gives 220 and 330, wire feed 275 ± 19 (275 × 0.07 =
                            // 19.25) gives 256 and 294, and 26 V ± 10% gives 23.4 and 28.6. CTWD
                            // 0.43/0.53/0.75 sits 0.10 below and 0.22 above its preferred value,
                            // where the GMAW records keep ±0.1. TravelAngle −35/−27/−20 sits 8
                            // below and 7 above.
                            LayerNumber = 1,
                            Process = "FCAW-G",
                            StringerOrWeave = "Stringer",
                            VerticalProgression = "N/A",
                            Class = "E71T-1M",
                            Diameter = ".052",
                            Current = "DCEP",
                            Amps = new DataRangeInt
                            {
                                LowValue = 220,
                                PreferredValue = 275,
                                HighValue = 330
                            },
                            WirefeedSpeed = new DataRangeDouble
                            {
                                LowValue = 256,
                                PreferredValue = 275,
                                HighValue = 294
                            },
                            Volts = new DataRangeDouble
                            {
                                LowValue = 23.4,
                                PreferredValue = 26,
                                HighValue = 28.6
                            },
                            WorkAngle = new DataRangeInt
                            {
                                LowValue = 40,
                                PreferredValue = 45,
                                HighValue = 50
                            },
                            TravelAngle = new DataRangeInt
                            {
                                LowValue = -35,
                                PreferredValue = -27,
                                HighValue = -20
                            },
                            CTWD = new DataRangeDouble
                            {
                                LowValue = 0.43,
                                PreferredValue = 0.53,
                                HighValue = 0.75
                            },
                            TravelSpeed = new DataRangeDouble
                            {
                                LowValue = 14.5,
                                PreferredValue = 18.5,
                                HighValue = 24.5
                            },                            
                            Aim = new DataRangeDouble
                            {
                                LowValue = -0.15,
                                PreferredValue = 0,
                                HighValue = 0.15
                            },

                            DiameterUnits = "inch",
                            WireFeedSpeedUnits = "inchPerMin",
                            TravelSpeedUnits = "inchPerMin",
                            AimUnits = "inch",
                            CTWDUnits = "inch"
                        }
                    }
                };
                // j is the first of the two FCAW-G records; both carry a single layer and the
                // table test location.
                context.Set<WpsEntity>().Add(j);

                // k is j on a lap joint: JointType Lap and the lap image, with every other header
                // field as in j.
                WpsEntity k = new WpsEntity
                {
                    SortOrder = 11,
                    InformationComplete = true,
                    IsVisibleToStudents = true,
                    AuthorizedBy = "",
                    WpsName = "3/16Lap-2F(D)-FCAWG-1",
                    JointType = "Lap",
                    WeldType = "Fillet",
                    Backing = false,
                    BackingMaterial = "N/A",
                    RootOpening = "0.0000",
                    RootOpeningUnits = "inch",
                    RootFaceDimension = "",
                    RootFaceDimensionUnits = "inch",
                    GrooveAngle = "",
                    Thickness = "3/16",
                    ThicknessUnits = "inch",
                    MetalType = "Steel",
                    MaterialSpec = "A1008",
                    SecondaryThickness = "3/16",
                    SecondaryThicknessUnits = "inch",
                    WeldSize = "3/16 in.",
                    GasComposition = "75% AR / 25% CO2",
                    FlowRate = "35",
                    FlowRateUnits = "SCFH",
                    GasCupSize = "5/8 in.",
                    ContactTipSetback = "1/8\" Recess",
                    TestLocation = "Table",
                    Groove = "N/A",
                    Fillet = "2F",
                    PowerSource = "CV",
                    PreHeatTempMin = "When Base Metal is below 32°F [0°C], preheat to a min. of 70°F [20°C].",
                    GeneralComments = "Hobart ExcelArc 71",
                    WpsJointImageName = "Lap-Joint-WPS.png",

                    ScorePaddingUnits = "inch",
                    TargetScore = 90,
                    TestSetNumber = 5,
                    TestSetRequiredToPass = 3,
                    TestLength = "3.0",
                    TestLengthUnits = "inch",
                    PreScorePaddingWidth = 0.25,
                    PostScorePaddingWidth = 0.25,
                    RealtimeGunFeedbackSim = "Simextra",
                    RealtimeGunFeedbackWeld = "Enabled",
                    FailWhenArcNotDetected = true,

                    WpsLayers = new System.Collections.Generic.List<WpsLayerEntity>
                    {
                        new WpsLayerEntity
                        {
                            // Against j, amps rise to 280 ± 20% (224 and 336), and the preferred
                            // travel angle moves from −27 to −30 within the same −35 to −20
                            // bounds. CTWD moves up 0.01 to 0.44/0.54 with the same 0.75 top, and
                            // TravelSpeed drops to 9.5/13.5/19.5. Wire feed, volts, work angle and
                            // aim are j's.
                            LayerNumber = 1,
                            Process = "FCAW-G",
                            StringerOrWeave = "Stringer",
                            VerticalProgression = "N/A",
                            Class = "E71T-1M",
                            Diameter = ".052",
                            Current = "DCEP",
                            Amps = new DataRangeInt
                            {
                                LowValue = 224,
                                PreferredValue = 280,
                                HighValue = 336
                            },
                            WirefeedSpeed = new DataRangeDouble
                            {
                                LowValue = 256,
                                PreferredValue = 275,
                                HighValue = 294
                            },
                            Volts = new DataRangeDouble
                            {
                                LowValue = 23.4,
                                PreferredValue = 26,
                                HighValue = 28.6
                            },
                            WorkAngle = new DataRangeInt
                            {
                                LowValue = 40,
                                PreferredValue = 45,
                                HighValue = 50
                            },
                            TravelAngle = new DataRangeInt
                            {
                                LowValue = -35,
                                PreferredValue = -30,
                                HighValue = -20
                            },
                            CTWD = new DataRangeDouble
                            {
                                LowValue = 0.44,
                                PreferredValue = 0.54,
                                HighValue = 0.75
                            },
                            TravelSpeed = new DataRangeDouble
                            {
                                LowValue = 9.5,
                                PreferredValue = 13.5,
                                HighValue = 19.5
                            },
                            Aim = new DataRangeDouble
                            {
                                LowValue = -0.15,
                                PreferredValue = 0,
                                HighValue = 0.15
                            },

                            DiameterUnits = "inch",
                            WireFeedSpeedUnits = "inchPerMin",
                            TravelSpeedUnits = "inchPerMin",
                            AimUnits = "inch",
                            CTWDUnits = "inch"
                        }
                    }
                };
                // k is the last single-layer table record; l and m that follow carry four layers
                // each.
                context.Set<WpsEntity>().Add(k);

                // l is the first multi-layer groove record: a Single-V butt joint in 3/8 in. plate
                // with Backing set to true, RootOpening written as the fraction 1/4,
                // RootFaceDimension 0 and GrooveAngle 45. The earlier records leave
                // RootFaceDimension and GrooveAngle as empty strings. GeneralComments is empty
                // here, and the joint image is V4Pass.png.
                WpsEntity l = new WpsEntity
                {
                    SortOrder = 12,
                    InformationComplete = true,
                    IsVisibleToStudents = true,
                    AuthorizedBy = "",
                    WpsName = "3/8V-1G(P)-GMAWS-4",
                    JointType = "Butt",
                    WeldType = "Single-V",
                    Backing = true,
                    BackingMaterial = "N/A",
                    RootOpening = "1/4",
                    RootOpeningUnits = "inch",
                    RootFaceDimension = "0",
                    RootFaceDimensionUnits = "inch",
                    GrooveAngle = "45",
                    Thickness = "3/8",
                    ThicknessUnits = "inch",
                    MetalType = "Steel",
                    MaterialSpec = "A1008",
                    SecondaryThickness = "3/8",
                    SecondaryThicknessUnits = "inch",
                    WeldSize = "1/2 in.",
                    GasComposition = "75% AR / 25% CO2",
                    FlowRate = "35",
                    FlowRateUnits = "SCFH",
                    GasCupSize = "5/8 in.",
                    ContactTipSetback = "1/8\" Extension",
                    TestLocation = "Table",
                    Groove = "1G",
                    Fillet = "N/A",
                    PowerSource = "CV",
                    PreHeatTempMin = "When Base Metal is below 32°F [0°C], preheat to a min. of 70°F [20°C].",
                    GeneralComments = "",
                    WpsJointImageName = "V4Pass.png",

                    ScorePaddingUnits = "inch",
                    TargetScore = 90,
                    TestSetNumber = 5,
                    TestSetRequiredToPass = 3,
                    TestLength = "3.0",
                    TestLengthUnits = "inch",
                    PreScorePaddingWidth = 0.25,
                    PostScorePaddingWidth = 0.25,
                    RealtimeGunFeedbackSim = "Simextra",
                    RealtimeGunFeedbackWeld = "Enabled",
                    FailWhenArcNotDetected = true,

                    WpsLayers = new System.Collections.Generic.List<WpsLayerEntity>
                    {
                        new WpsLayerEntity
                        {
                            // The four layers of l are identical except for LayerNumber and Aim,
                            // whose range widens by 0.05 inch per layer: ±0.15, ±0.20, ±0.25 and
                            // ±0.30 for layers 1 to 4. Amps here are a flat ±20 around 135 (115
                            // and 155) instead of the ±20% of the single-layer records. Volts are
                            // ±15% of 18.4 (18.4 × 0.15 = 2.76, written as 15.6 and 21.2). Wire
                            // feed keeps the 7% rule: 240 ± 17.
                            LayerNumber = 1,
                            Process = "GMAW-S",
                            StringerOrWeave = "Weave",
                            VerticalProgression = "N/A",
                            Class = "ER70S-6",
                            Diameter = ".035",
                            Current = "DCEP",
                            Amps = new DataRangeInt
                            {
                                LowValue = 115,
                                PreferredValue = 135,
                                HighValue = 155
                            },
                            WirefeedSpeed = new DataRangeDouble
                            {
                                LowValue = 223,
                                PreferredValue = 240,
                                HighValue = 257
                            },
                            Volts = new DataRangeDouble
                            {
                                LowValue = 15.6,
                                PreferredValue = 18.4,
                                HighValue = 21.2
                            },
                            WorkAngle = new DataRangeInt
                            {
                                LowValue = -15,
                                PreferredValue = 0,
                                HighValue = 15
                            },
                            TravelAngle = new DataRangeInt
                            {
                                LowValue = 0,
                                PreferredValue = 15,
                                HighValue = 30
                            },
                            CTWD = new DataRangeDouble
                            {
                                LowValue = 0.25,
                                PreferredValue = 0.375,
                                HighValue = 0.55
                            },
                            TravelSpeed = new DataRangeDouble
                            {
                                LowValue = 2.5,
                                PreferredValue = 5.0,
                                HighValue = 7.5
                            },
                            Aim = new DataRangeDouble
                            {
                                LowValue = -0.15,
                                PreferredValue = 0,
                                HighValue = 0.15
                            },

                            DiameterUnits = "inch",
                            WireFeedSpeedUnits = "inchPerMin",
                            TravelSpeedUnits = "inchPerMin",
                            AimUnits = "inch",
                            CTWDUnits = "inch"
                        },
                        new WpsLayerEntity
                        {
                            LayerNumber = 2,
                            Process = "GMAW-S",
                            StringerOrWeave = "Weave",
                            VerticalProgression = "N/A",
                            Class = "ER70S-6",
                            Diameter = ".035",
                            Current = "DCEP",
                            Amps = new DataRangeInt
                            {
                                LowValue = 115,
                                PreferredValue = 135,
                                HighValue = 155
                            },
                            WirefeedSpeed = new DataRangeDouble
                            {
                                LowValue = 223,
                                PreferredValue = 240,
                                HighValue = 257
                            },
                            Volts = new DataRangeDouble
                            {
                                LowValue = 15.6,
                                PreferredValue = 18.4,
                                HighValue = 21.2
                            },
                            WorkAngle = new DataRangeInt
                            {
                                LowValue = -15,
                                PreferredValue = 0,
                                HighValue = 15
                            },
                            TravelAngle = new DataRangeInt
                            {
                                LowValue = 0,
                                PreferredValue = 15,
                                HighValue = 30
                            },
                            CTWD = new DataRangeDouble
                            {
                                LowValue = 0.25,
                                PreferredValue = 0.375,
                                HighValue = 0.55
                            },
                            TravelSpeed = new DataRangeDouble
                            {
                                LowValue = 2.5,
                                PreferredValue = 5.0,
                                HighValue = 7.5
                            },
                            Aim = new DataRangeDouble
                            {
                                LowValue = -0.20,
                                PreferredValue = 0,
                                HighValue = 0.2
                            },

                            DiameterUnits = "inch",
                            WireFeedSpeedUnits = "inchPerMin",
                            TravelSpeedUnits = "inchPerMin",
                            AimUnits = "inch",
                            CTWDUnits = "inch"
                        },
                        new WpsLayerEntity
                        {
                            LayerNumber = 3,
                            Process = "GMAW-S",
                            StringerOrWeave = "Weave",
                            VerticalProgression = "N/A",
                            Class = "ER70S-6",
                            Diameter = ".035",
                            Current = "DCEP",
                            Amps = new DataRangeInt
                            {
                                LowValue = 115,
                                PreferredValue = 135,
                                HighValue = 155
                            },
                            WirefeedSpeed = new DataRangeDouble
                            {
                                LowValue = 223,
                                PreferredValue = 240,
                                HighValue = 257
                            },
                            Volts = new DataRangeDouble
                            {
                                LowValue = 15.6,
                                PreferredValue = 18.4,
                                HighValue = 21.2
                            },
                            WorkAngle = new DataRangeInt
                            {
                                LowValue = -15,
                                PreferredValue = 0,
                                HighValue = 15
                            },
                            TravelAngle = new DataRangeInt
                            {
                                LowValue = 0,
                                PreferredValue = 15,
                                HighValue = 30
                            },
                            CTWD = new DataRangeDouble
                            {
                                LowValue = 0.25,
                                PreferredValue = 0.375,
                                HighValue = 0.55
                            },
                            TravelSpeed = new DataRangeDouble
                            {
                                LowValue = 2.5,
                                PreferredValue = 5.0,
                                HighValue = 7.5
                            },
                            Aim = new DataRangeDouble
                            {
                                LowValue = -0.25,
                                PreferredValue = 0,
                                HighValue = 0.25
                            },

                            DiameterUnits = "inch",
                            WireFeedSpeedUnits = "inchPerMin",
                            TravelSpeedUnits = "inchPerMin",
                            AimUnits = "inch",
                            CTWDUnits = "inch"
                        },
                        new WpsLayerEntity
                        {
                            LayerNumber = 4,
                            Process = "GMAW-S",
                            StringerOrWeave = "Weave",
                            VerticalProgression = "N/A",
                            Class = "ER70S-6",
                            Diameter = ".035",
                            Current = "DCEP",
                            Amps = new DataRangeInt
                            {
                                LowValue = 115,
                                PreferredValue = 135,
                                HighValue = 155
                            },
                            WirefeedSpeed = new DataRangeDouble
                            {
                                LowValue = 223,
                                PreferredValue = 240,
                                HighValue = 257
                            },
                            Volts = new DataRangeDouble
                            {
                                LowValue = 15.6,
                                PreferredValue = 18.4,
                                HighValue = 21.2
                            },
                            WorkAngle = new DataRangeInt
                            {
                                LowValue = -15,
                                PreferredValue = 0,
                                HighValue = 15
                            },
                            TravelAngle = new DataRangeInt
                            {
                                LowValue = 0,
                                PreferredValue = 15,
                                HighValue = 30
                            },
                            CTWD = new DataRangeDouble
                            {
                                LowValue = 0.25,
                                PreferredValue = 0.375,
                                HighValue = 0.55
                            },
                            TravelSpeed = new DataRangeDouble
                            {
                                LowValue = 2.5,
                                PreferredValue = 5.0,
                                HighValue = 7.5
                            },
                            Aim = new DataRangeDouble
                            {
                                LowValue = -0.30,
                                PreferredValue = 0,
                                HighValue = 0.30
                            },

                            DiameterUnits = "inch",
                            WireFeedSpeedUnits = "inchPerMin",
                            TravelSpeedUnits = "inchPerMin",
                            AimUnits = "inch",
                            CTWDUnits = "inch"
                        }
                    }
                };
                // The whole four-layer list goes in with this single Add. LayerNumber is typed on
                // each layer and is not tied to the layer's position in the list, so reordering
                // the list leaves the numbers as written.
                context.Set<WpsEntity>().Add(l);

                // m is l with WeldType Single-Bevel and the Bevel4Pass.png image. Every other
                // header field, including Backing, RootOpening, RootFaceDimension and GrooveAngle,
                // is the same as in l.
                WpsEntity m = new WpsEntity
                {
                    SortOrder = 13,
                    InformationComplete = true,
                    IsVisibleToStudents = true,
                    AuthorizedBy = "",
                    WpsName = "3/8Bevel-1G(P)-GMAWS-4",
                    JointType = "Butt",
                    WeldType = "Single-Bevel",
                    Backing = true,
                    BackingMaterial = "N/A",
                    RootOpening = "1/4",
                    RootOpeningUnits = "inch",
                    RootFaceDimension = "0",
                    RootFaceDimensionUnits = "inch",
                    GrooveAngle = "45",
                    Thickness = "3/8",
                    ThicknessUnits = "inch",
                    MetalType = "Steel",
                    MaterialSpec = "A1008",
                    SecondaryThickness = "3/8",
                    SecondaryThicknessUnits = "inch",
                    WeldSize = "1/2 in.",
                    GasComposition = "75% AR / 25% CO2",
                    FlowRate = "35",
                    FlowRateUnits = "SCFH",
                    GasCupSize = "5/8 in.",
                    ContactTipSetback = "1/8\" Extension",
                    TestLocation = "Table",
                    Groove = "1G",
                    Fillet = "N/A",
                    PowerSource = "CV",
                    PreHeatTempMin = "When Base Metal is below 32°F [0°C], preheat to a min. of 70°F [20°C].",
                    GeneralComments = "",
                    WpsJointImageName = "Bevel4Pass.png",

                    ScorePaddingUnits = "inch",
                    TargetScore = 90,
                    TestSetNumber = 5,
                    TestSetRequiredToPass = 3,
                    TestLength = "3.0",
                    TestLengthUnits = "inch",
                    PreScorePaddingWidth = 0.25,
                    PostScorePaddingWidth = 0.25,
                    RealtimeGunFeedbackSim = "Simextra",
                    RealtimeGunFeedbackWeld = "Enabled",
                    FailWhenArcNotDetected = true,

                    WpsLayers = new System.Collections.Generic.List<WpsLayerEntity>
                    {
                        new WpsLayerEntity
                        {
                            // m's layers follow l's pattern with three changes. TravelSpeed is
                            // 2/6/10 (±4) in all four layers instead of 2.5/5/7.5. WorkAngle is
                            // 0/15/30 in layers 1 and 2 but −15/0/15 in layers 3 and 4. Layer 1
                            // alone has the longer CTWD 0.375/0.50/0.65. Aim widens from ±0.15 to
                            // ±0.30 across the four layers, just as in l.
                            LayerNumber = 1,
                            Process = "GMAW-S",
                            StringerOrWeave = "Weave",
                            VerticalProgression = "N/A",
                            Class = "ER70S-6",
                            Diameter = ".035",
                            Current = "DCEP",
                            Amps = new DataRangeInt
                            {
                                LowValue = 115,
                                PreferredValue = 135,
                                HighValue = 155
                            },
                            WirefeedSpeed = new DataRangeDouble
                            {
                                LowValue = 223,
                                PreferredValue = 240,
                                HighValue = 257
                            },
                            Volts = new DataRangeDouble
                            {
                                LowValue = 15.6,
                                PreferredValue = 18.4,
                                HighValue = 21.2
                            },
                            WorkAngle = new DataRangeInt
                            {
                                LowValue = 0,
                                PreferredValue = 15,
                                HighValue = 30
                            },
                            TravelAngle = new DataRangeInt
                            {
                                LowValue = 0,
                                PreferredValue = 15,
                                HighValue = 30
                            },
                            CTWD = new DataRangeDouble
                            {
                                LowValue = 0.375,
                                PreferredValue = 0.50,
                                HighValue = 0.65
                            },
                            TravelSpeed = new DataRangeDouble
                            {
                                LowValue = 2.0,
                                PreferredValue = 6.0,
                                HighValue = 10.0
                            },
                            Aim = new DataRangeDouble
                            {
                                LowValue = -0.15,
                                PreferredValue = 0,
                                HighValue = 0.15
                            },

                            DiameterUnits = "inch",
                            WireFeedSpeedUnits = "inchPerMin",
                            TravelSpeedUnits = "inchPerMin",
                            AimUnits = "inch",
                            CTWDUnits = "inch"
                        },
                        new WpsLayerEntity
                        {
                            LayerNumber = 2,
                            Process = "GMAW-S",
                            StringerOrWeave = "Weave",
                            VerticalProgression = "N/A",
                            Class = "ER70S-6",
                            Diameter = ".035",
                            Current = "DCEP",
                            Amps = new DataRangeInt
                            {
                                LowValue = 115,
                                PreferredValue = 135,
                                HighValue = 155
                            },
                            WirefeedSpeed = new DataRangeDouble
                            {
                                LowValue = 223,
                                PreferredValue = 240,
                                HighValue = 257
                            },
                            Volts = new DataRangeDouble
                            {
                                LowValue = 15.6,
                                PreferredValue = 18.4,
                                HighValue = 21.2
                            },
                            WorkAngle = new DataRangeInt
                            {
                                LowValue = 0,
                                PreferredValue = 15,
                                HighValue = 30
                            },
                            TravelAngle = new DataRangeInt
                            {
                                LowValue = 0,
                                PreferredValue = 15,
                                HighValue = 30
                            },
                            CTWD = new DataRangeDouble
                            {
                                LowValue = 0.25,
                                PreferredValue = 0.375,
                                HighValue = 0.55
                            },
                            TravelSpeed = new DataRangeDouble
                            {
                                LowValue = 2.0,
                                PreferredValue = 6.0,
                                HighValue = 10.0
                            },
                            Aim = new DataRangeDouble
                            {
                                LowValue = -0.20,
                                PreferredValue = 0,
                                HighValue = 0.2
                            },

                            DiameterUnits = "inch",
                            WireFeedSpeedUnits = "inchPerMin",
                            TravelSpeedUnits = "inchPerMin",
                            AimUnits = "inch",
                            CTWDUnits = "inch"
                        },
                        new WpsLayerEntity
                        {
                            LayerNumber = 3,
                            Process = "GMAW-S",
                            StringerOrWeave = "Weave",
                            VerticalProgression = "N/A",
                            Class = "ER70S-6",
                            Diameter = ".035",
                            Current = "DCEP",
                            Amps = new DataRangeInt
                            {
                                LowValue = 115,
                                PreferredValue = 135,
                                HighValue = 155
                            },
                            WirefeedSpeed = new DataRangeDouble
                            {
                                LowValue = 223,
                                PreferredValue = 240,
                                HighValue = 257
                            },
                            Volts = new DataRangeDouble
                            {
                                LowValue = 15.6,
                                PreferredValue = 18.4,
                                HighValue = 21.2
                            },
                            WorkAngle = new DataRangeInt
                            {
                                LowValue = -15,
                                PreferredValue = 0,
                                HighValue = 15
                            },
                            TravelAngle = new DataRangeInt
                            {
                                LowValue = 0,
                                PreferredValue = 15,
                                HighValue = 30
                            },
                            CTWD = new DataRangeDouble
                            {
                                LowValue = 0.25,
                                PreferredValue = 0.375,
                                HighValue = 0.55
                            },
                            TravelSpeed = new DataRangeDouble
                            {
                                LowValue = 2.0,
                                PreferredValue = 6.0,
                                HighValue = 10.0
                            },
                            Aim = new DataRangeDouble
                            {
                                LowValue = -0.25,
                                PreferredValue = 0,
                                HighValue = 0.25
                            },

                            DiameterUnits = "inch",
                            WireFeedSpeedUnits = "inchPerMin",
                            TravelSpeedUnits = "inchPerMin",
                            AimUnits = "inch",
                            CTWDUnits = "inch"
                        },
                        new WpsLayerEntity
                        {
                            LayerNumber = 4,
                            Process = "GMAW-S",
                            StringerOrWeave = "Weave",
                            VerticalProgression = "N/A",
                            Class = "ER70S-6",
                            Diameter = ".035",
                            Current = "DCEP",
                            Amps = new DataRangeInt
                            {
                                LowValue = 115,
                                PreferredValue = 135,
                                HighValue = 155
                            },
                            WirefeedSpeed = new DataRangeDouble
                            {
                                LowValue = 223,
                                PreferredValue = 240,
                                HighValue = 257
                            },
                            Volts = new DataRangeDouble
                            {
                                LowValue = 15.6,
                                PreferredValue = 18.4,
                                HighValue = 21.2
                            },
                            WorkAngle = new DataRangeInt
                            {
                                LowValue = -15,
                                PreferredValue = 0,
                                HighValue = 15
                            },
                            TravelAngle = new DataRangeInt
                            {
                                LowValue = 0,
                                PreferredValue = 15,
                                HighValue = 30
                            },
                            CTWD = new DataRangeDouble
                            {
                                LowValue = 0.25,
                                PreferredValue = 0.375,
                                HighValue = 0.55
                            },
                            TravelSpeed = new DataRangeDouble
                            {
                                LowValue = 2.0,
                                PreferredValue = 6.0,
                                HighValue = 10.0
                            },
                            Aim = new DataRangeDouble
                            {
                                LowValue = -0.30,
                                PreferredValue = 0,
                                HighValue = 0.30
                            },

                            DiameterUnits = "inch",
                            WireFeedSpeedUnits = "inchPerMin",
                            TravelSpeedUnits = "inchPerMin",
                            AimUnits = "inch",
                            CTWDUnits = "inch"
                        }
                    }
                };
                // m is the last 3/8 in. record before u; n and o go back to 1/8 in. tee joints,
                // with three layers each.
                context.Set<WpsEntity>().Add(m);

                // n is a's header with WeldSize raised from 1/8 in. to 1/4 in. and the image
                // T-Joint-MultiPass-WPS.png, apart from its own SortOrder and WpsName. Thickness
                // and SecondaryThickness stay at 1/8 in.
                WpsEntity n = new WpsEntity
                {
                    SortOrder = 14,
                    InformationComplete = true,
                    IsVisibleToStudents = true,
                    AuthorizedBy = "",
                    WpsName = "1/8T-2F(D)-GMAWS-3",
                    JointType = "Tee",
                    WeldType = "Fillet",
                    Backing = false,
                    BackingMaterial = "N/A",
                    RootOpening = "0.0000",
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
                    WeldSize = "1/4 in.",
                    GasComposition = "75% AR / 25% CO2",
                    FlowRate = "35",
                    FlowRateUnits = "SCFH",
                    GasCupSize = "5/8 in.",
                    ContactTipSetback = "1/8\" Extension",
                    TestLocation = "Table",
                    Groove = "N/A",
                    Fillet = "2F",
                    PowerSource = "CV",
                    PreHeatTempMin = "When Base Metal is below 32°F [0°C], preheat to a min. of 70°F [20°C].",
                    GeneralComments = "Hobart Quantum Arc 6",
                    WpsJointImageName = "T-Joint-MultiPass-WPS.png",

                    ScorePaddingUnits = "inch",
                    TargetScore = 90,
                    TestSetNumber = 5,
                    TestSetRequiredToPass = 3,
                    TestLength = "3.0",
                    TestLengthUnits = "inch",
                    PreScorePaddingWidth = 0.25,
                    PostScorePaddingWidth = 0.25,
                    RealtimeGunFeedbackSim = "Simextra",
                    RealtimeGunFeedbackWeld = "Enabled",
                    FailWhenArcNotDetected = true,

                    WpsLayers = new System.Collections.Generic.List<WpsLayerEntity>
                    {
                        new WpsLayerEntity
                        {
                            // n's three layers are all Stringer and differ only in WorkAngle:
                            // layer 1 uses 40/45/50, layer 2 30/35/40 and layer 3 50/55/60, each
                            // ±5. Otherwise the layer values equal a's, except TravelSpeed, which
                            // has a preferred value of 10 instead of 9 and a spread of ±5 instead
                            // of −4/+6.
                            LayerNumber = 1,
                            Process = "GMAW-S",
                            StringerOrWeave = "Stringer",
                            VerticalProgression = "N/A",
                            Class = "ER70S-6",
                            Diameter = ".035",
                            Current = "DCEP",
                            Amps = new DataRangeInt
                            {
                                LowValue = 112,
                                PreferredValue = 140,
                                HighValue = 168
                            },
                            WirefeedSpeed = new DataRangeDouble
                            {
                                LowValue = 205,
                                PreferredValue = 220,
                                HighValue = 235
                            },
                            Volts = new DataRangeDouble
                            {
                                LowValue = 16.7,
                                PreferredValue = 18.5,
                                HighValue = 20.4
                            },
                            WorkAngle = new DataRangeInt
                            {
                                LowValue = 40,
                                PreferredValue = 45,
                                HighValue = 50
                            },
                            TravelAngle = new DataRangeInt
                            {
                                LowValue = -30,
                                PreferredValue = -20,
                                HighValue = -15
                            },
                            CTWD = new DataRangeDouble
                            {
                                LowValue = 0.28,
                                PreferredValue = 0.38,
                                HighValue = 0.48
                            },
                            TravelSpeed = new DataRangeDouble
                            {
                                LowValue = 5.0,
                                PreferredValue = 10.0,
                                HighValue = 15.0
                            },
                            Aim = new DataRangeDouble
                            {
                                LowValue = -0.15,
                                PreferredValue = 0,
                                HighValue = 0.15
                            },

                            DiameterUnits = "inch",
                            WireFeedSpeedUnits = "inchPerMin",
                            TravelSpeedUnits = "inchPerMin",
                            AimUnits = "inch",
                            CTWDUnits = "inch"
                        },
                        new WpsLayerEntity
                        {
                            LayerNumber = 2,
                            Process = "GMAW-S",
                            StringerOrWeave = "Stringer",
                            VerticalProgression = "N/A",
                            Class = "ER70S-6",
                            Diameter = ".035",
                            Current = "DCEP",
                            Amps = new DataRangeInt
                            {
                                LowValue = 112,
                                PreferredValue = 140,
                                HighValue = 168
                            },
                            WirefeedSpeed = new DataRangeDouble
                            {
                                LowValue = 205,
                                PreferredValue = 220,
                                HighValue = 235
                            },
                            Volts = new DataRangeDouble
                            {
                                LowValue = 16.7,
                                PreferredValue = 18.5,
                                HighValue = 20.4
                            },
                            WorkAngle = new DataRangeInt
                            {
                                LowValue = 30,
                                PreferredValue = 35,
                                HighValue = 40
                            },
                            TravelAngle = new DataRangeInt
                            {
                                LowValue = -30,
                                PreferredValue = -20,
                                HighValue = -15
                            },
                            CTWD = new DataRangeDouble
                            {
                                LowValue = 0.28,
                                PreferredValue = 0.38,
                                HighValue = 0.48
                            },
                            TravelSpeed = new DataRangeDouble
                            {
                                LowValue = 5.0,
                                PreferredValue = 10.0,
                                HighValue = 15.0
                            },
                            Aim = new DataRangeDouble
                            {
                                LowValue = -0.15,
                                PreferredValue = 0,
                                HighValue = 0.15
                            },

                            DiameterUnits = "inch",
                            WireFeedSpeedUnits = "inchPerMin",
                            TravelSpeedUnits = "inchPerMin",
                            AimUnits = "inch",
                            CTWDUnits = "inch"
                        },
                        new WpsLayerEntity
                        {
                            LayerNumber = 3,
                            Process = "GMAW-S",
                            StringerOrWeave = "Stringer",
                            VerticalProgression = "N/A",
                            Class = "ER70S-6",
                            Diameter = ".035",
                            Current = "DCEP",
                            Amps = new DataRangeInt
                            {
                                LowValue = 112,
                                PreferredValue = 140,
                                HighValue = 168
                            },
                            WirefeedSpeed = new DataRangeDouble
                            {
                                LowValue = 205,
                                PreferredValue = 220,
                                HighValue = 235
                            },
                            Volts = new DataRangeDouble
                            {
                                LowValue = 16.7,
                                PreferredValue = 18.5,
                                HighValue = 20.4
                            },
                            WorkAngle = new DataRangeInt
                            {
                                LowValue = 50,
                                PreferredValue = 55,
                                HighValue = 60
                            },
                            TravelAngle = new DataRangeInt
                            {
                                LowValue = -30,
                                PreferredValue = -20,
                                HighValue = -15
                            },
                            CTWD = new DataRangeDouble
                            {
                                LowValue = 0.28,
                                PreferredValue = 0.38,
                                HighValue = 0.48
                            },
                            TravelSpeed = new DataRangeDouble
                            {
                                LowValue = 5.0,
                                PreferredValue = 10.0,
                                HighValue = 15.0
                            },
                            Aim = new DataRangeDouble
                            {
                                LowValue = -0.15,
                                PreferredValue = 0,
                                HighValue = 0.15
                            },

                            DiameterUnits = "inch",
                            WireFeedSpeedUnits = "inchPerMin",
                            TravelSpeedUnits = "inchPerMin",
                            AimUnits = "inch",
                            CTWDUnits = "inch"
                        }
                    }
                };
                // n is queued as one record carrying its three layers; the travel angle in every
                // layer is negative, which is what o changes next.
                context.Set<WpsEntity>().Add(n);

                // o is n's header with a new SortOrder and WpsName.
                WpsEntity o = new WpsEntity
                {
                    SortOrder = 15,
                    InformationComplete = true,
                    IsVisibleToStudents = true,
                    AuthorizedBy = "",
                    WpsName = "1/8T-2F(P)-GMAWS-3",
                    JointType = "Tee",
                    WeldType = "Fillet",
                    Backing = false,
                    BackingMaterial = "N/A",
                    RootOpening = "0.0000",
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
                    WeldSize = "1/4 in.",
                    GasComposition = "75% AR / 25% CO2",
                    FlowRate = "35",
                    FlowRateUnits = "SCFH",
                    GasCupSize = "5/8 in.",
                    ContactTipSetback = "1/8\" Extension",
                    TestLocation = "Table",
                    Groove = "N/A",
                    Fillet = "2F",
                    PowerSource = "CV",
                    PreHeatTempMin = "When Base Metal is below 32°F [0°C], preheat to a min. of 70°F [20°C].",
                    GeneralComments = "Hobart Quantum Arc 6",
                    WpsJointImageName = "T-Joint-MultiPass-WPS.png",

                    ScorePaddingUnits = "inch",
                    TargetScore = 90,
                    TestSetNumber = 5,
                    TestSetRequiredToPass = 3,
                    TestLength = "3.0",
                    TestLengthUnits = "inch",
                    PreScorePaddingWidth = 0.25,
                    PostScorePaddingWidth = 0.25,
                    RealtimeGunFeedbackSim = "Simextra",
                    RealtimeGunFeedbackWeld = "Enabled",
                    FailWhenArcNotDetected = true,

                    WpsLayers = new System.Collections.Generic.List<WpsLayerEntity>
                    {
                        new WpsLayerEntity
                        {
                            // o's three layers are n's with TravelAngle changed from −30/−20/−15
                            // to 5/15/25 in every layer, while the 45, 35 and 55 work-angle steps
                            // stay. This repeats the split between a and b and between c and d.
                            LayerNumber = 1,
                            Process = "GMAW-S",
                            StringerOrWeave = "Stringer",
                            VerticalProgression = "N/A",
                            Class = "ER70S-6",
                            Diameter = ".035",
                            Current = "DCEP",
                            Amps = new DataRangeInt
                            {
                                LowValue = 112,
                                PreferredValue = 140,
                                HighValue = 168
                            },
                            WirefeedSpeed = new DataRangeDouble
                            {
                                LowValue = 205,
                                PreferredValue = 220,
                                HighValue = 235
                            },
                            Volts = new DataRangeDouble
                            {
                                LowValue = 16.7,
                                PreferredValue = 18.5,
                                HighValue = 20.4
                            },
                            WorkAngle = new DataRangeInt
                            {
                                LowValue = 40,
                                PreferredValue = 45,
                                HighValue = 50
                            },
                            TravelAngle = new DataRangeInt
                            {
                                LowValue = 5,
                                PreferredValue = 15,
                                HighValue = 25
                            },
                            CTWD = new DataRangeDouble
                            {
                                LowValue = 0.28,
                                PreferredValue = 0.38,
                                HighValue = 0.48
                            },
                            TravelSpeed = new DataRangeDouble
                            {
                                LowValue = 5.0,
                                PreferredValue = 10.0,
                                HighValue = 15.0
                            },
                            Aim = new DataRangeDouble
                            {
                                LowValue = -0.15,
                                PreferredValue = 0,
                                HighValue = 0.15
                            },

                            DiameterUnits = "inch",
                            WireFeedSpeedUnits = "inchPerMin",
                            TravelSpeedUnits = "inchPerMin",
                            AimUnits = "inch",
                            CTWDUnits = "inch"
                        },
                        new WpsLayerEntity
                        {
                            LayerNumber = 2,
                            Process = "GMAW-S",
                            StringerOrWeave = "Stringer",
                            VerticalProgression = "N/A",
                            Class = "ER70S-6",
                            Diameter = ".035",
                            Current = "DCEP",
                            Amps = new DataRangeInt
                            {
                                LowValue = 112,
                                PreferredValue = 140,
                                HighValue = 168
                            },
                            WirefeedSpeed = new DataRangeDouble
                            {
                                LowValue = 205,
                                PreferredValue = 220,
                                HighValue = 235
                            },
                            Volts = new DataRangeDouble
                            {
                                LowValue = 16.7,
                                PreferredValue = 18.5,
                                HighValue = 20.4
                            },
                            WorkAngle = new DataRangeInt
                            {
                                LowValue = 30,
                                PreferredValue = 35,
                                HighValue = 40
                            },
                            TravelAngle = new DataRangeInt
                            {
                                LowValue = 5,
                                PreferredValue = 15,
                                HighValue = 25
                            },
                            CTWD = new DataRangeDouble
                            {
                                LowValue = 0.28,
                                PreferredValue = 0.38,
                                HighValue = 0.48
                            },
                            TravelSpeed = new DataRangeDouble
                            {
                                LowValue = 5.0,
                                PreferredValue = 10.0,
                                HighValue = 15.0
                            },
                            Aim = new DataRangeDouble
                            {
                                LowValue = -0.15,
                                PreferredValue = 0,
                                HighValue = 0.15
                            },

                            DiameterUnits = "inch",
                            WireFeedSpeedUnits = "inchPerMin",
                            TravelSpeedUnits = "inchPerMin",
                            AimUnits = "inch",
                            CTWDUnits = "inch"
                        },
                        new WpsLayerEntity
                        {
                            LayerNumber = 3,
                            Process = "GMAW-S",
                            StringerOrWeave = "Stringer",
                            VerticalProgression = "N/A",
                            Class = "ER70S-6",
                            Diameter = ".035",
                            Current = "DCEP",
                            Amps = new DataRangeInt
                            {
                                LowValue = 112,
                                PreferredValue = 140,
                                HighValue = 168
                            },
                            WirefeedSpeed = new DataRangeDouble
                            {
                                LowValue = 205,
                                PreferredValue = 220,
                                HighValue = 235
                            },
                            Volts = new DataRangeDouble
                            {
                                LowValue = 16.7,
                                PreferredValue = 18.5,
                                HighValue = 20.4
                            },
                            WorkAngle = new DataRangeInt
                            {
                                LowValue = 50,
                                PreferredValue = 55,
                                HighValue = 60
                            },
                            TravelAngle = new DataRangeInt
                            {
                                LowValue = 5,
                                PreferredValue = 15,
                                HighValue = 25
                            },
                            CTWD = new DataRangeDouble
                            {
                                LowValue = 0.28,
                                PreferredValue = 0.38,
                                HighValue = 0.48
                            },
                            TravelSpeed = new DataRangeDouble
                            {
                                LowValue = 5.0,
                                PreferredValue = 10.0,
                                HighValue = 15.0
                            },
                            Aim = new DataRangeDouble
                            {
                                LowValue = -0.15,
                                PreferredValue = 0,
                                HighValue = 0.15
                            },

                            DiameterUnits = "inch",
                            WireFeedSpeedUnits = "inchPerMin",
                            TravelSpeedUnits = "inchPerMin",
                            AimUnits = "inch",
                            CTWDUnits = "inch"
                        }
                    }
                };
                // o is the last record with TestLocation Table. From p on, every record uses Arm,
                // and all but u use a FlowRate of 25 instead of 35.
                context.Set<WpsEntity>().Add(o);

                // p is the first record with TestLocation Arm. Fillet is 3F, FlowRate drops to 25,
                // and the rest of the header matches a.
                WpsEntity p = new WpsEntity
                {
                    SortOrder = 16,
                    InformationComplete = true,
                    IsVisibleToStudents = true,
                    AuthorizedBy = "",
                    WpsName = "1/8T-3F(Dwn)-GMAWS-1",
                    JointType = "Tee",
                    WeldType = "Fillet",
                    Backing = false,
                    BackingMaterial = "N/A",
                    RootOpening = "0.0000",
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
                    WeldSize = "1/8 in.",
                    GasComposition = "75% AR / 25% CO2",
                    FlowRate = "25",
                    FlowRateUnits = "SCFH",
                    GasCupSize = "5/8 in.",
                    ContactTipSetback = "1/8\" Extension",
                    TestLocation = "Arm",
                    Groove = "N/A",
                    Fillet = "3F",
                    PowerSource = "CV",
                    PreHeatTempMin = "When Base Metal is below 32°F [0°C], preheat to a min. of 70°F [20°C].",
                    GeneralComments = "Hobart Quantum Arc 6",
                    WpsJointImageName = "T-Joint-WPS.png",

                    ScorePaddingUnits = "inch",
                    TargetScore = 90,
                    TestSetNumber = 5,
                    TestSetRequiredToPass = 3,
                    TestLength = "3.0",
                    TestLengthUnits = "inch",
                    PreScorePaddingWidth = 0.25,
                    PostScorePaddingWidth = 0.25,
                    RealtimeGunFeedbackSim = "Simextra",
                    RealtimeGunFeedbackWeld = "Enabled",
                    FailWhenArcNotDetected = true,

                    WpsLayers = new System.Collections.Generic.List<WpsLayerEntity>
                    {
                        new WpsLayerEntity
                        {
                            // This layer, and those of q, r, s and t, set the same twenty fields
                            // as the earlier layers, only in a different order with each unit
                            // placed beside its value. VerticalProgression Down appears here and
                            // in s only. Amps 106 ± 20% gives 84.8 and 127.2, written as 85 and
                            // 127. Volts 16.7 ± 10% gives 15.03 and 18.37, written as 15 and 18.4.
                            // CTWD 0.18/0.29/0.38 sits 0.11 below and 0.09 above.
                            StringerOrWeave = "Stringer",
                            LayerNumber = 1,
                            Process = "GMAW-S",
                            VerticalProgression = "Down",
                            Class = "ER70S-6",
                            Diameter = ".035",
                            DiameterUnits = "inch",
                            Current = "DCEP",
                            Amps = new DataRangeInt
                            {
                                LowValue = 85,
                                PreferredValue = 106,
                                HighValue = 127
                            },
                            WirefeedSpeed = new DataRangeDouble
                            {
                                LowValue = 149,
                                PreferredValue = 160,
                                HighValue = 171
                            },
                            WireFeedSpeedUnits = "inchPerMin",
                            Volts = new DataRangeDouble
                            {
                                LowValue = 15,
                                PreferredValue = 16.7,
                                HighValue = 18.4
                            },
                            WorkAngle = new DataRangeInt
                            {
                                LowValue = 40,
                                PreferredValue = 45,
                                HighValue = 50
                            },
                            TravelAngle = new DataRangeInt
                            {
                                LowValue = -30,
                                PreferredValue = -22,
                                HighValue = -15
                            },
                            CTWD = new DataRangeDouble
                            {
                                LowValue = 0.18,
                                PreferredValue = 0.29,
                                HighValue = 0.38
                            },
                            CTWDUnits = "inch",
                            TravelSpeed = new DataRangeDouble
                            {
                                LowValue = 5,
                                PreferredValue = 10,
                                HighValue = 15
                            },
                            TravelSpeedUnits = "inchPerMin",
                            Aim = new DataRangeDouble
                            {
                                LowValue = -0.15,
                                PreferredValue = 0,
                                HighValue = 0.15
                            },
                            AimUnits = "inch"
                        }
                    }
                };
                // p gets SortOrder 16. The p in the stick block is a separate variable in its own
                // scope.
                context.Set<WpsEntity>().Add(p);

                // q is p's header with Fillet 4F; gas, the flow rate of 25 and the Arm test
                // location are the same.
                WpsEntity q = new WpsEntity
                {
                    SortOrder = 17,
                    InformationComplete = true,
                    IsVisibleToStudents = true,
                    AuthorizedBy = "",
                    WpsName = "1/8T-4F(P)-GMAWS-1",
                    JointType = "Tee",
                    WeldType = "Fillet",
                    Backing = false,
                    BackingMaterial = "N/A",
                    RootOpening = "0.0000",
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
                    WeldSize = "1/8 in.",
                    GasComposition = "75% AR / 25% CO2",
                    FlowRate = "25",
                    FlowRateUnits = "SCFH",
                    GasCupSize = "5/8 in.",
                    ContactTipSetback = "1/8\" Extension",
                    TestLocation = "Arm",
                    Groove = "N/A",
                    Fillet = "4F",
                    PowerSource = "CV",
                    PreHeatTempMin = "When Base Metal is below 32°F [0°C], preheat to a min. of 70°F [20°C].",
                    GeneralComments = "Hobart Quantum Arc 6",
                    WpsJointImageName = "T-Joint-WPS.png",

                    ScorePaddingUnits = "inch",
                    TargetScore = 90,
                    TestSetNumber = 5,
                    TestSetRequiredToPass = 3,
                    TestLength = "3.0",
                    TestLengthUnits = "inch",
                    PreScorePaddingWidth = 0.25,
                    PostScorePaddingWidth = 0.25,
                    RealtimeGunFeedbackSim = "Simextra",
                    RealtimeGunFeedbackWeld = "Enabled",
                    FailWhenArcNotDetected = true,

                    WpsLayers = new System.Collections.Generic.List<WpsLayerEntity>
                    {
                        new WpsLayerEntity
                        {
                            // Aim −0.20/−0.05/0.10 keeps the ±0.15 width but moves its centre 0.05
                            // inch below zero; r is the only other record whose aim is not centred
                            // on zero. Amps 115 ± 20% gives 92 and 138, wire feed 180 ± 13 (180 ×
                            // 0.07 = 12.6) gives 167 and 193, and 17.0 V ± 10% gives 15.3 and
                            // 18.7. VerticalProgression is N/A, as in every record except p, s and
                            // u.
                            LayerNumber = 1,
                            Process = "GMAW-S",
                            VerticalProgression = "N/A",
                            Class = "ER70S-6",
                            Diameter = ".035",
                            DiameterUnits = "inch",
                            Current = "DCEP",
                            Amps = new DataRangeInt
                            {
                                LowValue = 92,
                                PreferredValue = 115,
                                HighValue = 138
                            },
                            WirefeedSpeed = new DataRangeDouble
                            {
                                LowValue = 167,
                                PreferredValue = 180,
                                HighValue = 193
                            },
                            WireFeedSpeedUnits = "inchPerMin",
                            Volts = new DataRangeDouble
                            {
                                LowValue = 15.3,
                                PreferredValue = 17.0,
                                HighValue = 18.7
                            },
                            WorkAngle = new DataRangeInt
                            {
                                LowValue = 40,
                                PreferredValue = 45,
                                HighValue = 50
                            },
                            TravelAngle = new DataRangeInt
                            {
                                LowValue = 5,
                                PreferredValue = 10,
                                HighValue = 15
                            },
                            CTWD = new DataRangeDouble
                            {
                                LowValue = 0.18,
                                PreferredValue = 0.29,
                                HighValue = 0.38
                            },
                            CTWDUnits = "inch",
                            TravelSpeed = new DataRangeDouble
                            {
                                LowValue = 5,
                                PreferredValue = 10,
                                HighValue = 15
                            },
                            TravelSpeedUnits = "inchPerMin",
                            Aim = new DataRangeDouble
                            {
                                LowValue = -0.20,
                                PreferredValue = -0.05,
                                HighValue = 0.10
                            },
                            AimUnits = "inch",
                            StringerOrWeave = "Stringer"
                        }
                    }
                };
                // q is the second of the five single-layer Arm records, p through t.
                context.Set<WpsEntity>().Add(q);

                // r is a square-groove butt joint like e, but on the Arm, with Groove 2G, FlowRate
                // 25, MaterialSpec A1008 and RootOpening written as the fraction 1/16 instead of
                // e's 0.0625.
                WpsEntity r = new WpsEntity
                {
                    SortOrder = 18,
                    InformationComplete = true,
                    IsVisibleToStudents = true,
                    AuthorizedBy = "",
                    WpsName = "1/8Butt-2G(P)-GMAWS-1",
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
                    WeldSize = "1/16 in.",
                    GasComposition = "75% AR / 25% CO2",
                    FlowRate = "25",
                    FlowRateUnits = "SCFH",
                    GasCupSize = "5/8 in.",
                    ContactTipSetback = "1/8\" Extension",
                    TestLocation = "Arm",
                    Groove = "2G",
                    Fillet = "N/A",
                    PowerSource = "CV",
                    PreHeatTempMin = "When Base Metal is below 32°F [0°C], preheat to a min. of 70°F [20°C].",
                    GeneralComments = "Hobart Quantum Arc 6",
                    WpsJointImageName = "Butt-Joint-WPS.png",

                    ScorePaddingUnits = "inch",
                    TargetScore = 90,
                    TestSetNumber = 5,
                    TestSetRequiredToPass = 3,
                    TestLength = "3.0",
                    TestLengthUnits = "inch",
                    PreScorePaddingWidth = 0.25,
                    PostScorePaddingWidth = 0.25,
                    RealtimeGunFeedbackSim = "Simextra",
                    RealtimeGunFeedbackWeld = "Enabled",
                    FailWhenArcNotDetected = true,

                    WpsLayers = new System.Collections.Generic.List<WpsLayerEntity>
                    {
                        new WpsLayerEntity
                        {
                            // WorkAngle −12/−7/−2 is the only work-angle range in this block that
                            // lies wholly below zero. Aim −0.10/0.05/0.20 is q's ±0.15 width
                            // shifted the other way, centred on +0.05. Amps 100 ± 20% gives 80 and
                            // 120, wire feed 165 ± 12 (165 × 0.07 = 11.55) gives 153 and 177, and
                            // 16 V ± 10% gives 14.4 and 17.6.
                            LayerNumber = 1,
                            Process = "GMAW-S",
                            VerticalProgression = "N/A",
                            Class = "ER70S-6",
                            Diameter = ".035",
                            DiameterUnits = "inch",
                            Current = "DCEP",
                            Amps = new DataRangeInt
                            {
                                LowValue = 80,
                                PreferredValue = 100,
                                HighValue = 120
                            },
                            WirefeedSpeed = new DataRangeDouble
                            {
                                LowValue = 153,
                                PreferredValue = 165,
                                HighValue = 177
                            },
                            WireFeedSpeedUnits = "inchPerMin",
                            Volts = new DataRangeDouble
                            {
                                LowValue = 14.4,
                                PreferredValue = 16,
                                HighValue = 17.6
                            },
                            WorkAngle = new DataRangeInt
                            {
                                LowValue = -12,
                                PreferredValue = -7,
                                HighValue = -2
                            },
                            TravelAngle = new DataRangeInt
                            {
                                LowValue = 10,
                                PreferredValue = 15,
                                HighValue = 20
                            },
                            CTWD = new DataRangeDouble
                            {
                                LowValue = 0.18,
                                PreferredValue = 0.29,
                                HighValue = 0.38
                            },
                            CTWDUnits = "inch",
                            TravelSpeed = new DataRangeDouble
                            {
                                LowValue = 5,
                                PreferredValue = 10,
                                HighValue = 15
                            },
                            TravelSpeedUnits = "inchPerMin",
                            Aim = new DataRangeDouble
                            {
                                LowValue = -0.10,
                                PreferredValue = 0.05,
                                HighValue = 0.20
                            },
                            AimUnits = "inch",
                            StringerOrWeave = "Stringer"
                        }
                    }
                };
                // r is queued with a single layer like the other Arm records before u.
                context.Set<WpsEntity>().Add(r);

                // s is r's header with Groove 3G; every other field apart from SortOrder and
                // WpsName matches r.
                WpsEntity s = new WpsEntity
                {
                    SortOrder = 19,
                    InformationComplete = true,
                    IsVisibleToStudents = true,
                    AuthorizedBy = "",
                    WpsName = "1/8Butt-3G(Dwn)-GMAWS-1",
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
                    WeldSize = "1/16 in.",
                    GasComposition = "75% AR / 25% CO2",
                    FlowRate = "25",
                    FlowRateUnits = "SCFH",
                    GasCupSize = "5/8 in.",
                    ContactTipSetback = "1/8\" Extension",
                    TestLocation = "Arm",
                    Groove = "3G",
                    Fillet = "N/A",
                    PowerSource = "CV",
                    PreHeatTempMin = "When Base Metal is below 32°F [0°C], preheat to a min. of 70°F [20°C].",
                    GeneralComments = "Hobart Quantum Arc 6",
                    WpsJointImageName = "Butt-Joint-WPS.png",

                    ScorePaddingUnits = "inch",
                    TargetScore = 90,
                    TestSetNumber = 5,
                    TestSetRequiredToPass = 3,
                    TestLength = "3.0",
                    TestLengthUnits = "inch",
                    PreScorePaddingWidth = 0.25,
                    PostScorePaddingWidth = 0.25,
                    RealtimeGunFeedbackSim = "Simextra",
                    RealtimeGunFeedbackWeld = "Enabled",
                    FailWhenArcNotDetected = true,

                    WpsLayers = new System.Collections.Generic.List<WpsLayerEntity>
                    {
                        new WpsLayerEntity
                        {
                            // The progression is Down, with the negative travel angle −30/−22/−15
                            // that p also uses. Amps 95 ± 20% gives 76 and 114, and wire feed 145
                            // ± 10 (145 × 0.07 = 10.15) gives 135 and 155. Volts 16.5 ± 10% gives
                            // 14.85 and 18.15, written as 14.9 and 18.2. WorkAngle is a narrow ±5
                            // about 0.
                            LayerNumber = 1,
                            Process = "GMAW-S",
                            VerticalProgression = "Down",
                            Class = "ER70S-6",
                            Diameter = ".035",
                            DiameterUnits = "inch",
                            Current = "DCEP",
                            Amps = new DataRangeInt
                            {
                                LowValue = 76,
                                PreferredValue = 95,
                                HighValue = 114
                            },
                            WirefeedSpeed = new DataRangeDouble
                            {
                                LowValue = 135,
                                PreferredValue = 145,
                                HighValue = 155
                            },
                            WireFeedSpeedUnits = "inchPerMin",
                            Volts = new DataRangeDouble
                            {
                                LowValue = 14.9,
                                PreferredValue = 16.5,
                                HighValue = 18.2
                            },
                            WorkAngle = new DataRangeInt
                            {
                                LowValue = -5,
                                PreferredValue = 0,
                                HighValue = 5
                            },
                            TravelAngle = new DataRangeInt
                            {
                                LowValue = -30,
                                PreferredValue = -22,
                                HighValue = -15
                            },
                            CTWD = new DataRangeDouble
                            {
                                LowValue = 0.18,
                                PreferredValue = 0.29,
                                HighValue = 0.38
                            },
                            CTWDUnits = "inch",
                            TravelSpeed = new DataRangeDouble
                            {
                                LowValue = 5,
                                PreferredValue = 10,
                                HighValue = 15
                            },
                            TravelSpeedUnits = "inchPerMin",
                            Aim = new DataRangeDouble
                            {
                                LowValue = -0.15,
                                PreferredValue = 0,
                                HighValue = 0.15
                            },
                            AimUnits = "inch",
                            StringerOrWeave = "Stringer"
                        }
                    }
                };
                // s is the second butt record on the Arm; t that follows uses the same header with
                // Groove 4G.
                context.Set<WpsEntity>().Add(s);

                // t is r's header with Groove 4G.
                WpsEntity t = new WpsEntity
                {
                    SortOrder = 20,
                    InformationComplete = true,
                    IsVisibleToStudents = true,
                    AuthorizedBy = "",
                    WpsName = "1/8Butt-4G(P)-GMAWS-1",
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
                    WeldSize = "1/16 in.",
                    GasComposition = "75% AR / 25% CO2",
                    FlowRate = "25",
                    FlowRateUnits = "SCFH",
                    GasCupSize = "5/8 in.",
                    ContactTipSetback = "1/8\" Extension",
                    TestLocation = "Arm",
                    Groove = "4G",
                    Fillet = "N/A",
                    PowerSource = "CV",
                    PreHeatTempMin = "When Base Metal is below 32°F [0°C], preheat to a min. of 70°F [20°C].",
                    GeneralComments = "Hobart Quantum Arc 6",
                    WpsJointImageName = "Butt-Joint-WPS.png",

                    ScorePaddingUnits = "inch",
                    TargetScore = 90,
                    TestSetNumber = 5,
                    TestSetRequiredToPass = 3,
                    TestLength = "3.0",
                    TestLengthUnits = "inch",
                    PreScorePaddingWidth = 0.25,
                    PostScorePaddingWidth = 0.25,
                    RealtimeGunFeedbackSim = "Simextra",
                    RealtimeGunFeedbackWeld = "Enabled",
                    FailWhenArcNotDetected = true,

                    WpsLayers = new System.Collections.Generic.List<WpsLayerEntity>
                    {
                        new WpsLayerEntity
                        {
                            // Amps 90 ± 20% gives 72 and 108, and wire feed 140 ± 10 (140 × 0.07 =
                            // 9.8) gives 130 and 150; volts are s's. TravelAngle 5/10/20 sits 5
                            // below and 10 above, WorkAngle is ±7 about 0, and Aim is back to
                            // ±0.15 centred on zero.
                            LayerNumber = 1,
                            Process = "GMAW-S",
                            VerticalProgression = "N/A",
                            Class = "ER70S-6",
                            Diameter = ".035",
                            DiameterUnits = "inch",
                            Current = "DCEP",
                            Amps = new DataRangeInt
                            {
                                LowValue = 72,
                                PreferredValue = 90,
                                HighValue = 108
                            },
                            WirefeedSpeed = new DataRangeDouble
                            {
                                LowValue = 130,
                                PreferredValue = 140,
                                HighValue = 150
                            },
                            WireFeedSpeedUnits = "inchPerMin",
                            Volts = new DataRangeDouble
                            {
                                LowValue = 14.9,
                                PreferredValue = 16.5,
                                HighValue = 18.2
                            },
                            WorkAngle = new DataRangeInt
                            {
                                LowValue = -7,
                                PreferredValue = 0,
                                HighValue = 7
                            },
                            TravelAngle = new DataRangeInt
                            {
                                LowValue = 5,
                                PreferredValue = 10,
                                HighValue = 20
                            },
                            CTWD = new DataRangeDouble
                            {
                                LowValue = 0.18,
                                PreferredValue = 0.29,
                                HighValue = 0.38
                            },
                            CTWDUnits = "inch",
                            TravelSpeed = new DataRangeDouble
                            {
                                LowValue = 5,
                                PreferredValue = 10,
                                HighValue = 15
                            },
                            TravelSpeedUnits = "inchPerMin",
                            Aim = new DataRangeDouble
                            {
                                LowValue = -0.15,
                                PreferredValue = 0,
                                HighValue = 0.15
                            },
                            AimUnits = "inch",
                            StringerOrWeave = "Stringer"
                        }
                    }
                };
                // t closes the single-layer Arm records p through t. All five use .035 wire,
                // GMAW-S, CTWD 0.18/0.29/0.38 and TravelSpeed 5/10/15.
                context.Set<WpsEntity>().Add(t);

                // u is l's header moved to the Arm: Groove 3G instead of 1G, TestLocation Arm and
                // the V3Pass.png image. FlowRate stays at 35, unlike the other Arm records.
                WpsEntity u = new WpsEntity
                {
                    SortOrder = 21,
                    InformationComplete = true,
                    IsVisibleToStudents = true,
                    AuthorizedBy = "",
                    WpsName = "3/8V-3G(P)-GMAWS-3",
                    JointType = "Butt",
                    WeldType = "Single-V",
                    Backing = true,
                    BackingMaterial = "N/A",
                    RootOpening = "1/4",
                    RootOpeningUnits = "inch",
                    RootFaceDimension = "0",
                    RootFaceDimensionUnits = "inch",
                    GrooveAngle = "45",
                    Thickness = "3/8",
                    ThicknessUnits = "inch",
                    MetalType = "Steel",
                    MaterialSpec = "A1008",
                    SecondaryThickness = "3/8",
                    SecondaryThicknessUnits = "inch",
                    WeldSize = "1/2 in.",
                    GasComposition = "75% AR / 25% CO2",
                    FlowRate = "35",
                    FlowRateUnits = "SCFH",
                    GasCupSize = "5/8 in.",
                    ContactTipSetback = "1/8\" Extension",
                    TestLocation = "Arm",
                    Groove = "3G",
                    Fillet = "N/A",
                    PowerSource = "CV",
                    PreHeatTempMin = "When Base Metal is below 32°F [0°C], preheat to a min. of 70°F [20°C].",
                    GeneralComments = "",
                    WpsJointImageName = "V3Pass.png",

                    ScorePaddingUnits = "inch",
                    TargetScore = 90,
                    TestSetNumber = 5,
                    TestSetRequiredToPass = 3,
                    TestLength = "3.0",
                    TestLengthUnits = "inch",
                    PreScorePaddingWidth = 0.25,
                    PostScorePaddingWidth = 0.25,
                    RealtimeGunFeedbackSim = "Simextra",
                    RealtimeGunFeedbackWeld = "Enabled",
                    FailWhenArcNotDetected = true,

                    WpsLayers = new System.Collections.Generic.List<WpsLayerEntity>
                    {
                        new WpsLayerEntity
                        {
                            // u has three Weave layers with VerticalProgression Up, the only Up
                            // entries in this block. Wire feed 195/210/235 spans 15 below and 25
                            // above its preferred value, while every other wire-feed range here is
                            // symmetric. Volts are 17 ± 2.6 (about 15%), and amps are l's flat
                            // ±20. Aim widens over the layers as ±0.15, ±0.25 and ±0.30, skipping
                            // l's ±0.20 step. Only layer 3 slows TravelSpeed, to 1.5/3.5/5.5 from
                            // 2/4/6.
                            LayerNumber = 1,
                            Process = "GMAW-S",
                            StringerOrWeave = "Weave",
                            VerticalProgression = "Up",
                            Class = "ER70S-6",
                            Diameter = ".035",
                            Current = "DCEP",
                            Amps = new DataRangeInt
                            {
                                LowValue = 115,
                                PreferredValue = 135,
                                HighValue = 155
                            },
                            WirefeedSpeed = new DataRangeDouble
                            {
                                LowValue = 195,
                                PreferredValue = 210,
                                HighValue = 235
                            },
                            Volts = new DataRangeDouble
                            {
                                LowValue = 14.4,
                                PreferredValue = 17,
                                HighValue = 19.6
                            },
                            WorkAngle = new DataRangeInt
                            {
                                LowValue = -15,
                                PreferredValue = 0,
                                HighValue = 15
                            },
                            TravelAngle = new DataRangeInt
                            {
                                LowValue = 0,
                                PreferredValue = 10,
                                HighValue = 20
                            },
                            CTWD = new DataRangeDouble
                            {
                                LowValue = 0.25,
                                PreferredValue = 0.375,
                                HighValue = 0.55
                            },
                            TravelSpeed = new DataRangeDouble
                            {
                                LowValue = 2,
                                PreferredValue = 4,
                                HighValue = 6
                            },
                            Aim = new DataRangeDouble
                            {
                                LowValue = -0.15,
                                PreferredValue = 0,
                                HighValue = 0.15
                            },

                            DiameterUnits = "inch",
                            WireFeedSpeedUnits = "inchPerMin",
                            TravelSpeedUnits = "inchPerMin",
                            AimUnits = "inch",
                            CTWDUnits = "inch"
                        },
                        new WpsLayerEntity
                        {
                            LayerNumber = 2,
                            Process = "GMAW-S",
                            StringerOrWeave = "Weave",
                            VerticalProgression = "Up",
                            Class = "ER70S-6",
                            Diameter = ".035",
                            Current = "DCEP",
                            Amps = new DataRangeInt
                            {
                                LowValue = 115,
                                PreferredValue = 135,
                                HighValue = 155
                            },
                            WirefeedSpeed = new DataRangeDouble
                            {
                                LowValue = 195,
                                PreferredValue = 210,
                                HighValue = 235
                            },
                            Volts = new DataRangeDouble
                            {
                                LowValue = 14.4,
                                PreferredValue = 17,
                                HighValue = 19.6
                            },
                            WorkAngle = new DataRangeInt
                            {
                                LowValue = -15,
                                PreferredValue = 0,
                                HighValue = 15
                            },
                            TravelAngle = new DataRangeInt
                            {
                                LowValue = 0,
                                PreferredValue = 10,
                                HighValue = 20
                            },
                            CTWD = new DataRangeDouble
                            {
                                LowValue = 0.25,
                                PreferredValue = 0.375,
                                HighValue = 0.55
                            },
                            TravelSpeed = new DataRangeDouble
                            {
                                LowValue = 2,
                                PreferredValue = 4,
                                HighValue = 6
                            },
                            Aim = new DataRangeDouble
                            {
                                LowValue = -0.25,
                                PreferredValue = 0,
                                HighValue = 0.25
                            },

                            DiameterUnits = "inch",
                            WireFeedSpeedUnits = "inchPerMin",
                            TravelSpeedUnits = "inchPerMin",
                            AimUnits = "inch",
                            CTWDUnits = "inch"
                        },
                        new WpsLayerEntity
                        {
                            LayerNumber = 3,
                            Process = "GMAW-S",
                            StringerOrWeave = "Weave",
                            VerticalProgression = "Up",
                            Class = "ER70S-6",
                            Diameter = ".035",
                            Current = "DCEP",
                            Amps = new DataRangeInt
                            {
                                LowValue = 115,
                                PreferredValue = 135,
                                HighValue = 155
                            },
                            WirefeedSpeed = new DataRangeDouble
                            {
                                LowValue = 195,
                                PreferredValue = 210,
                                HighValue = 235
                            },
                            Volts = new DataRangeDouble
                            {
                                LowValue = 14.4,
                                PreferredValue = 17,
                                HighValue = 19.6
                            },
                            WorkAngle = new DataRangeInt
                            {
                                LowValue = -15,
                                PreferredValue = 0,
                                HighValue = 15
                            },
                            TravelAngle = new DataRangeInt
                            {
                                LowValue = 0,
                                PreferredValue = 10,
                                HighValue = 20
                            },
                            CTWD = new DataRangeDouble
                            {
                                LowValue = 0.25,
                                PreferredValue = 0.375,
                                HighValue = 0.55
                            },
                            TravelSpeed = new DataRangeDouble
                            {
                                LowValue = 1.5,
                                PreferredValue = 3.5,
                                HighValue = 5.5
                            },
                            Aim = new DataRangeDouble
                            {
                                LowValue = -0.30,
                                PreferredValue = 0,
                                HighValue = 0.30
                            },

                            DiameterUnits = "inch",
                            WireFeedSpeedUnits = "inchPerMin",
                            TravelSpeedUnits = "inchPerMin",
                            AimUnits = "inch",
                            CTWDUnits = "inch"
                        }
                    }
                };
                // u is the last record, with SortOrder 21. A new record added after it needs its
                // own Add before the SaveChanges below, or it is built and then discarded when the
                // method returns.
                context.Set<WpsEntity>().Add(u);

                // This one call writes every record queued above, stick and wire-feed, together
                // with all their layers. EF6 runs SaveChanges in a single transaction by default,
                // so if any row is rejected the call throws and none of its rows are committed.
                // The queued entities then remain Added in the context the caller holds. The
                // returned count of written rows is not used.
                context.SaveChanges();
            }
        }
    }
}
