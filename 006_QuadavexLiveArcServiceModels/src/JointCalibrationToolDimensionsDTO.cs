using System.ComponentModel;
using ServiceStack.ServiceHost;
using ServiceStack.ServiceModel;
using ServiceStack.ServiceInterface.ServiceModel;

namespace Quadavex.LiveArc.ServiceModels
{
    /// <summary>
    /// Dimensions of a calibration tool that has a pointed tip and a rounded tip. Each tip has a
    /// tip, fixed and spring distance, and HasPointedTip selects between them.
    /// </summary>
    [Description("JointCalibrationToolDimensions Service")]
    [Route("/JointCalibrationToolDimensions")]
    public class JointCalibrationToolDimensions
    {
        /// <summary>
        /// Gets or sets the Pointed Tip Distance.
        /// </summary>
        /// <value>
        /// The calibration tool pointed tip distance.
        /// </value>
        public double PointedTipDistance { get; set; }

        /// <summary>
        /// Gets or sets the Pointed Fixed Distance.
        /// </summary>
        /// <value>
        /// The calibration tool pointed fixed distance.
        /// </value>
        public double PointedFixedDistance { get; set; }

        /// <summary>
        /// Gets or sets the pointed spring distance.
        /// </summary>
        /// <value>
        /// The calibration tool pointed spring distance.
        /// </value>
        public double PointedSpringDistance { get; set; }

        /// <summary>
        /// Gets or sets the Rounded Tip Distance.
        /// </summary>
        /// <value>
        /// The calibration tool rounded tip distance.
        /// </value>
        public double RoundedTipDistance { get; set; }

        /// <summary>
        /// Gets or sets the Rounded Fixed Distance.
        /// </summary>
        /// <value>
        /// The calibration tool Rounded fixed distance.
        /// </value>
        public double RoundedFixedDistance { get; set; }

        /// <summary>
        /// Gets or sets the Rounded Spring Distance.
        /// </summary>
        /// <value>
        /// The calibration tool Rounded spring distance.
        /// </value>
        public double RoundedSpringDistance { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance has pointed tip.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance has pointed tip; otherwise, <c>false</c>.
        /// </value>
        public bool HasPointedTip { get; set; }
    }

    /// <summary>
    /// Takes no parameters. Typed clients receive JointCalibrationToolDimensionsResponse.
    /// </summary>
    [Route("/GetJointCalibrationToolDimensions")]
    public class GetJointCalibrationToolDimensions : IReturn<JointCalibrationToolDimensionsResponse>
    { }

    /// <summary>
    /// The reply type is declared through IReturn, and typed clients will deserialize into that
    /// declared type.
    /// </summary>
    [Route("/SaveJointCalibrationToolDimensions")]
    public class SaveJointCalibrationToolDimensions: IReturn<SaveJointCalibrationToolDimensionsResponse>
    {
        public JointCalibrationToolDimensions JointCalibrationToolDimensions { get; set; }
        /// <summary>
        /// When set, the request asks to store only HasPointedTip and leave the distances
        /// unchanged. When it is false, the whole dimensions object is the payload.
        /// </summary>
        public bool OnlySaveTipIndicator { get; set; }
    }

    public class JointCalibrationToolDimensionsResponse : IHasResponseStatus
    {
        /// <summary>
        /// Created up front so a reply never serializes null dimensions. Unset doubles read as 0.
        /// </summary>
        public JointCalibrationToolDimensionsResponse()
        {
            ResponseStatus = new ResponseStatus();
            this.JointCalibrationToolDimensions = new JointCalibrationToolDimensions();
        }

        public bool Success { get; set; }
        public JointCalibrationToolDimensions JointCalibrationToolDimensions { get; set; }
        public ResponseStatus ResponseStatus { get; set; }
    }

    /// <summary>
    /// Carries only the outcome of a save.
    /// </summary>
    public class SaveJointCalibrationToolDimensionsResponse : IHasResponseStatus
    {
        public SaveJointCalibrationToolDimensionsResponse()
        {
            ResponseStatus = new ResponseStatus();
        }

        public bool Success { get; set; }
        public ResponseStatus ResponseStatus { get; set; }
    }
}
