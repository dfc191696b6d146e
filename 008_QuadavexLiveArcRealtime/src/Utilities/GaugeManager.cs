/*
 * Maps a gauge string and metal type to a value from a fixed in-memory table, which is built on
 * first use and then kept for the life of the process. GetMMFromGauge is the only public entry
 * point. It fills the table if needed, takes the first entry whose gauge and metal strings both
 * match exactly, and returns 0 when nothing matches. GaugeValue is the row type the table is made
 * of.
 */
using System.Collections.Generic;
using System.Linq;

namespace Quadavex.LiveArc.Realtime.Utilities
{
    /// <summary>
    /// Static, so every caller shares the one table once it has been built.
    /// </summary>
    public static class GaugeManager
    {
        //Do not create this as a const static variable because UI binding will not function as intended. 
        private static IList<GaugeValue> _gaugeValues;

        /// <summary>
        /// Both arguments are compared with ordinal, case-sensitive string equality, so "steel", "
        /// 16" or "016" find nothing. For example, ("16", "Steel") returns 1.51892, while ("2",
        /// "Steel") returns 0 because the Steel rows stop at gauge "3". A null argument matches no
        /// row.
        /// </summary>
        public static double GetMMFromGauge(string gauge, string metalType)
        {
            // The table is built lazily on the first lookup rather than in a static constructor.
            if(_gaugeValues == null)
            {
                // Builds all three metals at once, so every later lookup is a plain scan of the
                // same list.
                InitializeGaugeValues(); 
            }

            // Every metal has at most one row per gauge string, so FirstOrDefault yields either
            // the single match or null.
            var gaugeValue = _gaugeValues.FirstOrDefault(x => x.Gauge == gauge && x.MetalType == metalType);
            
            // Every stored value is greater than zero, so a result of 0 always means the pair was
            // not found.
            return (gaugeValue != null) ? gaugeValue.MMValue : 0;
        }

