/*
 * Turns the device's arc voltage and current updates into rolling averages and an optional text
 * log. Initialize builds the averager, and Start resets state and subscribes to the device event.
 * After a count of priming reads is skipped, each update feeds the averager, adds a log row when
 * logging is on and raises Updated. Stop unsubscribes, and SaveLog writes the log to a file.
 * Initialize must run before Start, and Start before SaveLog.
 */
using CommonEventData.EventData;
using Quadavex.LiveArc.DevicesAPI;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;



namespace SerialTestApplication.Utilities
{
    public class ArcCharacteristicsStreamer
    {
       private ArcCharacteristicsAverager _arcCharacteristicsAverager;
        private int _numberOfReads;
        private Stopwatch _stopWatch = new Stopwatch();
        /// <summary>
        /// Accumulates log text from StartLogging through SaveLog; StopLogging leaves it intact.
        /// </summary>
        private StringBuilder _sb = new StringBuilder();
        public bool IsLogging;

        
        public IDeviceArcCharacteristicsStreamer DeviceArcCharacteristicsStreamer { get; set; }



        /// <summary>
        /// Number of leading reads after Start that are thrown away before averaging begins.
        /// </summary>
        public int NumberOfReadsToPrime { get; set; }  
        public int VoltsAveragerWindow { get; set; }
        public int AmpsAveragerWindows { get; set; }

        public event EventHandler Updated = delegate { };

        /// <summary>
        /// Needs Initialize first, because until then the averager is null.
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

        public ArcCharDataList ArcCharLog;
        public bool IsPrimed { get; private set; }
        public bool IsStreaming { get; private set; }

        

        

        public ArcCharacteristicsStreamer()
        {
            VoltsAveragerWindow = 200;
            AmpsAveragerWindows = 200;
            NumberOfReadsToPrime = 10;
        }

        /// <summary>
        /// Returns at once while logging is already on, so a repeat call keeps the running
        /// stopwatch and header. Otherwise the stopwatch restarts from zero.
        /// </summary>
        public void StartLogging() {
            if (IsLogging) { return; }
            IsLogging = true;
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
            if (_stopWatch != null) { _stopWatch.Stop(); }
         }

        public void Initialize()
        {
            _numberOfReads = 0;
            _arcCharacteristicsAverager = new ArcCharacteristicsAverager()
            {
                VoltsAveragerWindow = this.VoltsAveragerWindow,
                AmpsAveragerWindows = this.AmpsAveragerWindows,

                
            };

            _arcCharacteristicsAverager.Initialize();
        }

        /// <summary>
        /// Re-initializing the averager drops samples from an earlier run, and a new log list
        /// replaces the old rows.
        /// </summary>
        public void Start()
        {
            IsStreaming = true;
            IsPrimed = false;
            _numberOfReads = 0;
            
            _arcCharacteristicsAverager.Initialize(); 

            DeviceArcCharacteristicsStreamer.DeviceArcCharacteristicsUpdated += SmartGunManager_ArcCharacteristicsUpdated;

            ArcCharLog = new ArcCharDataList();
           

        }

        public void Stop()
        {
            IsStreaming = false;
            // Unsubscribing stops further reads; StopLogging keeps the collected rows and text for
            // SaveLog.
            DeviceArcCharacteristicsStreamer.DeviceArcCharacteristicsUpdated -= SmartGunManager_ArcCharacteristicsUpdated;
            StopLogging();
        }
        private void SmartGunManager_ArcCharacteristicsUpdated(SmartGunArcCharacteristicsUpdateNetworkEventData data)
        {
            if (data == null) { return; }

            // With NumberOfReadsToPrime at 10, reads one to ten only raise the count, and the
            // eleventh sets IsPrimed and is the first one averaged. Skipped reads do not raise
            // Updated.
            if(_numberOfReads < NumberOfReadsToPrime) { _numberOfReads++; return; }
            if (!IsPrimed) { IsPrimed = true; }

            
            if (_arcCharacteristicsAverager != null)
            {
                _arcCharacteristicsAverager.Update(data.WeldVoltage, data.WeldCurrent, data.TimeStamp_ms);
            }

            if (IsLogging)
            {
                // Each row stores the averages after this read has been added to them.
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
            Updated(null, null);
        }


        /// <summary>
        /// Feeds the averager directly, with no priming, no log row and no Updated event.
        /// </summary>
        public void UpdateAverager(SmartGunArcCharacteristicsUpdateNetworkEventData data)
        {
            
            _arcCharacteristicsAverager.Update(data.WeldVoltage, data.WeldCurrent, data.TimeStamp_ms);
        }

        /// <summary>
        /// Appends the rows and a footer to the text begun by StartLogging, then overwrites
        /// VoltsAndAmpsData.txt under appDataPath\Diagnostics, creating the folder if it is
        /// missing.
        /// </summary>
        public void SaveLog(string appDataPath)
        {
            _sb.Append(ArcCharLog.ToString());

            _sb.AppendLine("");
            _sb.AppendLine("Test Ended");

            if (!Directory.Exists(appDataPath + "\\Diagnostics"))
            {
                Directory.CreateDirectory(appDataPath + "\\Diagnostics");

            }
            File.WriteAllText(appDataPath + "\\Diagnostics\\VoltsAndAmpsData.txt", _sb.ToString());

        }


    }

    public class ArcCharDataList:List<ArcCharData> {
        /// <summary>
        /// Each value is made a string first, so the format specifiers have no effect and only the
        /// width 5 applies. For example, 23.4567 becomes "23.457", which is six characters and gets
        /// no padding.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();


            sb.AppendLine("Volts   VoltsAve    Amps    AmpsAve     TimeStamp   TimeSinceStart");
            sb.AppendLine("");

            foreach (var item in this)
            {
                sb.AppendLine(String.Format("{0,5:###.0},  {1,5:###.0},     {2,5:###.0},   {3,5:###.0},    {4,5:###.0},         {5,5:###.0}",item.Volts.ToString("0.000"), item.VoltsAve.ToString("0.000"), item.Amps.ToString("0.000"), item.AmpsAve.ToString("0.000"), item.TimeStamp.ToString(), item.ElapsedTimeSinceStartOfTest.ToString()));
            }
            return sb.ToString();
        }
    
    }

    /// <summary>
    /// One logged read: raw values, averages at that moment, the device timestamp and the stopwatch
    /// milliseconds.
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
