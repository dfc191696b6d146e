/*
 * Holds one tracked rigid body's pose and marker layout, and turns the pose into a transform. The
 * pose is kept as x, y, z plus Yaw, Pitch and Roll in degrees. BuildMatrix rebuilds _matrix from
 * these on every read of Matrix or MatrixInverse, so changed properties take effect at the next
 * read without any refresh call. MarkersInCameraSpace, ContainsMarker and Centroid each pass the
 * Markers list through that matrix, and ToString gives a one-line status.
 */
using Quadavex.LiveArc.Mathematics;
using System;
using System.Collections.Generic;

namespace Quadavex.LiveArc.Realtime.RigidBodies
{
    public class RigidBody
    {
        #region fields
        /// <summary>
        /// Rebuilt by BuildMatrix on each read of Matrix or MatrixInverse, so it only holds the
        /// last result and never goes stale.
        /// </summary>
        private Matrix _matrix;
        /// <summary>
        /// Overwritten by every read of MatrixInverse.
        /// </summary>
        private Matrix _inverseMatrix;
        /// <summary>
        /// Reused buffer that MarkersInCameraSpace clears and refills, so a list returned earlier
        /// changes on the next read.
        /// </summary>
        private List<Vector3> _markersInCameraSpace;
        #endregion

        #region properties
        public int Index { get; set; }
        public string Name { get; set; }
        public int Id { get; set; }
        public bool Tracked { get; set; }
        public float x { get; set; }
        public float y { get; set; }
        public float z { get; set; }
        public float qw { get; set; }
        public float qx { get; set; }
        public float qy { get; set; }
        public float qz { get; set; }
        /// <summary>
        /// Angles are in degrees and BuildMatrix converts them to radians; Yaw turns about Y, Pitch
        /// about X, Roll about Z.
        /// </summary>
        public float Yaw { get; set; }
        public float Pitch { get; set; }
        public float Roll { get; set; }
        public List<Vector3> Markers { get; set; }
        public List<Vector3> MarkersInCameraSpace 
        {
            get
            {
                // Callers share this one list rather than getting a new one, so copy it if it must
                // outlive the next read.
                _markersInCameraSpace.Clear();

                for (int i = 0; i < Markers.Count; i++)
                {
                    // Matrix is read once per marker, so the pose matrix is rebuilt for every
                    // marker.
                    _markersInCameraSpace.Add(
                        Vector3.Transform(Markers[i], Matrix));
                }
                return _markersInCameraSpace;
            }
        }

        public Vector3 Position
        {
            get
            {
                return new Vector3(x, y, z);
            }
        }
        
        /// <summary>
        /// Moves each marker into camera space and returns true at the first one strictly closer
        /// than tolerance to the given point; with no markers it returns false. With tolerance 2, a
        /// marker 1.5 away gives true and one exactly 2.0 away does not.
        /// </summary>
        public bool ContainsMarker(Vector3 positionInCameraSpace, float tolerance)
        {
            bool isFound = false;

            //move all the markers to camera space and find it there
            foreach(Vector3 stingerMarker in Markers)
            {
                Vector3 stingerMarkerInCameraSpace = Vector3.Transform(stingerMarker, Matrix);

                // Euclidean distance between the moved marker and the point.
                float distanceOffBy = Vector3.Subtract(stingerMarkerInCameraSpace, positionInCameraSpace).Length();

                if (distanceOffBy < tolerance)
                {
                    isFound = true;
                    break;
                }
            }   
         
            return isFound;
        }

        public Matrix Matrix
        {
            get
            {
                BuildMatrix();
                return _matrix;
            }
        }

        public Matrix MatrixInverse
        {
            get
            {
                BuildMatrix();
                // Inverts the freshly built matrix and keeps the result in _inverseMatrix before
                // returning it.
                Matrix.Invert(ref _matrix, out _inverseMatrix);
                return _inverseMatrix;
            }
        }

        /// <summary>
        /// Copies the inverse matrix into a new matrix for use elsewhere.
        /// </summary>
        public void CopyInverseMatrix(out Matrix matrix)
        {
            // Reading MatrixInverse rebuilds and inverts; the out matrix is then built element by
            // element from it.
            var m = MatrixInverse;
            matrix = new Quadavex.LiveArc.Mathematics.Matrix(
                m.M11, m.M12, m.M13, m.M14, 
                m.M21, m.M22, m.M23, m.M24,
                m.M31, m.M32, m.M33, m.M34,
                m.M41, m.M42, m.M43, m.M44);
        }

        /// <summary>
        /// Find the average of the marker positions
        /// </summary>
        public Vector3 Centroid
        {
            get 
            {
                // calculate the centroid of the rigid body
                Vector3 center = Vector3.Zero;
                // Sums the markers after moving them into camera space, then divides by
                // Markers.Count, so at least one marker is expected. Moved markers (0,0,0) and
                // (2,4,6) give (1,2,3).
                foreach (Vector3 marker in Markers)
                {
                    center = center + Vector3.Transform(marker, Matrix);
                }
                center = center / Markers.Count;
                
                return center;
            }
        }

        #endregion

        #region constructors
        public RigidBody()
        {
            // Both lists start empty, so the marker members can run before any markers are added.
            Markers = new List<Vector3>();
            _markersInCameraSpace = new List<Vector3>();
        }

        #endregion

        #region __OVERRIDES___
        public override string ToString()
        {
            if (Tracked)
            {
                // z and Pitch are printed negated while the stored values stay as they are; all
                // numbers use two decimals.
                return string.Format("{6} - Pos: ({0}, {1}, {2}) Orient: ({3}, {4}, {5})",
                                            x.ToString("0.00"),
                                            y.ToString("0.00"),
                                            (z * -1).ToString("0.00"),
                                            Yaw.ToString("0.00"),
                                            (Pitch * -1).ToString("0.00"),
                                            Roll.ToString("0.00"),
                                            Name);
            }
            else
            {
                return string.Format(Name + " - NOT TRACKED");
            }
        }
        #endregion

        #region _PRIVATE_METHODS_

        private void BuildMatrix()
        {
            // Composes the rotations in X, Y, Z order; changing the order changes the resulting
            // orientation.
            Matrix rotMatrixX = Matrix.CreateRotationX(MathHelper.ToRadians(Pitch));
            Matrix rotMatrixY = Matrix.CreateRotationY(MathHelper.ToRadians(Yaw));
            Matrix rotMatrixZ = Matrix.CreateRotationZ(MathHelper.ToRadians(Roll));

            _matrix = rotMatrixX*rotMatrixY*rotMatrixZ;
            // Translation goes in the fourth column (M14, M24, M34) with M44 set to 1.
            _matrix.M14 = x;
            _matrix.M24 = y;
            _matrix.M34 = z;
            _matrix.M44 = 1;
        }

        #endregion

    }
}
