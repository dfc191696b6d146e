/*
 * Keeps creation and update times as a complex type in the owning table; until a value is set,
 * each getter returns the current local time, so repeated reads can differ.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace Quadavex.LiveArc.DataAccess.Entities.Mig
{
    [ComplexType]
    public class CreateUpdateDates
    {
        private DateTime? created;
        public DateTime Created
        {
            get { return this.created ?? (DateTime.Now); }
            set { this.created = value; }
        }
        private DateTime? updated;
        public DateTime Updated
        {
            get { return this.updated ?? (DateTime.Now); }
            set { this.updated = value; }
        }
    }
}
