/*
 * Stores a per-user, per-WPS MIG result summary: pass flag, attempt count, high score and last
 * test date. User and WPS are linked only by plain integer ids, with no navigation properties.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Quadavex.LiveArc.DataAccess.Entities.Mig
{
    public class SummaryInfoEntity
    {
        [Key]
        public int Id { get; set; }

        public int UserId { get; set; }

        public int WpsId { get; set; }

        public bool Passed { get; set; }

        public int NumberOfAttempts { get; set; }

        public int HighScore { get; set; }

        public DateTime LastTestDate { get; set; }
    }
}
