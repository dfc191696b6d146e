using System.Collections.Generic;
using System.Globalization;

namespace Quadavex.LiveArc.Mathematics
{
    /// <summary>
    /// Reads the numbers that procedures store as text and converts lengths between units.
    /// </summary>
    public static class NumberConverter
    {
        /// <summary>
        /// Millimetres per unit, by the unit names the procedures store.
        /// </summary>
        private static readonly Dictionary<string, double> MillimetresPerLengthUnit = new Dictionary<string, double>
        {
            { nameof(LengthUnit.mm), 1.0 },
            { nameof(LengthUnit.inch), 25.4 }
        };

        /// <summary>
        /// Millimetres per minute per unit, by the unit names the procedures store.
        /// </summary>
        private static readonly Dictionary<string, double> MillimetresPerMinutePerVelocityUnit = new Dictionary<string, double>
        {
            { nameof(LinearVelocityUnit.mmPerMin), 1.0 },
            { nameof(LinearVelocityUnit.inchPerMin), 25.4 }
        };

        /// <summary>
        /// Reads a decimal ("0.0625") or a fraction ("1/16") in the invariant culture. Other text
        /// throws a FormatException.
        /// </summary>
        public static double StringToDouble(string value)
        {
            var fraction = value.Split('/');
            if (fraction.Length == 2)
            {
                return double.Parse(fraction[0], CultureInfo.InvariantCulture) / double.Parse(fraction[1], CultureInfo.InvariantCulture);
            }
            return double.Parse(value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Converts a length from one unit ("mm", "inch") to another.
        /// </summary>
        public static double ConvertToMetric(double value, string fromUnit, string toUnit)
        {
            return value * MillimetresPerLengthUnit[fromUnit] / MillimetresPerLengthUnit[toUnit];
        }

        /// <summary>
        /// Converts a length ("mm", "inch") or a travel speed ("mmPerMin", "inchPerMin") to another
        /// unit of the same kind.
        /// </summary>
        public static double ConvertToStandardUnits(double value, string fromUnit, string toUnit)
        {
            var perUnit = MillimetresPerLengthUnit.ContainsKey(toUnit) ? MillimetresPerLengthUnit : MillimetresPerMinutePerVelocityUnit;
            return value * perUnit[fromUnit] / perUnit[toUnit];
        }
    }

    public enum LengthUnit
    {
        mm,
        inch
    }

    public enum LinearVelocityUnit
    {
        mmPerMin,
        inchPerMin
    }
}
