/*
 * Subscribes to a device's arc characteristics events, drops the first few reads as priming, and
 * feeds the rest into an ArcCharacteristicsAverager whose voltage and current averages it exposes.
 * Initialize must run before Start, because Start, the average properties and the event handler
 * all use the averager that Initialize creates. Start hooks the device event and begins streaming,
 * and Stop unhooks it and stops both streaming and logging. While logging is on, each accepted
 * read is also recorded with its running averages into ArcCharLog. SaveLog writes that table, plus
 * opening and closing lines, to a text file under a Diagnostics folder.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using CommonEventData.EventData;
using log4net;
using Quadavex.LiveArc.DevicesAPI;


namespace Quadavex.LiveArc.Realtime.Utilities
{
    public class ArcCharacteristicsStreamer
    {
        internal static readonly ILog log = LogManager.GetLogger(typeof(ArcCharacteristicsStreamer));

        public IDeviceArcCharacteristicsStreamer DeviceArcCharacteristicsStreamer { get; set; }

        /// <summary>
        /// Number of non-null events discarded after each Start before any sample reaches the
        /// averager.
        /// </summary>
        public int NumberOfReadsToPrime { get; set; }

        /// <summary>
        /// Copied into the averager only in Initialize; the constructor sets this and
        /// AmpsAveragerWindows to 200 each.
        /// </summary>
        public int VoltsAveragerWindow { get; set; }
        
        public int AmpsAveragerWindows { get; set; }


        private ArcCharacteristicsAverager _arcCharacteristicsAverager;
        
        /// <summary>
        /// Reading this before Initialize throws, since the averager field is still null; after
        /// that it returns the averager's voltage average.
        /// </summary>
        public double VoltsAverage
        {
            get
            {
                return _arcCharacteristicsAverager.VoltsAverage;
            }
        }

        public double AmpsAverage
        {
            get
            {

                return _arcCharacteristicsAverager.AmpsAverage;
            }
        }

        /// <summary>
        /// Set on the first read after the priming count is reached and cleared again by Start;
        /// Stop leaves it as it was.
        /// </summary>
        public bool IsPrimed { get; private set; }

        public bool IsStreaming { get; private set; }

        /// <summary>
        /// Counts discarded priming reads only; it stops growing once it reaches
        /// NumberOfReadsToPrime.
        /// </summary>
        private int _numberOfReads = 0;

        //Logging of arc chars data for analysis/diagnostics
        public ArcCharDataList ArcCharLog;
        /// <summary>
        /// Restarted from zero by StartLogging, so ElapsedTimeSinceStartOfTest is measured from
        /// that call.
        /// </summary>
        private Stopwatch _stopWatch = new Stopwatch();
        public bool IsLogging = false;
        /// <summary>
        /// Holds the text SaveLog writes. StartLogging clears it and writes the opening lines, and
        /// nothing else clears it, so each SaveLog call appends the table again after whatever
        /// earlier calls added.
        /// </summary>
        private StringBuilder _sb = new StringBuilder();       

        public ArcCharacteristicsStreamer()
        {
            VoltsAveragerWindow = 200;
            AmpsAveragerWindows = 200;
            NumberOfReadsToPrime = 10;
        }

          #region Logging functions
        public void StartLogging()
        {
            // A second call while already logging keeps the running stopwatch and the text
            // gathered so far.
            if (IsLogging) return;

            IsLogging = true;
            // Stop, Reset, then Start puts the stopwatch back to zero whether or not it was
            // running.
            _stopWatch.Stop();
            _stopWatch.Reset();
            _stopWatch.Start();

            _sb.Clear();
            _sb.AppendLine("Test Started");
            _sb.AppendLine("");                     
        }
        public void StopLogging()
        {
            IsLogging = false; 

            if(_stopWatch !=null)
            {
                _stopWatch.Stop();
            }            
        }
        #endregion

        /// <summary>
        /// Creates a new averager from the current window settings and clears the priming count;
        /// this must be called before Start.
        /// </summary>
        public void Initialize()
        {
            log.Debug("ArcCharactersisticsStreamer.Initialize()");
            Debug.WriteLine("ArcCharactersisticsStreamer.Initialize()");

            _numberOfReads = 0;
            _arcCharacteristicsAverager = new ArcCharacteristicsAverager
            {
                VoltsAveragerWindow = VoltsAveragerWindow,
                AmpsAveragerWindows = AmpsAveragerWindows
            };
            _arcCharacteristicsAverager.Initialize();
        }

        public void Start()
        {
            log.Debug("ArcCharactersisticsStreamer.Start()");
            Debug.WriteLine("ArcCharactersisticsStreamer.Start()");
            IsStreaming = true;
            IsPrimed = false;
            _numberOfReads = 0;
            _arcCharacteristicsAverager.Initialize();
            // Each Start adds one subscription and each Stop removes one, so the handler runs once
            // per event only while the calls are paired.
            DeviceArcCharacteristicsStreamer.DeviceArcCharacteristicsUpdated += SmartGunManager_ArcCharacteristicsUpdated;
            DeviceArcCharacteristicsStreamer.StartStreamingArcCharacteristicsData();
            // A fresh list for each Start, so entries logged during an earlier run are dropped
            // unless SaveLog was called first.
            ArcCharLog = new ArcCharDataList();
        }

        public void Stop()
        {
            log.Debug("ArcCharactersisticsStreamer.Stop()");
            Debug.WriteLine("ArcCharactersisticsStreamer.Stop()");
            IsStreaming = false;
            DeviceArcCharacteristicsStreamer.DeviceArcCharacteristicsUpdated -= SmartGunManager_ArcCharacteristicsUpdated;
            DeviceArcCharacteristicsStreamer.StopStreamingArcCharacteristicsData();

            // Stopping also ends logging and freezes the stopwatch; the collected ArcCharLog stays
            // available for SaveLog.
            StopLogging();

        }
        
        private void SmartGunManager_ArcCharacteristicsUpdated(SmartGunArcCharacteristicsUpdateNetworkEventData data)
        {
            // Null events are logged and skipped, and they do not count toward priming.
            if (data == null)
            {
                log.Debug("ArcCharacteristicsStreamer.SmartGunManager_ArcCharacteristicsUpdated: Arc Char streaming event returned null data.");
                return;
            }


            // With NumberOfReadsToPrime at 10, reads 1 through 10 are discarded by incrementing
            // the counter, and read 11 is the first to mark the streamer primed and reach the
            // averager.
            if (_numberOfReads < NumberOfReadsToPrime)
            {
                _numberOfReads++;
                return;
            }

            if (IsPrimed == false)
            {
                IsPrimed = true;
            }

            if (_arcCharacteristicsAverager != null)
            {
                _arcCharacteristicsAverager.Update(data.WeldVoltage, data.WeldCurrent, data.TimeStamp_ms);
            }


            //Debug 
            if (IsLogging)
            {
                // The averages are read after this sample was added, so each row shows the raw
                // value beside an average that already includes it.
                ArcCharLog.Add(new ArcCharData()
                {
                    Volts = data.WeldVoltage, 
                    VoltsAve = VoltsAverage,
                    Amps = data.WeldCurrent,
                    AmpsAve = AmpsAverage,
                    TimeStamp = data.TimeStamp_ms,
                    ElapsedTimeSinceStartOfTest = _stopWatch.ElapsedMilliseconds 
                });
            }       
        }


        /// <summary>
        /// Appends the formatted table and a closing line to the text started by StartLogging,
        /// creates the Diagnostics subfolder of appDataPath if needed, and overwrites the named
        /// file with the whole text. Paths are joined with backslashes.
        /// </summary>
        public void SaveLog(string appDataPath, string fileName)
        {
            _sb.Append(ArcCharLog.ToString());
            _sb.AppendLine("");
            _sb.AppendLine("Test Ended");

            if (!Directory.Exists(appDataPath + "\\Diagnostics"))
                Directory.CreateDirectory(appDataPath + "\\Diagnostics");

            File.WriteAllText(appDataPath + "\\Diagnostics\\" + fileName, _sb.ToString());
        }
    }

    /// <summary>
    /// A list of logged reads whose ToString renders them as a tab-separated text table.
    /// </summary>
    public class ArcCharDataList : List<ArcCharData>
    {
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            // The header and the dashed underline use the same seven tab-separated columns as the
            // rows below.
            sb.AppendLine(String.Format("{0} \t {1} \t {2} \t {3} \t {4} \t {5} \t {6}", "Idx   ", "Volts ", "VoltsAve", "Amps  ", "AmpsAve", "T Stamp",
                                        "Elapsed T"));
            sb.AppendLine(String.Format("{0} \t {1} \t {2} \t {3} \t {4} \t {5} \t {6}", "------", "------", "--------", "------", "-------", "-------",
                                        "---------"));
            for (int i = 0; i < Count; i++)
            {
                // Each cell is padded to at least six characters. Volts and both timestamps are
                // rounded to whole numbers and the rest to two decimals, so a row with Volts 23.6
                // and Amps 150.256 shows 24 and 150.26.
                sb.AppendLine(String.Format("{0} \t {1} \t {2} \t {3} \t {4} \t {5} \t {6}",
                                            i.ToString().PadRight(6),
                                            this[i].Volts.ToString("0").PadRight(6),
                                            this[i].VoltsAve.ToString("0.00").PadRight(6),
                                            this[i].Amps.ToString("0.00").PadRight(6),
                                            this[i].AmpsAve.ToString("0.00").PadRight(6),
                                            this[i].TimeStamp.ToString("0").PadRight(6),
                                            this[i].ElapsedTimeSinceStartOfTest.ToString("0").PadRight(6)));
            }

            return sb.ToString();
        }
    }


    /// <summary>
    /// One logged read: the raw volts and amps as received, the running averages at that moment,
    /// the device timestamp, and the stopwatch time since StartLogging.
    /// </summary>
    public class ArcCharData
    {
        public float Volts { get; set; }
        public double VoltsAve { get; set; }
        public float Amps { get; set; }
        public double AmpsAve { get; set; }
        public long TimeStamp { get; set; }
        public long ElapsedTimeSinceStartOfTest { get; set; }
    }

          
    
}
