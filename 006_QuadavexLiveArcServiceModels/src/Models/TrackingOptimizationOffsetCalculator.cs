/*
 * Maps a measured aim error and CTWD error to a new contact tip offset, with one
 * ITrackingOptimizationOffsetCalculator per joint position. Every method writes the CTWD error
 * into Z and writes the aim error, sign-flipped or not, into either X or Y. It copies only the
 * other of X and Y from the existing offset, so the existing Z is always discarded. The fillet
 * variants also scale the aim error by their multiplier field, and both errors are narrowed from
 * double to float.
 */
using Quadavex.LiveArc.Mathematics;

namespace Quadavex.LiveArc.ServiceModels.Models
{
	public class TrackingOptimizationOffsetCalculator4G : ITrackingOptimizationOffsetCalculator
	{
		public Vector3 CalculateLeftAimOffset(Vector3 existingOffset, double aimError, double ctwdError)
		{
			// Example: existing (3, 4, 5), aim 1.5 and CTWD 0.2 give (3, -1.5, 0.2). Left and
			// right write Y with opposite signs, while top writes X.
			return new Vector3(existingOffset.X, -(float)(aimError), (float)ctwdError );
		}

		public Vector3 CalculateTopAimOffset(Vector3 existingOffset, double aimError, double ctwdError)
		{
			return new Vector3(-(float)aimError, existingOffset.Y, (float)ctwdError);
		}

		public Vector3 CalculateRightAimOffset(Vector3 existingOffset, double aimError, double ctwdError)
		{
			return new Vector3(existingOffset.X, (float)aimError, (float)ctwdError);
		}
	}

	public class TrackingOptimizationOffsetCalculator3G : ITrackingOptimizationOffsetCalculator
	{
		/// <summary>
		/// Left and right both write the negated aim error into X, so for this position they give
		/// the same result for the same inputs.
		/// </summary>
		public Vector3 CalculateLeftAimOffset(Vector3 existingOffset, double aimError, double ctwdError)
		{
			return new Vector3(-(float)aimError, existingOffset.Y, (float)ctwdError);
		}

		public Vector3 CalculateTopAimOffset(Vector3 existingOffset, double aimError, double ctwdError)
		{
			return new Vector3(existingOffset.X, -(float)aimError, (float)ctwdError);
		}

		public Vector3 CalculateRightAimOffset(Vector3 existingOffset, double aimError, double ctwdError)
		{
			return new Vector3(-(float)aimError, existingOffset.Y, (float)ctwdError);
		}
	}

	public class TrackingOptimizationOffsetCalculator2G : ITrackingOptimizationOffsetCalculator
	{
		/// <summary>
		/// Left and right are identical here as well, both negating the aim error into Y; top
		/// writes it unnegated into X.
		/// </summary>
		public Vector3 CalculateLeftAimOffset(Vector3 existingOffset, double aimError, double ctwdError)
		{
			return new Vector3(existingOffset.X, -(float)aimError, (float)ctwdError);
		}

		public Vector3 CalculateTopAimOffset(Vector3 existingOffset, double aimError, double ctwdError)
		{
			return new Vector3((float)aimError, existingOffset.Y, (float)ctwdError);
		}

		public Vector3 CalculateRightAimOffset(Vector3 existingOffset, double aimError, double ctwdError)
		{
			return new Vector3(existingOffset.X, -(float)aimError, (float)ctwdError);
		}
	}

	public class TrackingOptimizationOffsetCalculator1G : ITrackingOptimizationOffsetCalculator
	{
		/// <summary>
		/// Left negates into X, right writes X unnegated, and top writes Y.
		/// </summary>
		public Vector3 CalculateLeftAimOffset(Vector3 existingOffset, double aimError, double ctwdError)
		{
			return new Vector3(-(float)aimError, existingOffset.Y, (float)ctwdError);
		}

		public Vector3 CalculateTopAimOffset(Vector3 existingOffset, double aimError, double ctwdError)
		{
			return new Vector3(existingOffset.X, (float)aimError, (float)ctwdError );
		}

		public Vector3 CalculateRightAimOffset(Vector3 existingOffset, double aimError, double ctwdError)
		{
			return new Vector3((float)aimError, existingOffset.Y, (float)ctwdError);
		}	
	}

	public class TrackingOptimizationOffsetCalculator4F : ITrackingOptimizationOffsetCalculator
	{
		public Vector3 CalculateLeftAimOffset(Vector3 existingOffset, double aimError, double ctwdError)
		{
			// All three sides compute the same thing: aim 2 gives Y = 0.707 × 2 = 1.414, with X
			// kept and Z set to the CTWD error.
			return new Vector3(existingOffset.X, multiplier * (float)aimError, (float)ctwdError);
		}

		public Vector3 CalculateTopAimOffset(Vector3 existingOffset, double aimError, double ctwdError)
		{
			return new Vector3(existingOffset.X, multiplier * (float)aimError, (float)ctwdError);
		}

		public Vector3 CalculateRightAimOffset(Vector3 existingOffset, double aimError, double ctwdError)
		{
			return new Vector3(existingOffset.X, multiplier * (float)aimError, (float)ctwdError);
		}	

		/// <summary>
		/// Per-instance and not readonly. The cast to float happens before the multiplication, so
		/// the product is computed in float.
		/// </summary>
		private float multiplier = .707f;
	}

	public class TrackingOptimizationOffsetCalculator3F : ITrackingOptimizationOffsetCalculator
	{
		public Vector3 CalculateLeftAimOffset(Vector3 existingOffset, double aimError, double ctwdError)
		{
			// Unary minus binds to the multiplier, giving -0.707 × aim in X; right gives the
			// opposite sign, and top scales into Y.
			return new Vector3(-multiplier * (float)aimError, existingOffset.Y, (float)ctwdError);
		}

		public Vector3 CalculateTopAimOffset(Vector3 existingOffset, double aimError, double ctwdError)
		{
			return new Vector3(existingOffset.X, multiplier * (float)aimError, (float)ctwdError);
		}

		public Vector3 CalculateRightAimOffset(Vector3 existingOffset, double aimError, double ctwdError)
		{
			return new Vector3(multiplier * (float)aimError, existingOffset.Y, (float)ctwdError);
		}	

		private float multiplier = .707f;
	}

	public class TrackingOptimizationOffsetCalculator2F : ITrackingOptimizationOffsetCalculator
	{
		public Vector3 CalculateLeftAimOffset(Vector3 existingOffset, double aimError, double ctwdError)
		{
			// Signs here mirror 3F: left is positive X, right is negative X and top is negative Y.
			return new Vector3(multiplier * (float)aimError, existingOffset.Y, (float)ctwdError);
		}

		public Vector3 CalculateTopAimOffset(Vector3 existingOffset, double aimError, double ctwdError)
		{
			return new Vector3(existingOffset.X, -multiplier * (float)aimError, (float)ctwdError);
		}

		public Vector3 CalculateRightAimOffset(Vector3 existingOffset, double aimError, double ctwdError)
		{
			return new Vector3(-multiplier * (float)aimError, existingOffset.Y, (float)ctwdError);
		}	

		private float multiplier = .707f;
	}

}
