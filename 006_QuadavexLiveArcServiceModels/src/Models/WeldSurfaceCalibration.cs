/*
 * Holds one vector, the normal of the weld surface.
 */
using Quadavex.LiveArc.Mathematics;

namespace Quadavex.LiveArc.ServiceModels.Models
{
    public class WeldSurfaceCalibration
    {
        public Vector3 WeldSurfaceNormal { get; set; }
    }
}
