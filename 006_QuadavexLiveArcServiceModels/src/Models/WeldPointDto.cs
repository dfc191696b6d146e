/*
 * String constants for vertical progression and test location, and integer codes for calibration
 * handedness: 0 is right-handed, 1 is left-handed.
 */
namespace Quadavex.LiveArc.ServiceModels.Models
{
	public class VerticalProgressions
	{
		public const string Up = "Up";
		public const string Down = "Down";
		public const string NA = "N/A";
	}

	#region Test Location
	public class TestLocations
	{
		public const string Arm = "Arm";
		public const string Table = "Table";
	}
	#endregion

	#region CalibrationPosition
	public class CalibrationPositionIndicators
	{
		public const int RightHanded = 0;
		public const int LeftHanded = 1;
	}

	#endregion
}
