/*
 * A request DTO routed at /TableNormalOffset carries one computed table normal offset vector and
 * declares TableNormalOffsetResponse as its ServiceStack response type.
 */
using Quadavex.LiveArc.Mathematics;
using ServiceStack.ServiceHost;
using System.ComponentModel;

namespace Quadavex.LiveArc.ServiceModels.Models
{
    [Description("TableNormalOffset Service")]
    [Route("/TableNormalOffset")]
    public class TableNormalOffset : IReturn<TableNormalOffsetResponse>
    {
        /// <summary>
        /// Calculated table normal offset vector
        /// </summary>
        public Vector3C TableNormalOffsetVector { get; set; }
    }
}
