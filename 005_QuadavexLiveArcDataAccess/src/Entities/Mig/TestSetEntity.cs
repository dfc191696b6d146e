/*
 * Groups one user's MIG tests against one WPS and derives the set's results. GetHighScore takes
 * the best TestEntity.GetScore. HasPassed counts the tests whose GetWeldScore beats the WPS
 * target, so Wps and each test's layers must be loaded.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using log4net;

namespace Quadavex.LiveArc.DataAccess.Entities.Mig
{
    public class TestSetEntity
    {
        public TestSetEntity()
        {
            Tests = new List<TestEntity>();
        }

        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int Id { get; set; }
        public DateTime TestDate { get; set; }

        public virtual ICollection<TestEntity> Tests{ get; set; }
        public virtual WpsEntity Wps{ get; set; }
        public virtual UserEntity User { get; set; }

        /// <summary>
        /// Starts at -1, so an empty set, or one with no scored test, returns -1.
        /// </summary>
        public int GetHighScore()
        {
            var highscore = -1;
            foreach (var x in Tests)
            {
                var score = x.GetScore();
                highscore = score > highscore ? score : highscore;
            }
            return highscore;
        }

        /// <summary>
        /// Only weld scores strictly above TargetScore count. Example: with a target of 80, two
        /// tests required and weld scores of 85, 80 and 90, the tests at 85 and 90 count, so the
        /// set passes. With TestSetRequiredToPass at 0, an empty set passes.
        /// </summary>
        public bool HasPassed()
        {
            var requiredGeometricMean = Wps.TargetScore;
            var requiredTestsToPass = Wps.TestSetRequiredToPass;
            var numberOfWeldsAboveTargetScore = 0;

            foreach (var testEntity in Tests)
            {
                var weldScore = testEntity.GetWeldScore();
                if (weldScore > requiredGeometricMean)
                {
                    numberOfWeldsAboveTargetScore++;
                }
            }

            return numberOfWeldsAboveTargetScore >= requiredTestsToPass;
        }
    }
}
