/*
 * Holds calibration geometry for three rigid bodies of a smart gun (top, left and right), each
 * with a torch axis, a contact tip position, a side vector and three LED vectors. The constructor
 * starts every vector at zero. ResetLEDCalibrations clears only the side and LED vectors, so torch
 * axes and tip positions survive it. The two offset methods read one body's side vector and torch
 * axis, build a third axis from their cross product, and move that body's contact tip along all
 * three. ToString writes every vector, grouped by body.
 */
using Quadavex.LiveArc.Mathematics;
using System.Text;

namespace Quadavex.LiveArc.ServiceModels.Models
{
    public class SmartGunCalibration
    {  
        /// <summary>
        /// Used as the Z axis of the top body's offset frame; ResetLEDCalibrations leaves it
        /// unchanged.
        /// </summary>
        public Vector3C TopTorchAxisVector { get; set; }

        /// <summary>
        /// Base point that GetContactTipPositionAdjustedByOffset adds offsets to for the top side.
        /// </summary>
        public Vector3C TopContactTipPosition { get; set; }

        /// <summary>
        /// Used as the X axis of the top body's offset frame and also cleared by
        /// ResetLEDCalibrations.
        /// </summary>
        public Vector3C SideVectorForTopRigidBody { get; set; }      

        public Vector3C LeftLEDVectorForTopRigidBody { get; set; }

        public Vector3C RightLEDVectorForTopRigidBody { get; set; }     

        public Vector3C TopLEDVectorForTopRigidBody { get; set; }

        public Vector3C LeftTorchAxisVector { get; set; }

        public Vector3C LeftContactTipPosition { get; set; }

        public Vector3C SideVectorForLeftRigidBody { get; set; }       

        public Vector3C LeftLEDVectorForLeftRigidBody { get; set; }

        public Vector3C RightLEDVectorForLeftRigidBody { get; set; }

        public Vector3C TopLEDVectorForLeftRigidBody { get; set; }

        public Vector3C RightTorchAxisVector { get; set; }

        public Vector3C RightContactTipPosition { get; set; }

        public Vector3C SideVectorForRightRigidBody { get; set; }

        public Vector3C LeftLEDVectorForRightRigidBody { get; set; }

        public Vector3C RightLEDVectorForRightRigidBody { get; set; }

        public Vector3C TopLEDVectorForRightRigidBody { get; set; }

        public SmartGunCalibration()
        {
            TopTorchAxisVector = Vector3C.Zero;
            TopContactTipPosition = Vector3C.Zero;
            LeftTorchAxisVector = Vector3C.Zero;
            LeftContactTipPosition = Vector3C.Zero;
            RightTorchAxisVector = Vector3C.Zero;
            RightContactTipPosition = Vector3C.Zero;

            // The constructor zeroes the six torch and tip vectors itself and delegates the other
            // twelve to this call, so all eighteen properties start at zero.
            ResetLEDCalibrations();
        }

        /// <summary>
        /// If this runs after calibration, the side vectors become zero while torch axes and tips
        /// remain, so a later offset call keeps only the Z shift along the torch axis: the X term
        /// and the cross-product Y term both collapse to zero.
        /// </summary>
        public void ResetLEDCalibrations()
        {
            SideVectorForTopRigidBody = Vector3C.Zero;
            LeftLEDVectorForTopRigidBody = Vector3C.Zero;
            RightLEDVectorForTopRigidBody = Vector3C.Zero;
            TopLEDVectorForTopRigidBody = Vector3C.Zero;

            SideVectorForLeftRigidBody = Vector3C.Zero;
            LeftLEDVectorForLeftRigidBody = Vector3C.Zero;
            RightLEDVectorForLeftRigidBody = Vector3C.Zero;
            TopLEDVectorForLeftRigidBody = Vector3C.Zero;

            SideVectorForRightRigidBody = Vector3C.Zero;
            LeftLEDVectorForRightRigidBody = Vector3C.Zero;
            RightLEDVectorForRightRigidBody = Vector3C.Zero;
            TopLEDVectorForRightRigidBody = Vector3C.Zero;
        }

