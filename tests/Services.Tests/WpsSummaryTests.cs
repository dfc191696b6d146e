/*
 * Checks the MIG procedure summaries served by the shared host: the full list and its sort order,
 * lookup by id through the WpsSummary route, and a user's best score after further attempts. The
 * test writes a summary row straight through the data-access repository and then updates it
 * through the service. Both are therefore expected to use the database the fixture initialised.
 */
using System;
using System.Linq;
using System.Net.Http;
using Quadavex.LiveArc.DataAccess.Entities.Mig;
using Quadavex.LiveArc.DataAccess.Repositories;
using Quadavex.LiveArc.ServiceModels;
using Xunit;

namespace Services.Tests
{
    [Collection("Host")]
    public class WpsSummaryTests
    {
        private readonly HostFixture _host;

        public WpsSummaryTests(HostFixture host)
        {
            _host = host;
        }

        [DatabaseFact]
        public void SummariesAreSearchedListedAndKeepTheBestScore()
        {
            var all = _host.Get<WpsSummaryResponse>(new GetWpsSummariesForAssignmentManagement()).WpsSummaries;
            // At least 21 procedures are expected, and the list must already arrive ordered by
            // SortOrder.
            Assert.True(all.Count >= 21);
            Assert.Equal(all.OrderBy(s => s.SortOrder).Select(s => s.WpsId), all.Select(s => s.WpsId));
            var wps = all.First(s => s.WpsName == "1/8T-2F(D)-GMAWS-1");

            // The WpsSummary/{id} route is called by path rather than by request DTO. Id 0 returns
            // the full list, and an unknown id returns Success false with the message checked
            // below.
            var found = _host.Send<WpsSummaryResponse>(HttpMethod.Get, "WpsSummary/" + wps.WpsId, null);
            Assert.Equal("1/8T-2F(D)-GMAWS-1", found.WpsSummaries.Single().WpsName);
            Assert.Equal(all.Count, _host.Send<WpsSummaryResponse>(HttpMethod.Get, "WpsSummary/0", null).WpsSummaries.Count);
            var none = _host.Send<WpsSummaryResponse>(HttpMethod.Get, "WpsSummary/987654", null);
            Assert.False(none.Success);
            Assert.Equal("No Wps Found Matching Criteria", none.ResponseStatus.Message);

            // A user's summary row, as the first test of a set leaves it.
            var summaries = new Repository<SummaryInfoEntity>();
            // The row holds one attempt scored 60 for a user id that only this test uses.
            summaries.Add(new SummaryInfoEntity { UserId = 4242, WpsId = wps.WpsId, NumberOfAttempts = 1, HighScore = 60, LastTestDate = DateTime.Now });
            summaries.SaveChanges();
            // A pass at 85 then a fail at 70: the high score must stay 85, the pass must stick,
            // and the attempt count must stay 1, so these updates add no attempts.
            Assert.True(_host.Post<UpdateSummaryInfoResponse>(new UpdateSummaryInfoRequest { UserId = 4242, WpsParentId = wps.WpsId, HighScore = 85, Passed = true }).Success);
            Assert.True(_host.Post<UpdateSummaryInfoResponse>(new UpdateSummaryInfoRequest { UserId = 4242, WpsParentId = wps.WpsId, HighScore = 70, Passed = false }).Success);

            var mine = _host.Get<WpsSummaryResponse>(new GetSummaries { UserId = 4242 }).WpsSummaries;
            // GetSummaries returns every procedure for the user, attempted or not, with
            // HasAttempted set only where the user has a row.
            Assert.Equal(all.Count, mine.Count);
            var summary = mine.Single(s => s.WpsId == wps.WpsId);
            Assert.True(summary.HasAttempted);
            Assert.True(summary.HasPassed);
            Assert.Equal(85, summary.HighScore);
            Assert.Equal(1, summary.NumberOfAttempts);
            Assert.All(mine.Where(s => s.WpsId != wps.WpsId), s => Assert.False(s.HasAttempted));
        }
    }
}
