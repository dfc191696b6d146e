/*
 * Times sections of code with one shared stopwatch and keeps elapsed seconds per description
 * string. Record ends a lap and starts the next at once, while Stop with a description saves the
 * time and leaves the stopwatch idle.
 */
using System.Collections.Generic;
using System.Diagnostics;

namespace Quadavex.LiveArc.Services
{
    public class StopwatchDebugger
    {
        static StopwatchDebugger _instance = null;
        Dictionary<string, double> _timeTracker;
        Stopwatch sw;

        public static StopwatchDebugger Instance
        {
            get
            {
                // The single instance is created on first access.
                if (_instance == null)
                {
                    _instance = new StopwatchDebugger();
                }
                return _instance;
            }
        }

        StopwatchDebugger()
        {
            _timeTracker = new Dictionary<string, double>();
            sw = new Stopwatch();
        }

        public void Start()
        {
            sw.Start();
        }

        public void Stop()
        {
            sw.Stop();
        }

        public void Stop(string codeDesc)
        {
            sw.Stop();
            // The indexer overwrites any earlier time for the same description.
            _timeTracker[codeDesc] = sw.Elapsed.TotalSeconds;
            // Reset leaves the stopwatch stopped at zero, so Start must be called before the next
            // section.
            sw.Reset();
        }

        public void Restart()
        {
            sw.Restart();
        }
        
        public void Record(string codeLocationDescription)
        {
            sw.Stop();
            // Add throws if this description was already recorded, unlike Stop(string).
            _timeTracker.Add(codeLocationDescription, sw.Elapsed.TotalSeconds);
            sw.Restart();
        }

        public void Result() 
        {

        }
    }
}
