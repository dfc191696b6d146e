/*
 * Collects per-sample stick weld log items while enabled and writes them, with summary scores from
 * a StickAlgorithmItems, to one text report. Add appends only when IsEnabled is true. Flush writes
 * a header block of scores, averages and settings, then a fixed-width table with one row per
 * collected item, to StickLastWeldTestRawResults.txt under SavePath, replacing any earlier report,
 * and then empties the list. The inflection point indices held by StickAlgorithmItems are used as
 * indices into the collected list, so Flush must follow the Add calls for the same test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq.Expressions;
using System.Text;
using Quadavex.LiveArc.Realtime.Stick.Algorithms;

namespace Quadavex.LiveArc.Realtime.Utilities
{
    public class StickWeldTestLogger
    {
        /// <summary>
        /// Cleared after each report is written, so a Flush writes only the items added since the
        /// last written report.
        /// </summary>
        List<StickWeldTestLogItem> _weldTestLogItems = new List<StickWeldTestLogItem>();

        /// <summary>
        /// When false, Add and Flush do nothing, and items already collected stay in the list
        /// unwritten.
        /// </summary>
        public bool IsEnabled { get; set; }
        /// <summary>
        /// Directory for the report; Flush skips all work when it is null, empty or whitespace, and
        /// creates the directory if it is missing.
        /// </summary>
        public string SavePath { get; set; }

        public void Add(StickWeldTestLogItem weldTestLogItem)
        {
            // Disabled loggers drop items instead of buffering them, so enabling partway through a
            // test gives a list that starts partway too.
            if (!IsEnabled) return;

            _weldTestLogItems.Add(weldTestLogItem);
        }

        #region StickLogItem

        public void Flush(StickAlgorithmItems stickAlgorithmItems)
        {
            // Returning here happens before the list is cleared, so a skipped flush keeps the
            // items for the next one.
            if (!IsEnabled || string.IsNullOrWhiteSpace(SavePath))
                return;

            if (!Directory.Exists(SavePath))
                Directory.CreateDirectory(SavePath);

            //create file of results
            StringBuilder output = new StringBuilder();

            //write score data
            output.AppendLine("WorkAngleScore: ".PadRight(35) + stickAlgorithmItems.WorkAngleScore);
            // Each label is padded to 35 characters so the values line up in one column.
            output.AppendLine("TravelAngleScore: ".PadRight(35) + stickAlgorithmItems.TravelAngleScore);
            output.AppendLine("ArcLenIdxScore: ".PadRight(35) + stickAlgorithmItems.ArcLengthIndexScore);
            output.AppendLine("TravelSpeedScore: ".PadRight(35) + stickAlgorithmItems.TravelSpeedScore);
            output.AppendLine("TestResultScore: ".PadRight(35) + stickAlgorithmItems.TotalScore);
            output.AppendLine("");
            output.AppendLine("Work Angle Ave: ".PadRight(35) + stickAlgorithmItems.WorkAngleAverage.ToString("0.00"));
            output.AppendLine("Travel Angle Ave: ".PadRight(35) + stickAlgorithmItems.TravelAngleAverage.ToString("0.00"));
            output.AppendLine("Arc Len Idx Ave: ".PadRight(35) + stickAlgorithmItems.ArcLengthIndexAverage.ToString("0.00"));
            output.AppendLine("Travel Speed Ave: ".PadRight(35) + stickAlgorithmItems.TravelSpeedAverage.ToString("0.00"));

            output.AppendLine("");
            output.AppendLine("Test Length: ".PadRight(35) + stickAlgorithmItems.TestLength.ToString("0.00"));
            output.AppendLine("PreScorePadding (mm): ".PadRight(35) + stickAlgorithmItems.PreScorePaddingValue);
            output.AppendLine("PostScorePadding (mm): ".PadRight(35) + stickAlgorithmItems.PostScorePaddingValue);
            output.AppendLine("PreScoreInflectionPointIdx: ".PadRight(35) + stickAlgorithmItems.PreScoreInflectionPointIndex);
            output.AppendLine("PostScoreInflectionPointIdx: ".PadRight(35) + stickAlgorithmItems.PostScoreInflectionPointIndex);
            // Both inflection indices index the collected items, so they must lie in 0 to Count -
            // 1 or the list indexer throws ArgumentOutOfRangeException; an empty list always
            // throws here.
            output.AppendLine("PositionOfScoringStart: ".PadRight(35) + _weldTestLogItems[stickAlgorithmItems.PreScoreInflectionPointIndex].AveDistAlongWeld.ToString("0.00"));
            output.AppendLine("PositionOfScoringStop: ".PadRight(35) + _weldTestLogItems[stickAlgorithmItems.PostScoreInflectionPointIndex].AveDistAlongWeld.ToString("0.00"));
            output.AppendLine("DisabledCamera: ".PadRight(35) + stickAlgorithmItems.DisabledCameraDebug);

            //distance along weld of last tracked point
            double distanceOfLastTrackedPoint = stickAlgorithmItems.FindDistanceAlongWeldOfLastTrackedPoint();
            // The last-tracked distance is computed once and passed in, so this line and the next
            // print from the same value.
            output.AppendLine("FirstValidDistAlongWeld: ".PadRight(35) + stickAlgorithmItems.GetFirstValidDistanceAlongWeld(distanceOfLastTrackedPoint).ToString("0.00"));
            output.AppendLine("DistAlongWeldOfLastTracked: ".PadRight(35) + distanceOfLastTrackedPoint.ToString("0.00"));


            output.AppendLine("AveragersResetDistance: ".PadRight(35) + stickAlgorithmItems.AveragesResetDistance);
            output.AppendLine("StartRecordingDistance: ".PadRight(35) + stickAlgorithmItems.StartRecordingDistance);

            output.AppendLine("StickLEDAngleHysteresisFactor: ".PadRight(35) + stickAlgorithmItems.StickLEDAngleHysteresisFactor);

            #region verbose logging
            
            //empty space
            output.AppendLine("");

            //headers
            //write labels line
            string logItemFormat = "{0, -4} {1, -5} {2, -6} {3, -6} {4, -6} {5, -9} {6, -9} {7, -9} {8, -7} {9, -7} {10, -10} {11, -10} {12, -10} {13, -10} {14, -10} {15, -12} {16, -11} {17, -11} {18, -7} {19, -10} {20, -10} {21, -10} {22, -10} {23, -10} {24, -10} {25, -10} {26, -20} {27, -10} {28, -10} {29, -10} {30, -10} {31, -10} {32, -10} {33, -10} {34, -10} {35, -6} {36, -40}";
            // Header, dash row and data rows share logItemFormat's 37 columns (0 to 36), so a new
            // column means changing the format and all three argument lists together. Negative
            // widths left-align, and longer values are not cut but push later columns right.
            output.AppendLine(string.Format(logItemFormat, "Idx ", "time ", "Trk", "TrkS", "TrkC", "AveDist", "RawDist", "DistTrav ", "WAngle", "TAngle", "ArcLenIdx", "CTWD  ", "AIM", "AveSpd", "RawSpd", "RawSpdIsIdle", "RawSpdIsPrmg", "RawSpeedCnt", "LEDSide", "ToLEDSide", "AveAngleA", "AngleA", "AveAngleB", "AngleB", "AngleC", "AngleD", "WeldNormal", "IsSOutlier", "AOutlier#", "AOutlierAve", "AOutlierSD", "BOutlier#", "BOutlierAve", "BOutlierSD", "IsCOutlier", "State", "RigidBody"));
            output.AppendLine(string.Format(logItemFormat, "--- ", "---- ", "---", "----", "----", "-------", "-------", "-------- ", "------", "------", "---------", "----  ", "---", "------", "------", "------------", "------------", "-----------", "-------", "---------", "---------", "------", "---------", "------", "------", "------", "----------", "----------", "---------", "-----------", "----------", "---------", "-----------", "----------", "----------", "-----", "---------"));

            //log items
            for (int i = 0; i < _weldTestLogItems.Count; i++)
            {
                // Side is -1 before the pre-score index, 1 after the post-score index and 0
                // between them, both ends included. With indices 10 and 90, row 5 gets -1, rows 10
                // to 90 get 0 and row 91 gets 1; it is printed under the State header.
                int side = 0;
                if (i < stickAlgorithmItems.PreScoreInflectionPointIndex)
                {
                    side = -1;
                }

                if (i > stickAlgorithmItems.PostScoreInflectionPointIndex)
                {
                    side = 1;
                }

                // The first column is the list position i; the item's own Index field is not
                // printed.
                output.AppendLine(string.Format(logItemFormat, 
                    i, 
                    _weldTestLogItems[i].ElapsedTime.ToString("0"), 
                    _weldTestLogItems[i].IsTracking, 
                    _weldTestLogItems[i].IsTrackingStinger, 
                    _weldTestLogItems[i].IsTrackingClamp, 
                    _weldTestLogItems[i].AveDistAlongWeld.ToString("0.00"), 
                    _weldTestLogItems[i].RawDistAlongWeld, 
                    _weldTestLogItems[i].DistanceTraveled,  
                    _weldTestLogItems[i].WorkAngle.ToString("0.00"), 
                    _weldTestLogItems[i].TravelAngle.ToString("0.00"), 
                    _weldTestLogItems[i].ArcLengthIdx.ToString("0.00"), 
                    _weldTestLogItems[i].CTWD.ToString("0.00"), 
                    _weldTestLogItems[i].Aim.ToString("0.00"), 
                    _weldTestLogItems[i].AveTravelSpeed.ToString("0.00"), 
                    _weldTestLogItems[i].RawTravelSpeed.ToString("0.00"),
                    _weldTestLogItems[i].IsRawTravelSpeedIdle,
                    _weldTestLogItems[i].IsRawTravelSpeedPriming,
                    _weldTestLogItems[i].RawTravelSpeedCount,
                    _weldTestLogItems[i].LEDSide,
                    _weldTestLogItems[i].TransitioningToLEDSide,
                    _weldTestLogItems[i].AveAngleA,
                    _weldTestLogItems[i].AngleA,
                    _weldTestLogItems[i].AveAngleB,
                    _weldTestLogItems[i].AngleB, 
                    _weldTestLogItems[i].AngleC, 
                    _weldTestLogItems[i].AngleD, 
                    _weldTestLogItems[i].WeldNormal,
                    _weldTestLogItems[i].IsStingerOutlier,
                    _weldTestLogItems[i].Angle1OutlierCount,
                    _weldTestLogItems[i].Angle1OutlierAverage,
                    _weldTestLogItems[i].Angle1OutlierStandardDeviation,
                    _weldTestLogItems[i].Angle2OutlierCount,
                    _weldTestLogItems[i].Angle2OutlierAverage,
                    _weldTestLogItems[i].Angle2OutlierStandardDeviation,
                    _weldTestLogItems[i].IsClampOutlier, 
                    side, 
                    _weldTestLogItems[i].RigidBody));
            }

            #endregion

            // The file name is fixed, so each flush replaces the last report; Clear runs only
            // after the write, so if writing throws the items stay in the list.
            File.WriteAllText(SavePath + "\\StickLastWeldTestRawResults.txt", output.ToString());
            _weldTestLogItems.Clear();
        }
        #endregion

    }

    /// <summary>
    /// Plain record of one sample. Flush prints its fields as table columns and also reads
    /// AveDistAlongWeld at the two inflection indices for the scoring start and stop positions.
    /// </summary>
    public class StickWeldTestLogItem 
    {
        public int Index;
        /// <summary>
        /// Printed with format "0", as a whole number.
        /// </summary>
        public long ElapsedTime;

        public bool IsTracking;
        public bool IsTrackingStinger;
        public bool IsTrackingClamp;

        public double AveDistAlongWeld;
        /// <summary>
        /// String fields are formatted by whoever fills the item, and Flush prints them unchanged.
        /// </summary>
        public string RawDistAlongWeld;
        public string DistanceTraveled;
        public double WorkAngle;
        public double TravelAngle;
        public double ArcLengthIdx;
        public double CTWD;
        public double Aim;
        public double AveTravelSpeed;
        public double RawTravelSpeed;
        public bool IsRawTravelSpeedIdle;
        public bool IsRawTravelSpeedPriming;
        public int RawTravelSpeedCount;
        public string LEDSide;
        public string TransitioningToLEDSide;

        //Angle and WeldNormal for log only. There are lots of properties on StickWeldTestResults that get used in the scoring
        public string AngleA;
        public string AveAngleA;
        public string AngleB;
        public string AveAngleB;
        public string AngleC;
        public string AngleD;
        public string WeldNormal;

        //Outlier detection fields to log
        public string IsStingerOutlier;
        public string Angle1OutlierCount;
        public string Angle1OutlierAverage;
        public string Angle1OutlierStandardDeviation;
        public string Angle2OutlierCount;
        public string Angle2OutlierAverage;
        public string Angle2OutlierStandardDeviation;
        public string IsClampOutlier;

        public string RigidBody;
    }
}
