using System;
using Quadavex.LiveArc.ServiceModels.Models;

namespace Quadavex.LiveArc.ServiceModels.Stick.Models
{
    /// <summary>
    /// DTO representing a layer associated with a Stick WPS
    /// </summary>
    public class StickWpsLayer
    {
        /// <summary>
        /// Every range starts as an empty DataRange, so a new layer never has null ranges.
        /// </summary>
        public StickWpsLayer()
        {
            this.Amps = new DataRange<Int32>();
            this.Volts=new DataRange<Double>();
            this.WorkAngle = new DataRange<Int32>();
            this.TravelAngle = new DataRange<Int32>();
            this.TravelSpeed = new DataRange<Double>();
            this.ArcLengthIndex = new DataRange<Double>();
            this.ArcLength = new DataRange<Double>();
        }

        /// <summary>
        /// StickWpsLayer entity Id
        /// </summary>
        public Int32 Id { get; set; }

        /// <summary>
        /// Layer within WPS indicating which pass number is being welded, sanded or weaved
        /// </summary>
        public Int32 LayerNumber { get; set; }

        /// <summary>
        /// For standard or camera WPS students are able to toggle what a given pass layer is being performed.  Both hardware and simulator support:  "Stringer" or "Weave", simulator also supports "Sand"
        /// </summary>
        public string StringerOrWeave { get; set; }

        /// <summary>
        /// Some versions of ArmIT simulator supported the ability for the student to enter a comment for a given weld on tracking sheet, so some WPS allow for it to be entered
        /// </summary>
        public string Comments { get; set; }

        /// <summary>
        /// Electrode class (also known as electrode "Type") for instance E7018, 6010 etc.
        /// </summary>
        public string ElectrodeClass { get; set; }

        /// <summary>
        /// Electrode diameter, for instance 0.125
        /// </summary>
        public string ElectrodeDiameter { get; set; }
      
        /// <summary>
        /// (mm, inch)
        /// </summary>
        public string ElectrodeDiameterUnits { get; set; }
        /// <summary>
        /// Direction of travel for vertical welds, Up or Down.
        /// </summary>
        public string VerticalProgression { get; set; }                 // Up, Down

        /// <summary>
        /// Used on standard welding power sources when the power source has preset the Stick Welding in either CC or CV modes
        /// </summary>
        public string Pattern { get; set; }                             // CC, CV

        /// <summary>
        /// Minimum and maximum Amperage values associated with the layer 
        /// </summary>
        public DataRange<Int32> Amps { get; set; }

        /// <summary>
        /// Minimum and maximum Voltage values associated with the layer
        /// </summary>
        public DataRange<Double> Volts { get; set; }
     
        /// <summary>
        /// Minimum and maximum Work Angle values associated with the layer
        /// </summary>
        public DataRange<Int32> WorkAngle { get; set; }

        /// <summary>
        /// Minimum and maximum Travel Angle values associated with the layer
        /// </summary>
        public DataRange<Int32> TravelAngle { get; set; }
     
        /// <summary>
        /// Minimum and maximum Arc Length Index values associated with the layer
        /// </summary>
        public DataRange<Double> ArcLengthIndex { get; set; }

        /// <summary>
        /// Minimum and maximum Arc Length values associated with the layer
        /// </summary>
        public DataRange<Double> ArcLength { get; set; }                

        /// <summary>
        /// inch, mm
        /// </summary>
        public string ArcLengthUnits { get; set; } 
           
        /// <summary>
        /// Minimum and Maximum Travel Speed values associated with the layer
        /// </summary>
        public DataRange<Double> TravelSpeed { get; set; }
            
        /// <summary>
        /// Travel Speed Units of measure: inches/minute, cm/minute
        /// </summary>
        public string TravelSpeedUnits { get; set; }
    }
}
