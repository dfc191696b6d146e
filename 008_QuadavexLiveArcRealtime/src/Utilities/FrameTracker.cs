/*
 * Counts Update calls since the last Reset and reports when the count has passed TriggerFrame;
 * with TriggerFrame 3, FramesHaveElapsed turns true on the fourth Update.
 */
namespace Quadavex.LiveArc.Realtime.Utilities
{
    public class FrameTracker
    {
        public int TriggerFrame { get; set; }
        public bool FramesHaveElapsed
        {
            get
            {
                return _frameCount > TriggerFrame;
            }
        }
        
        private int _frameCount = 0;
        public void Update()
        {
            _frameCount++;
        }
        public void Reset()
        {
            _frameCount = 0;
        }


    }


}
