/*
 * Stores a per-user, per-stick-WPS result summary: pass flag, attempt count, high score and last
 * test date, with user and WPS linked only by plain integer ids.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Quadavex.LiveArc.DataAccess.Entities.Stick
{
    public class StickSummaryInfoEntity
    {
        [Key]
        public int Id { get; set; }

        public int UserId { get; set; }

        public int StickWpsId { get; set; }

        public bool Passed { get; set; }

        public int NumberOfAttempts { get; set; }

        public int HighScore { get; set; }

        public DateTime LastTestDate { get; set; }
    }
}
