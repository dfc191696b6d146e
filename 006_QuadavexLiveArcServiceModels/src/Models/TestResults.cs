/*
 * String constants for test outcomes, so results are written and compared with one fixed spelling.
 */
namespace Quadavex.LiveArc.ServiceModels.Models
{
	public class TestResults
	{
		public const string Pass = "Pass";
		public const string Fail = "Fail";
		public const string FailNoArc = "FailNoArc";
		public const string FailToShort = "FailTooShort";
		public const string Incomplete = "Incomplete";
	}
}
