/*
 * Groups one user's stick tests against one stick WPS under a test date. The constructor gives an
 * empty test list, and unlike the MIG test set it computes no high score or pass result.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace Quadavex.LiveArc.DataAccess.Entities.Stick
{
    public class StickTestSetEntity
    {
        public StickTestSetEntity()
        {
            StickTests = new List<StickTestEntity>();
        }

        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int Id { get; set; }
        public DateTime TestDate { get; set; }
        public virtual ICollection<StickTestEntity> StickTests { get; set; }
        public virtual StickWpsEntity StickWps { get; set; }
        public virtual UserEntity User { get; set; }
    }
}
