/*
 * Remembers the world positions of a clamp's first three markers and later tests whether any
 * marker in a frame matches one of them. UpdateMarkers transforms the clamp's local marker offsets
 * by its current pose matrix. IsAtLeastOneClampMarkerVisible compares each loose marker with the
 * three stored positions and stops at the first one closer than the tolerance.
 */
using Quadavex.LiveArc.Mathematics;
using Quadavex.LiveArc.Realtime.RigidBodies;
using System.Collections.Generic;

namespace Quadavex.LiveArc.Realtime.Algorithms
{
    public class ClampMarkerTracker
    {
        /// <summary>
        /// A match needs a distance strictly below this value, in the same units as the marker
        /// positions.
        /// </summary>
        private float _separationTolerance = 1.0f;

        #region Public properties
        public Vector3 Marker1 { get; set; }
        public Vector3 Marker2 { get; set; }
        public Vector3 Marker3 { get; set; }
        #endregion Public properties

        public void UpdateMarkers(RigidBody clampRigidBody)
        {
            // The clamp body needs at least three markers; only indices 0 to 2 are stored.
            this.Marker1 = Vector3.Transform(clampRigidBody.Markers[0], clampRigidBody.Matrix);
            this.Marker2 = Vector3.Transform(clampRigidBody.Markers[1], clampRigidBody.Matrix);
            this.Marker3 = Vector3.Transform(clampRigidBody.Markers[2], clampRigidBody.Matrix);
        }

        public bool IsAtLeastOneClampMarkerVisible(List<Vector3> markerList)
        {
            bool atleastOneClampMarkerVisible = false;
            // An empty list returns false.
            foreach (Vector3 marker in markerList) // for each marker we have
            {
                float separationDistance = Vector3.Subtract(marker, this.Marker1).Length();
                if (separationDistance < this._separationTolerance)
                {
                    atleastOneClampMarkerVisible = true; // the marker matches a marker on the clamp. it's there. break out.
                    break;
                }
                separationDistance = Vector3.Subtract(marker, this.Marker2).Length();
                if (separationDistance < this._separationTolerance)
                {
                    atleastOneClampMarkerVisible = true;
                    break;
                }
                separationDistance = Vector3.Subtract(marker, this.Marker3).Length();
                if (separationDistance < this._separationTolerance)
                {
                    atleastOneClampMarkerVisible = true;
                    break;
                }
            }

            return atleastOneClampMarkerVisible;
        }
    }
}
