using System;
using System.Linq;

using MoCapCore;

namespace NMotive
{
  /// <summary>
  /// Exports video from a trial, reading frames at the rate set by FrameRate.
  /// </summary>
  public class VideoExporter : ExporterBase
  {
    /// <summary>
	/// How often a frame should be read from the source video.
	/// </summary>
	public FrameRateValue FrameRate { get; set; }

    /// <summary>
    /// This enum is used to determine how quickly the video should be sampled.
    /// </summary>
    public enum FrameRateValue
    {
      /// <summary>
      /// Each value is a divider: 4 keeps one frame in four, so 120 fps source video gives 30 fps.
      /// </summary>
      Quarter = 4,
      Half = 2,
      Full = 1,
    }
  }
}
