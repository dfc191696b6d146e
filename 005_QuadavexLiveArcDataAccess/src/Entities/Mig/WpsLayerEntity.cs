/*
 * Describes one layer of a MIG procedure: process, class, diameter, current, progression, pattern
 * and units as text, plus eight low, preferred and high ranges for work and travel angle, CTWD,
 * travel speed, amps, volts, aim and wire feed speed.
 */
using System.ComponentModel.DataAnnotations;
using Quadavex.LiveArc.DataAccess.Entities.Stick;

namespace Quadavex.LiveArc.DataAccess.Entities.Mig
{
	public class WpsLayerEntity
	{
        /// <summary>
        /// Creates all eight ranges so that none is null. Each one is a complex type, and Entity
        /// Framework 6 refuses to save an entity whose complex-type property is null.
        /// </summary>
        public WpsLayerEntity()
        {
            WorkAngle = new DataRangeInt();
            WirefeedSpeed = new DataRangeDouble();
            TravelAngle = new DataRangeInt();
            CTWD = new DataRangeDouble();
            TravelSpeed = new DataRangeDouble();
            Amps = new DataRangeInt();
            Volts = new DataRangeDouble();
            Aim = new DataRangeDouble();
        }

	    [Key]
        public int Id { get; set; }

		/// <summary>
		/// TestEntity compares only the number of these layers on a WPS with a test's weld layers;
		/// it does not look at their LayerNumber values.
		/// </summary>
		[Required]
		public int LayerNumber { get; set; }

	    public string DiameterUnits { get; set; }
        public string StringerOrWeave { get; set; }
        public string Comments { get; set; }
        public string WireFeedSpeedUnits { get; set; }
        public string TravelSpeedUnits { get; set; }
        public string AimUnits { get; set; }
        public string CTWDUnits { get; set; }
        public string Process { get; set; }
        public string VerticalProgression { get; set; }
        public string Class { get; set; }
        public string Current { get; set; }
        public string Diameter { get; set; }
        public virtual DataRangeInt WorkAngle { get; set; }
        public virtual DataRangeInt TravelAngle { get; set; }
        public virtual DataRangeDouble CTWD { get; set; }
        public virtual DataRangeDouble TravelSpeed { get; set; }
        public virtual DataRangeInt Amps { get; set; }
        public virtual DataRangeDouble Volts { get; set; }
        public virtual DataRangeDouble Aim { get; set; }
        public virtual DataRangeDouble WirefeedSpeed { get; set; }
    }
}
