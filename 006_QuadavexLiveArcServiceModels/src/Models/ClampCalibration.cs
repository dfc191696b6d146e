/*
 * Stores a clamp calibration for both sides, each as a surface normal plus a low and a high Y
 * position with an up vector at each. IsRightSideActive selects which side the Active properties
 * return, converting the stored Vector3C values to Vector3. The flag and all the derived
 * properties are marked IgnoreDataMember, so only the raw per-side values take part in
 * serialization.
 */
using System.Runtime.Serialization;
using Quadavex.LiveArc.Mathematics;

namespace Quadavex.LiveArc.ServiceModels.Models
{
	public class ClampCalibration
	{
		/// <summary>
		/// Indicates if we are using the right or left side of the tip right now.
		/// </summary>
		[IgnoreDataMember]
		public bool IsRightSideActive { get; set; }

		public Vector3C RightSurfaceNormal { get; set; }
		public float RightClampLowYPosition { get; set; }
		public Vector3C RightClampLowUpVector { get; set; }
		public float RightClampHighYPosition { get; set; }
		public Vector3C RightClampHighUpVector { get; set; }

		public Vector3C LeftSurfaceNormal { get; set; }
		public float LeftClampLowYPosition { get; set; }
		public Vector3C LeftClampLowUpVector { get; set; }
		public float LeftClampHighYPosition { get; set; }
		public Vector3C LeftClampHighUpVector { get; set; }

		/// <summary>
		/// Computed on every read with nothing cached, so switching IsRightSideActive changes all
		/// five Active values at once.
		/// </summary>
		[IgnoreDataMember]
		public Vector3 ActiveSurfaceNormal
		{
			get { return IsRightSideActive ? RightSurfaceNormal.ToVector3() : LeftSurfaceNormal.ToVector3(); }
		}

		[IgnoreDataMember]
		public float ActiveClampLowYPosition
		{
			get { return IsRightSideActive ? RightClampLowYPosition : LeftClampLowYPosition; }
		}

		[IgnoreDataMember]
		public float ActiveClampHighYPosition
		{
			get { return IsRightSideActive ? RightClampHighYPosition : LeftClampHighYPosition; }
		}

		[IgnoreDataMember]
		public Vector3 ActiveClampLowUpVector
		{
			get { return IsRightSideActive ? RightClampLowUpVector.ToVector3() : LeftClampLowUpVector.ToVector3(); }
		}

		[IgnoreDataMember]
		public Vector3 ActiveClampHighUpVector
		{
			get { return IsRightSideActive ? RightClampHighUpVector.ToVector3() : LeftClampHighUpVector.ToVector3(); }
		}

		/// <summary>
		/// Starts with the left side active and all vectors zero, so the Active values are zero
		/// vectors and 0.0 until calibration data is assigned.
		/// </summary>
		public ClampCalibration()
		{
			IsRightSideActive = false;
			RightSurfaceNormal = Vector3C.Zero;
			RightClampLowYPosition = 0.0f;
			RightClampLowUpVector = Vector3C.Zero;
			RightClampHighYPosition = 0.0f;
			RightClampHighUpVector = Vector3C.Zero;
			LeftSurfaceNormal = Vector3C.Zero;
			LeftClampLowYPosition = 0.0f;
			LeftClampLowUpVector = Vector3C.Zero;
			LeftClampHighYPosition = 0.0f;
			LeftClampHighUpVector = Vector3C.Zero;
		}
	}
}
