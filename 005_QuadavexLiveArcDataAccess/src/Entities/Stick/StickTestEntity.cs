/*
 * Records one stick test attempt with its calibration length, its layer results and the test set
 * it belongs to. The constructor starts an empty layer list, and no scoring logic lives here.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace Quadavex.LiveArc.DataAccess.Entities.Stick
{
    public class StickTestEntity
    {
        public StickTestEntity()
        {
            StickTestLayers = new List<StickTestLayerEntity>();
        }

        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int Id { get; set; }

        public double CalibrationLength { get; set; }

        public virtual ICollection<StickTestLayerEntity> StickTestLayers { get; set; }
        public virtual StickTestSetEntity StickTestSet { get; set; }

    }
}