        /// <summary>
        /// Replaces the whole table with 124 rows. There are 36 for "Steel", covering gauges "38"
        /// down to "3", and 44 each for "StainlessSteel" and "Aluminum", which continue through
        /// "2", "1", "0" and then "00" up to "000000". Within each metal, the value grows as the
        /// gauge moves down that list.
        /// </summary>
        private static void InitializeGaugeValues()
        {
            // Because gauges are strings, "0", "00" and "000" are distinct keys. The same gauge
            // gives different values for different metals: "16" is 1.51892 for Steel, 1.5875 for
            // StainlessSteel and 1.29032 for Aluminum. Adding a metal or gauge means adding rows
            // here with exactly the strings callers will pass.
            _gaugeValues = new List<GaugeValue>()
                                {
                                    //Steel
                                    new GaugeValue(){Gauge = "38", MMValue = 0.1524, MetalType = "Steel"},
                                    new GaugeValue(){Gauge = "37", MMValue = 0.16256, MetalType = "Steel"},
                                    new GaugeValue(){Gauge = "36", MMValue = 0.17018, MetalType = "Steel"},
                                    new GaugeValue(){Gauge = "35", MMValue = 0.1905, MetalType = "Steel"},
                                    new GaugeValue(){Gauge = "34", MMValue = 0.20828, MetalType = "Steel"},
                                    new GaugeValue(){Gauge = "33", MMValue = 0.2286, MetalType = "Steel"},
                                    new GaugeValue(){Gauge = "32", MMValue = 0.24638, MetalType = "Steel"},
                                    new GaugeValue(){Gauge = "31", MMValue = 0.2667, MetalType = "Steel"},
                                    new GaugeValue(){Gauge = "30", MMValue = 0.3048, MetalType = "Steel"},
                                    new GaugeValue(){Gauge = "29", MMValue = 0.3429, MetalType = "Steel"},
                                    new GaugeValue(){Gauge = "28", MMValue = 0.37846, MetalType = "Steel"},
                                    new GaugeValue(){Gauge = "27", MMValue = 0.41656, MetalType = "Steel"},
                                    new GaugeValue(){Gauge = "26", MMValue = 0.45466, MetalType = "Steel"},
                                    new GaugeValue(){Gauge = "25", MMValue = 0.53086, MetalType = "Steel"},
                                    new GaugeValue(){Gauge = "24", MMValue = 0.60706, MetalType = "Steel"},
                                    new GaugeValue(){Gauge = "23", MMValue = 0.68326, MetalType = "Steel"},
                                    new GaugeValue(){Gauge = "22", MMValue = 0.75946, MetalType = "Steel"},
                                    new GaugeValue(){Gauge = "21", MMValue = 0.83566, MetalType = "Steel"},
                                    new GaugeValue(){Gauge = "20", MMValue = 0.91186, MetalType = "Steel"},
                                    new GaugeValue(){Gauge = "19", MMValue = 1.06172, MetalType = "Steel"},
                                    new GaugeValue(){Gauge = "18", MMValue = 1.21412, MetalType = "Steel"},
                                    new GaugeValue(){Gauge = "17", MMValue = 1.36652, MetalType = "Steel"},
                                    new GaugeValue(){Gauge = "16", MMValue = 1.51892, MetalType = "Steel"},
                                    new GaugeValue(){Gauge = "15", MMValue = 1.70942, MetalType = "Steel"},
                                    new GaugeValue(){Gauge = "14", MMValue = 1.89738, MetalType = "Steel"},
                                    new GaugeValue(){Gauge = "13", MMValue = 2.27838, MetalType = "Steel"},
                                    new GaugeValue(){Gauge = "12", MMValue = 2.65684, MetalType = "Steel"},
                                    new GaugeValue(){Gauge = "11", MMValue = 3.03784, MetalType = "Steel"},
                                    new GaugeValue(){Gauge = "10", MMValue = 3.4163, MetalType = "Steel"},
                                    new GaugeValue(){Gauge = "9", MMValue = 3.7973, MetalType = "Steel"},
                                    new GaugeValue(){Gauge = "8", MMValue = 4.17576, MetalType = "Steel"},
                                    new GaugeValue(){Gauge = "7", MMValue = 4.55422, MetalType = "Steel"},
                                    new GaugeValue(){Gauge = "6", MMValue = 4.93522, MetalType = "Steel"},
                                    new GaugeValue(){Gauge = "5", MMValue = 5.31368, MetalType = "Steel"},
                                    new GaugeValue(){Gauge = "4", MMValue = 5.69468, MetalType = "Steel"},
                                    new GaugeValue(){Gauge = "3", MMValue = 6.07314, MetalType = "Steel"},

                                    //Stainless Steel
                                    new GaugeValue(){Gauge = "38", MMValue = 0.15748, MetalType = "StainlessSteel"},
                                    new GaugeValue(){Gauge = "37", MMValue = 0.16764, MetalType = "StainlessSteel"},
                                    new GaugeValue(){Gauge = "36", MMValue = 0.1778, MetalType = "StainlessSteel"},
                                    new GaugeValue(){Gauge = "35", MMValue = 0.19812, MetalType = "StainlessSteel"},
                                    new GaugeValue(){Gauge = "34", MMValue = 0.21844, MetalType = "StainlessSteel"},
                                    new GaugeValue(){Gauge = "33", MMValue = 0.23876, MetalType = "StainlessSteel"},
                                    new GaugeValue(){Gauge = "32", MMValue = 0.25908, MetalType = "StainlessSteel"},
                                    new GaugeValue(){Gauge = "31", MMValue = 0.27686, MetalType = "StainlessSteel"},
                                    new GaugeValue(){Gauge = "30", MMValue = 0.3175, MetalType = "StainlessSteel"},
                                    new GaugeValue(){Gauge = "29", MMValue = 0.35814, MetalType = "StainlessSteel"},
                                    new GaugeValue(){Gauge = "28", MMValue = 0.39624, MetalType = "StainlessSteel"},
                                    new GaugeValue(){Gauge = "27", MMValue = 0.43688, MetalType = "StainlessSteel"},
                                    new GaugeValue(){Gauge = "26", MMValue = 0.47498, MetalType = "StainlessSteel"},
                                    new GaugeValue(){Gauge = "25", MMValue = 0.55626, MetalType = "StainlessSteel"},
                                    new GaugeValue(){Gauge = "24", MMValue = 0.635, MetalType = "StainlessSteel"},
                                    new GaugeValue(){Gauge = "23", MMValue = 0.71374, MetalType = "StainlessSteel"},
                                    new GaugeValue(){Gauge = "22", MMValue = 0.79248, MetalType = "StainlessSteel"},
                                    new GaugeValue(){Gauge = "21", MMValue = 0.87376, MetalType = "StainlessSteel"},
                                    new GaugeValue(){Gauge = "20", MMValue = 0.9525, MetalType = "StainlessSteel"},
                                    new GaugeValue(){Gauge = "19", MMValue = 1.10998, MetalType = "StainlessSteel"},
                                    new GaugeValue(){Gauge = "18", MMValue = 1.27, MetalType = "StainlessSteel"},
                                    new GaugeValue(){Gauge = "17", MMValue = 1.42748, MetalType = "StainlessSteel"},
                                    new GaugeValue(){Gauge = "16", MMValue = 1.5875, MetalType = "StainlessSteel"},
                                    new GaugeValue(){Gauge = "15", MMValue = 1.78562, MetalType = "StainlessSteel"},
                                    new GaugeValue(){Gauge = "14", MMValue = 1.98374, MetalType = "StainlessSteel"},
                                    new GaugeValue(){Gauge = "13", MMValue = 2.37998, MetalType = "StainlessSteel"},
                                    new GaugeValue(){Gauge = "12", MMValue = 2.77876, MetalType = "StainlessSteel"},
                                    new GaugeValue(){Gauge = "11", MMValue = 3.175, MetalType = "StainlessSteel"},
                                    new GaugeValue(){Gauge = "10", MMValue = 3.57124, MetalType = "StainlessSteel"},
                                    new GaugeValue(){Gauge = "9", MMValue = 3.96748, MetalType = "StainlessSteel"},
                                    new GaugeValue(){Gauge = "8", MMValue = 4.36626, MetalType = "StainlessSteel"},
                                    new GaugeValue(){Gauge = "7", MMValue = 4.7625, MetalType = "StainlessSteel"},
                                    new GaugeValue(){Gauge = "6", MMValue = 5.15874, MetalType = "StainlessSteel"},
                                    new GaugeValue(){Gauge = "5", MMValue = 5.55498, MetalType = "StainlessSteel"},
                                    new GaugeValue(){Gauge = "4", MMValue = 5.95376, MetalType = "StainlessSteel"},
                                    new GaugeValue(){Gauge = "3", MMValue = 6.35, MetalType = "StainlessSteel"},
                                    new GaugeValue(){Gauge = "2", MMValue = 6.74624, MetalType = "StainlessSteel"},
                                    new GaugeValue(){Gauge = "1", MMValue = 7.14248, MetalType = "StainlessSteel"},
                                    new GaugeValue(){Gauge = "0", MMValue = 7.9375, MetalType = "StainlessSteel"},
                                    new GaugeValue(){Gauge = "00", MMValue = 8.72998, MetalType = "StainlessSteel"},
                                    new GaugeValue(){Gauge = "000", MMValue = 9.525, MetalType = "StainlessSteel"},
                                    new GaugeValue(){Gauge = "0000", MMValue = 10.31748, MetalType = "StainlessSteel"},
                                    new GaugeValue(){Gauge = "00000", MMValue = 11.1125, MetalType = "StainlessSteel"},
                                    new GaugeValue(){Gauge = "000000", MMValue = 11.90498, MetalType = "StainlessSteel"},
                                    

                                    //Aluminum
                                    new GaugeValue(){Gauge = "38", MMValue = 0.1016, MetalType = "Aluminum"},
                                    new GaugeValue(){Gauge = "37", MMValue = 0.1143, MetalType = "Aluminum"},
                                    new GaugeValue(){Gauge = "36", MMValue = 0.127, MetalType = "Aluminum"},
                                    new GaugeValue(){Gauge = "35", MMValue = 0.14224, MetalType = "Aluminum"},
                                    new GaugeValue(){Gauge = "34", MMValue = 0.16002, MetalType = "Aluminum"},
                                    new GaugeValue(){Gauge = "33", MMValue = 0.18034, MetalType = "Aluminum"},
                                    new GaugeValue(){Gauge = "32", MMValue = 0.2032, MetalType = "Aluminum"},
                                    new GaugeValue(){Gauge = "31", MMValue = 0.22602, MetalType = "Aluminum"},
                                    new GaugeValue(){Gauge = "30", MMValue = 0.254, MetalType = "Aluminum"},
                                    new GaugeValue(){Gauge = "29", MMValue = 0.28702, MetalType = "Aluminum"},
                                    new GaugeValue(){Gauge = "28", MMValue = 0.32004, MetalType = "Aluminum"},
                                    new GaugeValue(){Gauge = "27", MMValue = 0.36068, MetalType = "Aluminum"},
                                    new GaugeValue(){Gauge = "26", MMValue = 0.40386, MetalType = "Aluminum"},
                                    new GaugeValue(){Gauge = "25", MMValue = 0.45466, MetalType = "Aluminum"},
                                    new GaugeValue(){Gauge = "24", MMValue = 0.51054, MetalType = "Aluminum"},
                                    new GaugeValue(){Gauge = "23", MMValue = 0.57404, MetalType = "Aluminum"},
                                    new GaugeValue(){Gauge = "22", MMValue = 0.64262, MetalType = "Aluminum"},
                                    new GaugeValue(){Gauge = "21", MMValue = 0.7239, MetalType = "Aluminum"},
                                    new GaugeValue(){Gauge = "20", MMValue = 0.8128, MetalType = "Aluminum"},
                                    new GaugeValue(){Gauge = "19", MMValue =  0.91186, MetalType = "Aluminum"},
                                    new GaugeValue(){Gauge = "18", MMValue =  1.02362, MetalType = "Aluminum"},
                                    new GaugeValue(){Gauge = "17", MMValue =  1.15062, MetalType = "Aluminum"},
                                    new GaugeValue(){Gauge = "16", MMValue =  1.29032, MetalType = "Aluminum"},
                                    new GaugeValue(){Gauge = "15", MMValue =  1.45034, MetalType = "Aluminum"},
                                    new GaugeValue(){Gauge = "14", MMValue =  1.62814, MetalType = "Aluminum"},
                                    new GaugeValue(){Gauge = "13", MMValue =  1.8288, MetalType = "Aluminum"},
                                    new GaugeValue(){Gauge = "12", MMValue =  2.05232, MetalType = "Aluminum"},
                                    new GaugeValue(){Gauge = "11", MMValue =  2.30378, MetalType = "Aluminum"},
                                    new GaugeValue(){Gauge = "10", MMValue =  2.58826, MetalType = "Aluminum"},
                                    new GaugeValue(){Gauge = "9", MMValue =  2.90576, MetalType = "Aluminum"},
                                    new GaugeValue(){Gauge = "8", MMValue =  3.2639, MetalType = "Aluminum"},
                                    new GaugeValue(){Gauge = "7", MMValue =  3.66522, MetalType = "Aluminum"},
                                    new GaugeValue(){Gauge = "6", MMValue =  4.1148, MetalType = "Aluminum"},
                                    new GaugeValue(){Gauge = "5", MMValue =  4.62026, MetalType = "Aluminum"},
                                    new GaugeValue(){Gauge = "4", MMValue =  5.18922, MetalType = "Aluminum"},
                                    new GaugeValue(){Gauge = "3", MMValue =  5.82676, MetalType = "Aluminum"},
                                    new GaugeValue(){Gauge = "2", MMValue =  6.54304, MetalType = "Aluminum"},
                                    new GaugeValue(){Gauge = "1", MMValue = 7.34822, MetalType = "Aluminum"},
                                    new GaugeValue(){Gauge = "0", MMValue = 8.25246, MetalType = "Aluminum"},
                                    new GaugeValue(){Gauge = "00", MMValue = 9.26592, MetalType = "Aluminum"},
                                    new GaugeValue(){Gauge = "000", MMValue = 10.40384, MetalType = "Aluminum"},
                                    new GaugeValue(){Gauge = "0000", MMValue = 11.684, MetalType = "Aluminum"},
                                    new GaugeValue(){Gauge = "00000", MMValue = 13.1191, MetalType = "Aluminum"},
                                    new GaugeValue(){Gauge = "000000", MMValue = 14.732, MetalType = "Aluminum"}
                                    
                                };
        }
    }

    /// <summary>
    /// One table row; GaugeManager fills all three properties through object initializers.
    /// </summary>
    public class GaugeValue
    {
        /// <summary>
        /// Matched by exact string equality, so leading zeros are significant.
        /// </summary>
        public string Gauge { get; set; }
        /// <summary>
        /// The table uses only "Steel", "StainlessSteel" and "Aluminum", and lookups must pass one
        /// of these exactly.
        /// </summary>
        public string MetalType { get; set; }
        /// <summary>
        /// The number GetMMFromGauge returns for a matching row.
        /// </summary>
        public double MMValue { get; set; }
    }
}
