/*
 * Holds two calibration points and a tool axis. Length is recomputed on every read from B minus A,
 * so it always follows later changes to either point.
 */
using Quadavex.LiveArc.Mathematics;

namespace Quadavex.LiveArc.ServiceModels.Models
{
    public class WeldJointCalibration
    {
        public Vector3 CalibrationPointA { get; set; }

        public Vector3 CalibrationPointB { get; set; }

        public Vector3 CalibrationToolAxis { get; set; }

        //Calculated properties
        public double Length
        {
            get 
            {
                return Vector3.Subtract(CalibrationPointB, CalibrationPointA).Length();
            }
        }
    }
}
