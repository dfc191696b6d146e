/*
 * Base for the exporters here, holding the settings they all share: frame range, frame rate and
 * scale. Both constructors seed the range and rate from public static defaults when the object is
 * built. Changing those statics therefore affects only exporters created afterwards. Scale is not
 * seeded and stays 0 until a subclass or caller sets it.
 */
using System;

namespace NMotive
{
    /// <summary>
    /// Provides the framework for exporting motion capture calibration and
    /// performance data to disk.
    /// </summary>
    public class Exporter : ExporterBase
    {
        #region public members
        
        /// <summary>
        /// Start defaults to Int32.MaxValue and end to Int32.MinValue, so a freshly built exporter
        /// has StartFrame greater than EndFrame.
        /// </summary>
        public static int DefaultStartFrame = Int32.MaxValue;
        public static int DefaultEndFrame = Int32.MinValue;
        public static double DefaultFrameRate = -1.0f;

        #endregion

        #region private members

        private int m_startFrame;
        private int m_endFrame;
        private float m_frameRate;
        private float m_scale;                  // Scale applied to all exported values
        
        #endregion

        #region properties

        public int StartFrame
        {
            get { return m_startFrame; }
            set { m_startFrame = value; }
        }

        public int EndFrame
        {
            get { return m_endFrame; }
            set { m_endFrame = value; }
        }

        public float FrameRate
        {
            get { return m_frameRate; }
            set { m_frameRate = value; }
        }

        public float Scale
        {
            get { return m_scale; }
            set { m_scale = value; }
        }

        #endregion

        #region constructors
        internal unsafe Exporter(MoCapCore.cIExporter* nativeExporter)
            : base(nativeExporter)
        {
            try
            {
                // The double default is narrowed to float, and -1.0 converts exactly.
                m_frameRate = (float)DefaultFrameRate;
                m_startFrame = DefaultStartFrame;
                m_endFrame = DefaultEndFrame;
            }
            catch
            {
                base.Dispose(true);
                throw;
            }
        }

        /// <summary>
        /// Does the same seeding as the internal constructor, but no native pointer reaches
        /// ExporterBase.
        /// </summary>
        public Exporter()
        {
            try
            {
                m_frameRate = (float)DefaultFrameRate;
                m_startFrame = DefaultStartFrame;
                m_endFrame = DefaultEndFrame;
            }
            catch
            {
                base.Dispose(true);
                throw;
            }
        }

        #endregion
    }
}
