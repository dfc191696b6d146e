/*
 * Builds full paths to camera configuration files by appending fixed file names to one shared base
 * path. SetCameraFilesPath stores that base in a static field, and every property joins it to a
 * file name again on each read, so a path reflects whatever base is set at the time of reading. No
 * separator is inserted, so the base must end with one: base "Files\" gives
 * "Files\RigidBody_Test.tra", while "Files" gives "FilesRigidBody_Test.tra". Before the base is
 * set the field is null, and C# concatenation treats null as empty, so each property then returns
 * the bare file name.
 */
namespace Quadavex.LiveArc.Realtime.RigidBodies
{
    /// <summary>
    /// Uses sequential tesseract numbering (0, 1, 2, 3 etc) id assignments instead of giving specified numbers
    /// Expects to find rigid body definition files in a common location and keeps track of the associate .tra file paths for different scenarios
    /// </summary>
    public class Trackables
    {
        #region fields

        /// <summary>
        /// Shared by all callers in the process; setting it changes every path returned afterwards.
        /// </summary>
        private static string _cameraFilesPath;

        #endregion

        #region methods

        /// <summary>
        /// Stores the value as given, without checking it or adding a trailing separator.
        /// </summary>
        public static void SetCameraFilesPath(string cameraFilesPath)
        {
            _cameraFilesPath = cameraFilesPath;
        }
        #endregion
        
        #region accessors


        #region RigidBodies

        /// <summary>
        /// Rigid body definitions use the .tra extension, while project files below use .ttp.
        /// </summary>
        public static string RIGID_BODY_TEST                    { get { return _cameraFilesPath + @"RigidBody_Test.tra"; } }
        public static string RIGID_BODY_CLAMP_RIGHT             { get { return _cameraFilesPath + @"RigidBody_Clamp_Right.tra"; } }
        public static string RIGID_BODY_CLAMP_LEFT              { get { return _cameraFilesPath + @"RigidBody_Clamp_Left.tra"; } }

        #endregion //RigidBodies

        #region Projects

        /// <summary>
        /// The OOP variant differs only by the _OOP suffix in its file name.
        /// </summary>
        public static string PROJECT_CALIBRATION_TOOL                               { get { return _cameraFilesPath + @"Project_CalibrationTool.ttp"; } }
        public static string PROJECT_CALIBRATION_TOOL_OOP                           { get { return _cameraFilesPath + @"Project_CalibrationTool_OOP.ttp"; } }

        //OLD Table results
        public static string PROJECT_TABLE                                          { get { return _cameraFilesPath + @"Project_Table.ttp"; } }

        //Table for calibration
        public static string PROJECT_TABLE_CALIBRATION                              { get { return _cameraFilesPath + @"Project_Table_Calibration.ttp"; } }

        /// <summary>
        /// These project paths all follow the same pattern: base path plus a fixed Project_ file
        /// name.
        /// </summary>
        public static string PROJECT_SMARTGUN_LED_BRIGHTNESS                        { get { return _cameraFilesPath + @"Project_SmartGun_LED_Brightness.ttp"; } }
        public static string PROJECT_TACKING                                        { get { return _cameraFilesPath + @"Project_Tacking.ttp"; } }

        //Table Results 2015
        public static string PROJECT_CLAMP_CALIBRATION                              { get { return _cameraFilesPath + @"Project_Clamp_Calibration.ttp"; } }
        /// <summary>
        /// The MIN_RAYS_3 properties map to file names without a suffix, and only the MIN_RAYS_2
        /// ones add _MinRays2, so PROJECT_ARMPOSITION_SIM_MIN_RAYS_3 gives
        /// Project_ArmPositionSim.ttp.
        /// </summary>
        public static string PROJECT_ARMPOSITION_SIM_MIN_RAYS_3                     { get { return _cameraFilesPath + @"Project_ArmPositionSim.ttp"; } }
        public static string PROJECT_ARMPOSITION_SIM_MIN_RAYS_2                     { get { return _cameraFilesPath + @"Project_ArmPositionSim_MinRays2.ttp"; } }
        public static string PROJECT_ARMPOSITION_WELD_MIN_RAYS_3                    { get { return _cameraFilesPath + @"Project_ArmPositionWeld.ttp"; } }
        public static string PROJECT_ARMPOSITION_WELD_MIN_RAYS_2                    { get { return _cameraFilesPath + @"Project_ArmPositionWeld_MinRays2.ttp"; } }
        /// <summary>
        /// Same naming as the arm paths: the _3 property has no suffix and the _2 property adds
        /// _MinRays2.
        /// </summary>
        public static string PROJECT_TABLEPOSITION_SIM_AND_WELD_MIN_RAYS_3          { get { return _cameraFilesPath + @"Project_TablePositionSimAndWeld.ttp"; } }
        public static string PROJECT_TABLEPOSITION_SIM_AND_WELD_MIN_RAYS_2          { get { return _cameraFilesPath + @"Project_TablePositionSimAndWeld_MinRays2.ttp"; } }

