/*
 * Counts how many times the reported state changes and reports when that count exceeds
 * AllowedPingPongs. The state starts at 0, the Ping value, so a first Update(Ping) counts nothing;
 * with AllowedPingPongs 2, Updates of Pong, Ping, Pong give a count of 3 and make
 * PingPongsHaveElapsed true.
 */
using System.Diagnostics;

namespace Quadavex.LiveArc.Realtime.Utilities
{
    public class PingPongTracker
    {
        public static int Ping = 0;
        public static int Pong = 1;

        public int AllowedPingPongs { get; set; }
        public bool PingPongsHaveElapsed
        {
            get
            {
                return _pingPongCount > AllowedPingPongs;
            }
        }

        private int _currentState = 0;
        private int _pingPongCount = 0;

        public void Update(int state)
        {
            if (state != _currentState)
            {
                _currentState = state;
                _pingPongCount++;

                Debug.WriteLine("PingPong Update: count is" + _pingPongCount.ToString());
            }
        }
        public void Reset()
        {
            _pingPongCount = 0;
            // Returns to the Ping state, so the next Pong counts as a change.
            _currentState = 0; 
        }


    }


}
