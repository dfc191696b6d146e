/*
 * Data contract describing one layer of a WPS. It holds text fields such as process, class,
 * diameter and unit labels, plus eight DataRange members for the weld parameters. The constructor
 * fills every range, so a new layer can be populated without null checks.
 */
using System;
using System.Runtime.Serialization;
using Quadavex.LiveArc.ServiceModels.Models;

namespace Quadavex.LiveArc.ServiceModels
{
    [DataContract(Name = "WpsLayer")]
    [Serializable]
    public class WpsLayer
    {
        /// <summary>
        /// Five ranges use double and three use int (Amps, WorkAngle, TravelAngle); changing a
        /// property's type means changing its initializer here as well.
        /// </summary>
        public WpsLayer()
        {
            Amps = new DataRange<int>();
            Volts = new DataRange<double>();
            Aim = new DataRange<double>();
            WorkAngle = new DataRange<int>();
            TravelAngle = new DataRange<int>();
            TravelSpeed = new DataRange<double>();
            CTWD = new DataRange<double>();
            WirefeedSpeed = new DataRange<double>();

        }
        /// <summary>
        /// These DataMember attributes carry no Name, so the serialized name is the property name,
        /// unlike the explicitly named members in the other contracts.
        /// </summary>
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public int LayerNumber { get; set; }

        [DataMember]
        public string Process { get; set; }

        [DataMember]
        public string VerticalProgression { get; set; }

        [DataMember]
        public string StringerOrWeave { get; set; }

        [DataMember]
        public string Comments { get; set; }

        [DataMember]
        public string Class { get; set; }

        [DataMember]
        public string Current { get; set; }

        [DataMember]
        public string Diameter { get; set; }

        [DataMember]
        public string DiameterUnits { get; set; }

        [DataMember]
        public string WireFeedSpeedUnits { get; set; }

        [DataMember]
        public string TravelSpeedUnits { get; set; }

        [DataMember]
        public string AimUnits { get; set; }

        [DataMember]
        public string CTWDUnits { get; set; }

        [DataMember]
        public DataRange<int> WorkAngle { get; set; }

        [DataMember]
        public DataRange<int> TravelAngle { get; set; }

        
        [DataMember]
        public DataRange<double> CTWD { get; set; }

        [DataMember]
        public DataRange<double> TravelSpeed { get; set; }

        [DataMember]
        public DataRange<int> Amps { get; set; }

        [DataMember]
        public DataRange<double> Volts { get; set; }

        [DataMember]
        public DataRange<double> WirefeedSpeed { get; set; }

        [DataMember]
        public DataRange<double> Aim { get; set; }

    }
}