        public Vector3 GetContactTipPositionAdjustedByOffset(string side, Vector3 offset)
        {
            Vector3 sideVector = Vector3.Zero;
            Vector3 torchVector = Vector3.Zero;
            Vector3 adjustContactTipPosition = Vector3.Zero;

            // The match is an exact, case-sensitive string compare against the SmartgunSides
            // constants; any other value, null included, leaves all three vectors zero, so the
            // method returns Vector3.Zero whatever the offset.
            switch (side)
            {
                case SmartgunSides.LeftSide:
                    sideVector = SideVectorForLeftRigidBody.ToVector3();
                    torchVector = LeftTorchAxisVector.ToVector3();
                    adjustContactTipPosition = LeftContactTipPosition.ToVector3();
                    break;

                case SmartgunSides.TopSide:
                    sideVector = SideVectorForTopRigidBody.ToVector3();
                    torchVector = TopTorchAxisVector.ToVector3();
                    adjustContactTipPosition = TopContactTipPosition.ToVector3();
                    break;

                case SmartgunSides.RightSide:
                    sideVector = SideVectorForRightRigidBody.ToVector3();
                    torchVector = RightTorchAxisVector.ToVector3();
                    adjustContactTipPosition = RightContactTipPosition.ToVector3();
                    break;
            }

            // The operand order fixes the Y direction, and swapping it flips the sign of every Y
            // offset. This axis is only unit length when side and torch are unit length and
            // perpendicular.
            Vector3 adjacentAxis = Vector3.Cross(sideVector, torchVector);

            // Each component is scaled by 25.4 before it multiplies its axis. With side (1,0,0),
            // torch (0,0,1) and offset (1,2,0.5), the cross product is (0,-1,0), so the shifts are
            // (25.4,0,0), (0,-50.8,0) and (0,0,12.7).
            Vector3 xOffsetVector = offset.X * 25.4f * sideVector;

            Vector3 zOffsetVector = offset.Z * 25.4f * torchVector;

            Vector3 yOffsetVector = offset.Y * 25.4f * adjacentAxis;

            // Continuing that example, the result is the tip position plus (25.4,-50.8,12.7).
            Vector3 adjustedContactTipPosition = adjustContactTipPosition + xOffsetVector + zOffsetVector + yOffsetVector;

            return adjustedContactTipPosition;
        }

        /// <summary>
        /// Produces the same result as GetContactTipPositionAdjustedByOffset with
        /// SmartgunSides.LeftSide, but is fixed to the left body's vectors.
        /// </summary>
        public Vector3 CalculateOffsetLeftContactTipPosition(Vector3 offset)
        {
            var sideVectorLeft = SideVectorForLeftRigidBody.ToVector3();
            var torchVectorLeft = LeftTorchAxisVector.ToVector3();

            Vector3 adjacentAxis = Vector3.Cross(sideVectorLeft, torchVectorLeft);

            Vector3 xOffsetVector = offset.X * 25.4f * sideVectorLeft;

            Vector3 zOffsetVector = offset.Z * 25.4f * torchVectorLeft;

            Vector3 yOffsetVector = offset.Y * 25.4f * adjacentAxis;

            Vector3 adjustedContactTipPosition = LeftContactTipPosition.ToVector3() + xOffsetVector + zOffsetVector + yOffsetVector;

            return adjustedContactTipPosition;
        }

        /// <summary>
        /// Writes three blocks in top, left, right order, each under the same header line and
        /// separated by a blank line. The dashed closing line appears only once, after the last
        /// block. Each vector's text comes from Vector3C's own string conversion.
        /// </summary>
        public override string ToString()
        {
            var str = new StringBuilder();
            str.AppendLine("--SmartGun Calibration--");
            str.AppendLine("TopTorchAxisVector: " + TopTorchAxisVector);
            str.AppendLine("TopContactTipPosition: " + TopContactTipPosition);
            str.AppendLine("SideVectorForTopRigidBody: " + SideVectorForTopRigidBody);
            str.AppendLine("LeftLEDVectorForTopRigidBody: " + LeftLEDVectorForTopRigidBody);
            str.AppendLine("RightLEDVectorForTopRigidBody: " + RightLEDVectorForTopRigidBody);
            str.AppendLine("TopLEDVectorForTopRigidBody: " + TopLEDVectorForTopRigidBody);

            str.AppendLine(string.Empty);

            str.AppendLine("--SmartGun Calibration--");
            str.AppendLine("LeftTorchAxisVector: " + LeftTorchAxisVector);
            str.AppendLine("LeftContactTipPosition: " + LeftContactTipPosition);
            str.AppendLine("SideVectorForLeftRigidBody: " + SideVectorForLeftRigidBody);
            str.AppendLine("LeftLEDVectorForLeftRigidBody: " + LeftLEDVectorForLeftRigidBody);
            str.AppendLine("RightLEDVectorForLeftRigidBody: " + RightLEDVectorForLeftRigidBody);
            str.AppendLine("TopLEDVectorForLeftRigidBody: " + TopLEDVectorForLeftRigidBody);

            str.AppendLine(string.Empty);

            str.AppendLine("--SmartGun Calibration--");
            str.AppendLine("RightTorchAxisVector: " + RightTorchAxisVector);
            str.AppendLine("RightContactTipPosition: " + RightContactTipPosition);
            str.AppendLine("SideVectorForRightRigidBody: " + SideVectorForRightRigidBody);
            str.AppendLine("LeftLEDVectorForRightRigidBody: " + LeftLEDVectorForRightRigidBody);
            str.AppendLine("RightLEDVectorForRightRigidBody: " + RightLEDVectorForRightRigidBody);
            str.AppendLine("TopLEDVectorForRightRigidBody: " + TopLEDVectorForRightRigidBody);
            str.AppendLine("------------------------");

            return str.ToString();
        }
    }
}
