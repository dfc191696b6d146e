/*
 * Integer-backed enum where Fillet is 0 and Groove is 1.
 */
using Quadavex.LiveArc.Mathematics;

namespace Quadavex.LiveArc.ServiceModels
{
    public enum WeldType : int
    {
        Fillet,
        Groove,         
    }
}