        /// <summary>
        /// Accuracy test projects are numbered 1 to 8, plus one extra variant with a HighResidual
        /// suffix; each number is a separate file.
        /// </summary>
        public static string PROJECT_CAMERA_ACCURACY_TEST_1                         { get { return _cameraFilesPath + @"Project_Camera_Accuracy_Test_1.ttp"; } }
        public static string PROJECT_CAMERA_ACCURACY_TEST_2                         { get { return _cameraFilesPath + @"Project_Camera_Accuracy_Test_2.ttp"; } }
        public static string PROJECT_CAMERA_ACCURACY_TEST_3                         { get { return _cameraFilesPath + @"Project_Camera_Accuracy_Test_3.ttp"; } }
        public static string PROJECT_CAMERA_ACCURACY_TEST_4                         { get { return _cameraFilesPath + @"Project_Camera_Accuracy_Test_4.ttp"; } }
        public static string PROJECT_CAMERA_ACCURACY_TEST_5                         { get { return _cameraFilesPath + @"Project_Camera_Accuracy_Test_5.ttp"; } }
        public static string PROJECT_CAMERA_ACCURACY_TEST_6                         { get { return _cameraFilesPath + @"Project_Camera_Accuracy_Test_6.ttp"; } }
        public static string PROJECT_CAMERA_ACCURACY_TEST_7                         { get { return _cameraFilesPath + @"Project_Camera_Accuracy_Test_7.ttp"; } }
        public static string PROJECT_CAMERA_ACCURACY_TEST_8                         { get { return _cameraFilesPath + @"Project_Camera_Accuracy_Test_8.ttp"; } }
        public static string PROJECT_CAMERA_ACCURACY_TEST_HIGH_RESIDUAL             { get { return _cameraFilesPath + @"Project_Camera_Accuracy_Test_HighResidual.ttp"; } }


        #endregion //Projects

        #region Masks

        /// <summary>
        /// One .mask file for each camera numbered 0 to 2; a fourth camera would need its own
        /// property.
        /// </summary>
        public static string MASK_CAMERA_0          { get { return _cameraFilesPath + @"Camera0.mask"; } }
        public static string MASK_CAMERA_1          { get { return _cameraFilesPath + @"Camera1.mask"; } }
        public static string MASK_CAMERA_2          { get { return _cameraFilesPath + @"Camera2.mask"; } }

        #endregion //Masks

        #region prototyping

        /// <summary>
        /// A rigid body file under the prototyping region, built the same way as the others.
        /// </summary>
        public static string RIGIDBODY_TEMP                                { get { return _cameraFilesPath + @"RigidBody_Temp.tra"; } }

        #endregion //prototyping

        #region Smartgun

        /// <summary>
        /// The three Smartgun sides each have a separate .tra file.
        /// </summary>
        public static string RIGID_BODY_SMARTGUN_RIGHT                              { get { return _cameraFilesPath + @"RigidBody_Smartgun_Right.tra"; } }
        public static string RIGID_BODY_SMARTGUN_LEFT                               { get { return _cameraFilesPath + @"RigidBody_Smartgun_Left.tra"; } }
        public static string RIGID_BODY_SMARTGUN_TOP                                { get { return _cameraFilesPath + @"RigidBody_Smartgun_Top.tra"; } }
        /// <summary>
        /// Smartgun project files sit here with the Smartgun rigid bodies rather than in the
        /// Projects region.
        /// </summary>
        public static string PROJECT_SMARTGUN_CALIBRATION                           { get { return _cameraFilesPath + @"Project_SmartGunCalibration.ttp"; } }
        public static string PROJECT_TORCH_AXIS_MARKERS                             { get { return _cameraFilesPath + @"Project_TorchAxisMarkers.ttp"; } }

        #endregion //Smartgun

        #region SmartStinger

        /// <summary>
        /// SmartStinger has separate project files for LED calibration and for calibration.
        /// </summary>
        public static string PROJECT_SMARTSTINGER_LED_CALIBRATION                   { get { return _cameraFilesPath + @"Project_SmartStingerLEDCalibration.ttp"; } }
        public static string PROJECT_SMARTSTINGER_CALIBRATION                       { get { return _cameraFilesPath + @"Project_SmartStingerCalibration.ttp"; } }
        /// <summary>
        /// The SmartStinger sides A to D each have a separate .tra file.
        /// </summary>
        public static string RIGID_BODY_SMARTSTINGER_A                              { get { return _cameraFilesPath + @"RigidBody_SmartStinger_A.tra"; } }
        public static string RIGID_BODY_SMARTSTINGER_B                              { get { return _cameraFilesPath + @"RigidBody_SmartStinger_B.tra"; } }
        public static string RIGID_BODY_SMARTSTINGER_C                              { get { return _cameraFilesPath + @"RigidBody_SmartStinger_C.tra"; } }
        public static string RIGID_BODY_SMARTSTINGER_D                              { get { return _cameraFilesPath + @"RigidBody_SmartStinger_D.tra"; } }

        #endregion //SmartStinger

        #region Stick Weld Project
        /// <summary>
        /// The stick projects come as a setup and a weld pair, each with a table file and an arm
        /// file.
        /// </summary>
        public static string PROJECT_STICK_SETUP_TABLE                              { get { return _cameraFilesPath + @"Project_Stick_Setup_Table.ttp"; } }
        public static string PROJECT_STICK_SETUP_ARM                                { get { return _cameraFilesPath + @"Project_Stick_Setup_Arm.ttp"; } }
        public static string PROJECT_STICK_WELD_TABLE                               { get { return _cameraFilesPath + @"Project_Stick_Weld_Table.ttp"; } }
        public static string PROJECT_STICK_WELD_ARM                                 { get { return _cameraFilesPath + @"Project_Stick_Weld_Arm.ttp"; } }
        #endregion

        #endregion
    }
}
