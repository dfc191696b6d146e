/*
 * Interpolates a clamp up direction at a Y position between calibrated low and high Y/up-vector
 * pairs; the down direction is its negation.
 */
using Quadavex.LiveArc.Mathematics;

namespace Quadavex.LiveArc.ServiceModels.Models
{
	public class ClampUpDownCalculator
	{
		public float ClampLowYPosition { get; set; }
		public Vector3 ClampLowUpVector { get; set; }
		public float ClampHighYPosition { get; set; }
		public Vector3 ClampHighUpVector { get; set; }

		public Vector3 GetClampUpVector(float clampYPosition)
		{
			// Fraction of the way from low to high Y; for low 10, high 30 and Y 15 it is 0.25.
			float percentUpFromLow = (clampYPosition - ClampLowYPosition)/(ClampHighYPosition - ClampLowYPosition); 

			// Linear interpolate between the clamp up vectors.
			Vector3 clampUp = Vector3.Lerp(ClampLowUpVector, ClampHighUpVector, percentUpFromLow);

			// Re-normalize the clamp up - more accurate this way.
			clampUp = Vector3.Normalize(clampUp);

			return clampUp;
		}


		public Vector3 GetClampDownVector(float clampYPosition)
		{
			return -GetClampUpVector(clampYPosition);
		}
	}
}
