/*
 * Request DTO routed at /CameraSettings that carries camera exposure values for the table,
 * calibration tools, smartgun, stinger, torch axis and arm tests. It also carries
 * alternating-frame counts, a linkage-adjustment flag and four offsets. The constructor supplies
 * every default, so a caller only needs to set the values it changes.
 */
using System.ComponentModel;
using ServiceStack.ServiceHost;

namespace Quadavex.LiveArc.ServiceModels.Models
{
    [Description("CameraSettings Service")]
    [Route("/CameraSettings")]
    public class CameraSettings
    {
        /// <summary>
        /// The defaults follow a pattern. The table and arm-test variants numbered 2 and 3 start at
        /// 0, while the smartgun, stinger and joint calibration tool variants repeat their base
        /// value (1, 1 and 8). HighExposureForArmSimTest, at 65, is the only default above 8.
        /// </summary>
        public CameraSettings()
        {
            TableExposure = 8;
            TableExposure2 = 0;
            TableExposure3 = 0;
            TableCalibrationExposure = 6;
            SmartgunExposure = 1;
            SmartgunExposure1 = 1;
            SmartgunExposure2 = 1;
            TorchAxisExposure = 6;
            JointCalibrationToolExposure = 8;
            JointCalibrationToolExposure2 = 8;
            JointCalibrationToolExposure3 = 8;
            JointCalibrationToolOOPExposure = 8;
            JointCalibrationToolOOPExposure2 = 8;
            JointCalibrationToolOOPExposure3 = 8;
            TablePositionForSimAndWeldExposure = 1;
            HighExposureForArmSimTest = 65;
            HighExposureForArmSimTest2 = 0;
            HighExposureForArmSimTest3 = 0;
            HighExposureForArmWeldTest = 8;
            HighExposureForArmWeldTest2 = 0;
            HighExposureForArmWeldTest3 = 0;
            // Paired with HighExposureFrameCountWhenAlternating below, this gives four
            // low-exposure frames to two high-exposure ones by default. Neither count is checked
            // against zero here.
            LowExposureFrameCountWhenAlternating = 4;
            ClampCalibrationExposure = 8;
            // Starts false and nothing in this class sets it, so it changes only when a caller
            // assigns it.
            CameraLinkageAdjustmentComplete = false;

            HighExposureFrameCountWhenAlternating = 2;
            Offset3FLeft = 0;
            Offset3FRight = 0;
            Offset3GLeft = 0;
            Offset3GRight = 0;
            StingerExposure = 1;
            StingerExposure1 = 1;
            StingerExposure2 = 1;
        }

        public int TableExposure { get; set; }
        public int TableExposure2 { get; set; }
        public int TableExposure3 { get; set; }
        public int TableCalibrationExposure { get; set; }
        public int SmartgunExposure { get; set; }
        public int SmartgunExposure1 { get; set; }
        public int SmartgunExposure2 { get; set; }
        public int TorchAxisExposure { get; set; }
        public int JointCalibrationToolExposure { get; set; }
        public int JointCalibrationToolExposure2 { get; set; }
        public int JointCalibrationToolExposure3 { get; set; }
        public int JointCalibrationToolOOPExposure { get; set; }
        public int JointCalibrationToolOOPExposure2 { get; set; }
        public int JointCalibrationToolOOPExposure3 { get; set; }
        public int TablePositionForSimAndWeldExposure { get; set; }
        public int HighExposureForArmSimTest { get; set; }
        public int HighExposureForArmSimTest2 { get; set; }
        public int HighExposureForArmSimTest3 { get; set; }
        public int HighExposureForArmWeldTest { get; set; }
        public int HighExposureForArmWeldTest2 { get; set; }
        public int HighExposureForArmWeldTest3 { get; set; }
        public int LowExposureFrameCountWhenAlternating { get; set; }
        public int ClampCalibrationExposure { get; set; }
        public bool CameraLinkageAdjustmentComplete { get; set; }

        public int HighExposureFrameCountWhenAlternating { get; set; }
        /// <summary>
        /// The four offsets are doubles, unlike the integer exposures, and all start at 0.
        /// </summary>
        public double Offset3FLeft { get; set; }
        public double Offset3FRight { get; set; }
        public double Offset3GLeft { get; set; }
        public double Offset3GRight { get; set; }
        public int StingerExposure { get; set; }
        public int StingerExposure1 { get; set; }
        public int StingerExposure2 { get; set; }

    }
}
