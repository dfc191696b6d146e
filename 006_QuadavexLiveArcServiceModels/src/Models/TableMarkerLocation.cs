using Quadavex.LiveArc.Mathematics;
using ServiceStack.ServiceHost;
using System.ComponentModel;

namespace Quadavex.LiveArc.ServiceModels.Models
{
    /// <summary>
    /// Request carrying the four table marker positions; answered with a TableNormalOffsetResponse.
    /// </summary>
    [Description("TableMarkerLocation Service")]
    [Route("/TableMarkerLocation")]
    public class TableMarkerLocation : IReturn<TableNormalOffsetResponse>
    {
        public TableMarkerLocation()
        {
            FrontLeftMarkerPosition = new Vector3C(0f, 0f, 0f);
            FrontRightMarkerPosition = new Vector3C(0f, 0f, 0f);
            RearRightMarkerPosition = new Vector3C(0f, 0f, 0f);
            RearLeftMarkerPosition = new Vector3C(0f, 0f, 0f);
            // A new instance asks for calibration by default, so zero marker positions are never
            // taken as a calibrated table.
            TableRequiresCalibration = true;
        }

        /// <summary>
        /// Front left table marker position
        /// </summary>
        public Vector3C FrontLeftMarkerPosition { get; set; }

        /// <summary>
        /// Front right table marker position
        /// </summary>
        public Vector3C FrontRightMarkerPosition { get; set; }

        /// <summary>
        /// Rear right table marker position
        /// </summary>
        public Vector3C RearRightMarkerPosition { get; set; }

        /// <summary>
        /// Rear left table marker position
        /// </summary>
        public Vector3C RearLeftMarkerPosition { get; set; }

        /// <summary>
        /// Tells whether to calculate or recalculate table position and orientation
        /// </summary>
        public bool TableRequiresCalibration { get; set; }
    }
}
