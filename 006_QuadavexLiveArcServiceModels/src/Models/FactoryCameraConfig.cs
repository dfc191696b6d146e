/*
 * Request DTO routed at /FactoryCameraConfig and typed to return FactoryCameraConfigResponse,
 * carrying a residual and the four table edge lengths, all zeroed by the constructor.
 */
using System.ComponentModel;
using ServiceStack.ServiceHost;

namespace Quadavex.LiveArc.ServiceModels.Models
{
	[Description("FactoryCameraConfig Service")]
	[Route("/FactoryCameraConfig")]
	public class FactoryCameraConfig : IReturn<FactoryCameraConfigResponse>
	{
		public FactoryCameraConfig()
		{
			Residual = 0;
			LeftTableEdgeLength = 0;
			RightTableEdgeLength = 0;
			NearTableEdgeLength = 0;
			FarTableEdgeLength = 0;
		}

		public double Residual { get; set; }
		public double LeftTableEdgeLength { get; set; }
		public double RightTableEdgeLength { get; set; }
		public double FarTableEdgeLength { get; set; }
		public double NearTableEdgeLength { get; set; }
	}
}
