/*
 * Describes one layer of a stick procedure: electrode class, diameter, pattern and units as text,
 * and seven low, preferred and high ranges for amps, volts, work and travel angle, arc length
 * index, arc length and travel speed.
 */
using System.ComponentModel.DataAnnotations;

namespace Quadavex.LiveArc.DataAccess.Entities.Stick
{
    public class StickWpsLayerEntity
    {
        /// <summary>
        /// Creates all seven ranges so that none is null, because Entity Framework 6 rejects saving
        /// an entity whose complex-type property is null. Unlike the MIG layer, these properties
        /// are not virtual.
        /// </summary>
        public StickWpsLayerEntity()
        {
            Amps = new DataRangeInt();
            Volts = new DataRangeDouble();
            WorkAngle = new DataRangeInt();
            TravelAngle = new DataRangeInt();
            ArcLengthIndex = new DataRangeDouble();
            ArcLength = new DataRangeDouble();
            TravelSpeed = new DataRangeDouble();
        }

        [Key]
        public int Id { get; set; }

        [Required]
        public int LayerNumber { get; set; }
       

        public string Comments { get; set; }
        public string VerticalProgression { get; set; }
        public string ElectrodeClass { get; set; }
        public string ElectrodeDiameter { get; set; }
        public string ElectrodeDiameterUnits { get; set; }
        public string Pattern { get; set; }

        public DataRangeInt Amps { get; set; }
        public DataRangeDouble Volts { get; set; }
        public DataRangeInt WorkAngle { get; set; }
        public DataRangeInt TravelAngle { get; set; }
        public DataRangeDouble ArcLengthIndex { get; set; }
        public DataRangeDouble ArcLength { get; set; }
        public string ArcLengthUnits { get; set; }
        public DataRangeDouble TravelSpeed { get; set; }
        public string TravelSpeedUnits { get; set; }

       
    }
}
