/*
 * Drives the budget lookup and create applets over HTTP through Browser and checks the returned
 * HTML, message box text and validation messages. Every class in the "site" collection shares one
 * FullSite, so budgets created here persist for later tests, and each test uses its own budget IDs
 * so they don't collide. NoDeleteRightTests starts a separate site on another port whose rights
 * list lacks 12368 and Budgeting_ChangeAccess, so the same delete steps are refused there.
 */
using System.Linq;
using Xunit;

namespace Welririx.Budgeting.Tests
{
    /// <summary>
    /// xUnit builds one FullSite for all classes marked [Collection("site")] and disposes it after
    /// the last of them, so ViewerTests works against the same running site and database.
    /// </summary>
    [CollectionDefinition("site")]
    public class SiteCollection : ICollectionFixture<FullSite> { }

    /// <summary>Searching, deleting and creating budgets from the home page, over HTTP.</summary>
    [Collection("site")]
    public class LookupTests
    {
        private readonly FullSite m_Site;

        public LookupTests(FullSite site) { m_Site = site; }

        /// <summary>
        /// Each call uses a fresh Browser (its own cookies) and returns it on the page the save
        /// produced: the info viewer on success, or the create form with its messages.
        /// </summary>
        private Browser Create(string id, string start, string end, string org)
        {
            return new Browser(m_Site).Start("CreateBudgetApplet")
                .Click("OnSaveBudget", "ebBudgetID=" + id, "ebDescription=Test " + id, "ebStartDate=" + start, "ebEndDate=" + end, "ebOrgName=" + org);
        }

        [Fact]
        public void SearchListsMatchesAndEffectiveOnlyDropsEndedBudgets()
        {
            // The search text "1" occurs in both IDs, so the plain search lists both; with
            // cbEffOnly ticked, OLD1 (ended 2020-12-31) drops out and OPEN1 (no dates) stays.
            Create("OLD1", "2020-01-01", "2020-12-31", "HQ");
            Create("OPEN1", "", "", "HQ");
            var b = new Browser(m_Site).Start("BudgetLookupApplet").Click("OnSearch", "ebBudgetID=1");
            Assert.Contains(">OLD1<", b.Html);
            Assert.Contains(">OPEN1<", b.Html);
            b.Click("OnSearch", "ebBudgetID=1", "cbEffOnly=1");
            Assert.DoesNotContain(">OLD1<", b.Html);
            Assert.Contains(">OPEN1<", b.Html);
        }

        [Fact]
        public void DeleteAsksThenDeletesTheSelectedBudget()
        {
            Create("DEL1", "2026-01-01", "2026-12-31", "HQ");
            var b = new Browser(m_Site).Start("BudgetLookupApplet").Click("OnSearch", "ebBudgetID=DEL1");
            // With no grid row selected, the delete button only raises a message box.
            Assert.Equal("Select a budget to delete.", b.Click("OnDeleteBudget").Box);
            // The row's record key is read from its OnOpenRecord link and posted as the grid
            // selection.
            string key = System.Text.RegularExpressions.Regex.Match(b.Html, "OnOpenRecord\\|(\\d+)").Groups[1].Value;
            Assert.StartsWith("Delete the selected", b.Click("OnDeleteBudget", "gBudgets$sel=" + key).Box);
            // Confirming the "Delete the selected…" box is what deletes; the page that comes back
            // no longer lists DEL1.
            Assert.Equal("The budget was deleted.", b.Click("__msgbox|OK").Box);
            Assert.DoesNotContain(">DEL1<", b.Html);
        }

        [Fact]
        public void CreateChecksIdDatesAndOrganizationThenOpensTheBudget()
        {
            Create("DUP1", "2026-01-01", "2026-12-31", "HQ");
            // The second Create with the same ID runs in a new browser and is rejected on the
            // create form.
            Assert.Contains("This budget ID is already in use.", Create("DUP1", "2026-01-01", "2026-12-31", "HQ").Messages);
            Assert.Contains("The start date must not be after the end date.", Create("NEW2", "2026-02-01", "2026-01-01", "HQ").Messages);
            // An organization name of a single space counts as missing.
            Assert.Contains("An organization name is required.", Create("NEW2", "2026-01-01", "2026-12-31", " ").Messages);
            var b = Create("NEW2", "2026-01-01", "2026-12-31", "Head Office");
            // HttpClient follows the redirect after a successful save, so Url is the viewer's
            // path, not the applet's.
            Assert.StartsWith("/BudgetInfoViewer.aspx", b.Url);
            Assert.Contains("value=\"NEW2\"", b.Html);
            Assert.Contains(">Head Office<", b.Html);
        }
    }

    /// <summary>A user without the delete right (12368).</summary>
    public class NoDeleteRightTests : IClassFixture<NoDeleteRightTests.Limited>
    {
        /// <summary>
        /// Port 18082 keeps this site apart from FullSite's 18080; its rights are only "Budgeting".
        /// </summary>
        public class Limited : Site { public Limited() : base(18082, "E100", "Budgeting") { } }

        private readonly Limited m_Site;

        public NoDeleteRightTests(Limited site) { m_Site = site; }

        [Fact]
        public void DeleteWithoutTheRightDeletesNothing()
        {
            var b = new Browser(m_Site).Start("BudgetLookupApplet").Click("OnSearch", "ebBudgetID=FY2026");
            // The row key 2 is posted directly rather than read from the page.
            b.Click("OnDeleteBudget", "gBudgets$sel=2");
            Assert.Equal("You do not have permission to delete budgets.", b.Click("__msgbox|OK").Box);
            // A fresh search after the refusal shows FY2026 still present.
            Assert.Contains(">FY2026<", b.Click("OnSearch", "ebBudgetID=FY2026").Html);
        }
    }
}
