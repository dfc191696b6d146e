/*
 * Request DTO routed at /TrackingOptimizations holding one TrackingOptimization for each supported
 * joint position (2F, 3F, 4F and 1G to 4G), all created by the constructor. Both lookups resolve a
 * position the same way. The fillet string is checked first and the groove string only when the
 * fillet one contains no "F", then an exact switch picks the property. The Reset methods fan out
 * one side's reset to all seven entries.
 */
using System.ComponentModel;
using ServiceStack.ServiceHost;

namespace Quadavex.LiveArc.ServiceModels.Models
{
	[Description("TrackingOptimizations Service")]
	[Route("/TrackingOptimizations")]
	public class TrackingOptimizations
	{
		public TrackingOptimizations()
		{
			TrackingOptimization2F = new TrackingOptimization();
			TrackingOptimization3F = new TrackingOptimization();
			TrackingOptimization4F = new TrackingOptimization();
			TrackingOptimization1G = new TrackingOptimization();
			TrackingOptimization2G = new TrackingOptimization();
			TrackingOptimization3G = new TrackingOptimization();
			TrackingOptimization4G = new TrackingOptimization();
		}

		#region Tracking offset configurations

		// For not we will only support tracking configurations in certain joint types.
		public TrackingOptimization TrackingOptimization2F { get; set; }
		public TrackingOptimization TrackingOptimization3F { get; set; }
		public TrackingOptimization TrackingOptimization4F { get; set; }
		public TrackingOptimization TrackingOptimization1G { get; set; }
		public TrackingOptimization TrackingOptimization2G { get; set; }
		public TrackingOptimization TrackingOptimization3G { get; set; }
		public TrackingOptimization TrackingOptimization4G { get; set; }

		/// <summary>
		/// Returns the live stored instance, so changes to it show up here, and returns null when
		/// no case matches. A fillet string containing "F" blocks the groove check even if it
		/// matches no case, so ("1F", "2G") returns null. filletPosition is always dereferenced and
		/// groovePosition only when the fillet check fails, so a null there throws
		/// NullReferenceException.
		/// </summary>
		public TrackingOptimization GetTrackingOptimizationByJointType(string filletPosition, string groovePosition)
		{
			
			TrackingOptimization trackingOptimization = null;

			if(filletPosition.Contains("F"))
			{
				// This is a fillet configuration.
				switch(filletPosition)
				{
					case "2F":
						trackingOptimization = TrackingOptimization2F;
						break;
					case "3F":
						trackingOptimization = TrackingOptimization3F;
						break;
					case "4F":
						trackingOptimization = TrackingOptimization4F;
						break;
				}
			}
			else if(groovePosition.Contains("G"))
			{
				// This is a groove configuration.
				switch(groovePosition)
				{
					case "1G":
						trackingOptimization = TrackingOptimization1G;
						break;
					case "2G":
						trackingOptimization = TrackingOptimization2G;
						break;
					case "3G":
						trackingOptimization = TrackingOptimization3G;
						break;
					case "4G":
						trackingOptimization = TrackingOptimization4G;
						break;
				}
			}
			
			return trackingOptimization;
		}

		/// <summary>
		/// Takes groove before fillet, the reverse of GetTrackingOptimizationByJointType.
		/// trackingOpt starts false, so an unmatched position selects the accuracy-optimized name.
		/// For "3F" with TrackingOptimization3F.IsOptimizedForTracking true, it returns
		/// trackingOptimizedProjectFileName.
		/// </summary>
		public string GetProjectFileNameForPosition(string groovePosition, string filletPosition, string trackingOptimizedProjectFileName, string accuracyOptimizedProjectFileName)
		{
			string projectFileName;
			bool trackingOpt = false;

			if(filletPosition.Contains("F"))
			{
				// This is a fillet configuration.
				switch(filletPosition)
				{
					case "2F":
						trackingOpt = TrackingOptimization2F.IsOptimizedForTracking;
						break;
					case "3F":
						trackingOpt = TrackingOptimization3F.IsOptimizedForTracking;
						break;
					case "4F":
						trackingOpt = TrackingOptimization4F.IsOptimizedForTracking;
						break;
				}
			}
			else if(groovePosition.Contains("G"))
			{
				// This is a groove configuration.
				switch(groovePosition)
				{
					case "1G":
						trackingOpt = TrackingOptimization1G.IsOptimizedForTracking;
						break;
					case "2G":
						trackingOpt = TrackingOptimization2G.IsOptimizedForTracking;
						break;
					case "3G":
						trackingOpt = TrackingOptimization3G.IsOptimizedForTracking;
						break;
					case "4G":
						trackingOpt = TrackingOptimization4G.IsOptimizedForTracking;
						break;
				}
			}

			projectFileName = trackingOpt ? trackingOptimizedProjectFileName : accuracyOptimizedProjectFileName;

			return projectFileName;
		}

		#endregion

		/// <summary>
		/// Each entry must be non-null. If one is replaced by null through its setter, this and the
		/// other Reset methods throw partway, after the earlier entries were already reset.
		/// </summary>
		public void ResetLeft()
		{
			TrackingOptimization2F.ResetLeft();
			TrackingOptimization3F.ResetLeft();
			TrackingOptimization4F.ResetLeft();
			TrackingOptimization1G.ResetLeft();
			TrackingOptimization2G.ResetLeft();
			TrackingOptimization3G.ResetLeft();
			TrackingOptimization4G.ResetLeft();
		}

		public void ResetTop()
		{
			TrackingOptimization2F.ResetTop();
			TrackingOptimization3F.ResetTop();
			TrackingOptimization4F.ResetTop();
			TrackingOptimization1G.ResetTop();
			TrackingOptimization2G.ResetTop();
			TrackingOptimization3G.ResetTop();
			TrackingOptimization4G.ResetTop();
		}

		public void ResetRight()
		{
			TrackingOptimization2F.ResetRight();
			TrackingOptimization3F.ResetRight();
			TrackingOptimization4F.ResetRight();
			TrackingOptimization1G.ResetRight();
			TrackingOptimization2G.ResetRight();
			TrackingOptimization3G.ResetRight();
			TrackingOptimization4G.ResetRight();
		}
	}
}
