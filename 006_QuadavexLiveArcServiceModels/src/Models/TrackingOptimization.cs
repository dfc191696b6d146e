/*
 * Holds tracking calibration for one joint position: a tracking-optimized flag and, for each of
 * the left, top and right sides, an aim error, a CTWD error and a contact tip offset. The
 * Calculate methods pass one side's stored offset and errors to the injected calculator. The Reset
 * methods zero one side.
 */
using System.Runtime.Serialization;
using Quadavex.LiveArc.Mathematics;

namespace Quadavex.LiveArc.ServiceModels.Models
{
	public class TrackingOptimization
	{
		public bool IsOptimizedForTracking { get; set; }

		public double LeftAimErrorForOffsetCalculation { get; set; }

		public double LeftCTWDErrorForOffsetCalculation { get; set; }

		public Vector3 LeftContactTipOffset { get; set; }

		public double TopAimErrorForOffsetCalculation { get; set; }

		public double TopCTWDErrorForOffsetCalculation { get; set; }

		public Vector3 TopContactTipOffset { get; set; }

		public double RightAimErrorForOffsetCalculation { get; set; }

		public double RightCTWDErrorForOffsetCalculation { get; set; }

		public Vector3 RightContactTipOffset { get; set; }

		[IgnoreDataMember]
		public string Notes { get; set; }

		/// <summary>
		/// Excluded from serialization, so it has to be assigned before any Calculate method is
		/// called; if it is left null, those calls throw NullReferenceException.
		/// </summary>
		[IgnoreDataMember]
		public ITrackingOptimizationOffsetCalculator TrackingOptimizationOffsetCalculator { get; set; }

		#region Methods

		/// <summary>
		/// Returns the new offset without storing it; LeftContactTipOffset changes only if the
		/// caller assigns the result.
		/// </summary>
		public Vector3 CalculateLeftAimOffset()
		{
			return TrackingOptimizationOffsetCalculator.CalculateLeftAimOffset(LeftContactTipOffset, LeftAimErrorForOffsetCalculation, LeftCTWDErrorForOffsetCalculation);
		}

		public Vector3 CalculateTopAimOffset()
		{
			return TrackingOptimizationOffsetCalculator.CalculateTopAimOffset(TopContactTipOffset, TopAimErrorForOffsetCalculation, TopCTWDErrorForOffsetCalculation);
		}

		public Vector3 CalculateRightAimOffset()
		{
			return TrackingOptimizationOffsetCalculator.CalculateRightAimOffset(RightContactTipOffset, RightAimErrorForOffsetCalculation, RightCTWDErrorForOffsetCalculation);
		}

		/// <summary>
		/// Leaves IsOptimizedForTracking and Notes as they are.
		/// </summary>
		public void ResetLeft()
		{
			LeftAimErrorForOffsetCalculation = 0;
			LeftCTWDErrorForOffsetCalculation = 0;
			LeftContactTipOffset = Vector3.Zero;
		}

		public void ResetTop()
		{
			TopAimErrorForOffsetCalculation = 0;
			TopCTWDErrorForOffsetCalculation = 0;
			TopContactTipOffset = Vector3.Zero;
		}

		public void ResetRight()
		{
			RightAimErrorForOffsetCalculation = 0;
			RightCTWDErrorForOffsetCalculation = 0;
			RightContactTipOffset = Vector3.Zero;
		}

		#endregion

	}
}
