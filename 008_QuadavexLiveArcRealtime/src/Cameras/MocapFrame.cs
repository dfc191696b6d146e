using System.Collections.Generic;
using Quadavex.LiveArc.Mathematics;
using Quadavex.LiveArc.Realtime.RigidBodies;

namespace Quadavex.LiveArc.Realtime.Cameras
{
    /// <summary>
    /// One frame of motion capture: the rigid bodies and loose markers seen, positions in mm, and
    /// its times in ms (NormalizedTimeStamp counts from the first frame of the run).
    /// </summary>
    public class MocapFrame
    {
        public int FrameId;
        public bool IncludesRigidBodies;
        public bool IncludesRigidBodyMarkers;
        public bool IncludesOtherMarkers;
        public long TimeStamp;
        public long NormalizedTimeStamp;
        public long DeltaTime;
        public RigidBodyList RigidBodyList = new RigidBodyList();
        public List<Vector3> MarkerList = new List<Vector3>();

        public MocapFrame()
        {
        }

        public MocapFrame(int frameId)
        {
            FrameId = frameId;
        }
    }

    /// <summary>
    /// The camera's set of markers. Nothing is read from it yet.
    /// </summary>
    public class MocapMarkerSet
    {
    }
}
