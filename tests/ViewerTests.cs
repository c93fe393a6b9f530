/*
 * Exercises the budget info viewer through Browser. ViewerTestBase opens a budget from a lookup
 * row or creates one, and finds node keys and input values by regex over the current page.
 * ViewerTests shares the FullSite collection fixture: it reads budgets such as FY2026 and FY2025
 * from the fresh database and creates its own under unique IDs. AccessRuleTests runs its own site
 * as employee E200 with an empty rights list. Most helpers return the same Browser, so calls chain
 * and each acts on the page left by the previous one.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace Welririx.Budgeting.Tests
{
    /// <summary>Opens budgets and walks their tabs and windows as a browser would.</summary>
    public abstract class ViewerTestBase
    {
        protected readonly Site Site;

        protected ViewerTestBase(Site site) { Site = site; }

        /// <summary>The info viewer of a seeded budget, opened from a lookup row.</summary>
        protected Browser Open(string id)
        {
            var b = new Browser(Site).Start("BudgetLookupApplet").Click("OnSearch", "ebBudgetID=" + id);
            // The key comes from the row link whose text is exactly id. If no row matches, the key
            // is empty, so Click's prefix match on "OnOpenRecord|" takes the first row button in
            // the page.
            return b.Click("OnOpenRecord|" + Regex.Match(b.Html, "OnOpenRecord\\|(\\d+)\\|[^\"]*\">" + id + "<").Groups[1].Value);
        }

        /// <summary>A new budget with a root organization "HQ", opened in its info viewer.</summary>
        protected Browser NewBudget(string id)
        {
            // Description and other fields keep whatever the create form already holds; only ID,
            // dates and organization are set.
            return new Browser(Site).Start("CreateBudgetApplet").Click("OnSaveBudget", "ebBudgetID=" + id, "ebStartDate=2026-01-01", "ebEndDate=2026-12-31", "ebOrgName=HQ");
        }

        /// <summary>The key of the tree node (or row link) of a rule showing <c>text</c>.</summary>
        protected static string Key(Browser b, string rule, string text)
        {
            // On a link such as OnShowOrgDetails|3|…">HQ<, Key(b, "OnShowOrgDetails", "HQ") gives
            // "3"; keys must be word characters. With no match it returns an empty string.
            return Regex.Match(b.Html, rule + "\\|(\\w+)\\|[^\"]*\">" + Regex.Escape(text) + "<").Groups[1].Value;
        }

        protected static string Value(Browser b, string id)
        {
            // Reads the value attribute of the element with that id on the current page, or an
            // empty string if there is none.
            return Regex.Match(b.Html, "id=\"" + id + "\"[^>]*? value=\"([^\"]*)\"").Groups[1].Value;
        }

        protected Browser AddOrganization(Browser b, string parent, string id)
        {
            // Opens the add form under the parent's node, then saves it with the new organization
            // ID.
            return b.Click("OnAddSubOrgNode|" + Key(b, "OnShowOrgDetails", parent)).Click("SaveSubOrgNode", "ebOrgID=" + id);
        }

        protected Browser AddCategory(Browser b, string id)
        {
            // Switches to the category tree and adds the category under the node with key 1.
            return b.Click("OnSelectCategoryTree").Click("OnAddSubCatNode|1").Click("SaveSubCatNode", "ebCatID=" + id);
        }
    }

    /// <summary>The info viewer: header, organization tab, access, duplicating and comments.</summary>
    [Collection("site")]
    public class ViewerTests : ViewerTestBase
    {
        public ViewerTests(FullSite site) : base(site) { }

        [Fact]
        public void OpenShowsHeaderAndOrganizationsAndStepsThroughResults()
        {
            // No row reads exactly "FY20", so Open falls back to the first row of the search; the
            // test expects that to be FY2026, with FY2025 next.
            var b = Open("FY20");
            Assert.Equal("FY2026", Value(b, "ebBudgetID"));
            Assert.Contains(">Field Sales<", b.Html);
            b.Click("OnNextRecord");
            Assert.Equal("FY2025", Value(b, "ebBudgetID"));
            // Field Sales belongs to FY2026's organization tree only, so stepping to FY2025
            // removes it.
            Assert.DoesNotContain(">Field Sales<", b.Html);
            Assert.Equal("FY2026", Value(b.Click("OnPreviousRecord"), "ebBudgetID"));
        }

        [Fact]
        public void UpdateSavesHeaderUnlessDatesAreReversed()
        {
            NewBudget("UPD1").Click("OnUpdateBudget", "ebDescription=Saved");
            // Reopening in a new browser shows what was stored, not what the page last held.
            var b = Open("UPD1");
            Assert.Equal("Saved", Value(b, "ebDescription"));
            // The start date 2027-01-01 falls after the end date 2026-12-31, so the save is
            // refused and the description "Lost" is not stored either.
            Assert.Contains("The start date must not be after the end date.", b.Click("OnUpdateBudget", "ebDescription=Lost", "ebStartDate=2027-01-01").Messages);
            Assert.Equal("Saved", Value(Open("UPD1"), "ebDescription"));
        }

        [Fact]
        public void OrganizationNodeShowsItsCategoryAmounts()
        {
            var b = Open("FY2026").Click("OnShowOrgDetails|3");
            // Assert.Matches treats the text as a regular expression; it contains no special
            // characters, so it matches literally.
            Assert.Matches("Supplies</button></td><td>1500</td><td>0</td><td>1500</td><td>500</td>", b.Html);
            Assert.Contains("OnChangeAccessOrgNode|3", b.Html);
        }

        [Fact]
        public void SubOrganizationIsAddedUpdatedAndRejectedWhenTaken()
        {
            var b = AddOrganization(NewBudget("ORG1"), "HQ", "East");
            Assert.Contains(">East<", b.Html);
            // A second East under the same HQ is refused with a message box.
            Assert.Equal("An organization with this ID already exists under the same parent.", AddOrganization(b, "HQ", "East").Box);
            // In the chain, b.Click("__close") runs before the argument is built, so Key reads
            // East's key from the page without the box.
            b.Click("__close").Click("OnUpdSubOrgNode|" + Key(b, "OnShowOrgDetails", "East")).Click("SaveSubOrgNode", "ebOrgID=West");
            Assert.Contains(">West<", b.Html);
            Assert.DoesNotContain(">East<", b.Html);
        }

        [Fact]
        public void SubOrganizationIsDeletedOnYes()
        {
            var b = AddOrganization(NewBudget("ORG2"), "HQ", "East");
            b.Click("OnDelSubOrgNode|" + Key(b, "OnShowOrgDetails", "East"));
            // Cancel leaves the organization in place.
            Assert.Contains(">East<", b.Click("__msgbox|Cancel").Html);
            b.Click("OnDelSubOrgNode|" + Key(b, "OnShowOrgDetails", "East")).Click("__msgbox|Yes");
            Assert.DoesNotContain(">East<", b.Html);
        }

        [Fact]
        public void AccessLevelsAreAddedChangedAndDeleted()
        {
            var b = AddOrganization(NewBudget("ACC1"), "HQ", "East");
            // New access rows are entered through the grid's "new" fields and stored with __save.
            b.Click("OnChangeAccessOrgNode|" + Key(b, "OnShowOrgDetails", "East")).Click("__save", "gAccess$new$gcBudget=E200", "gAccess$new$gcDesc=V");
            Assert.Contains("gAccess$r0$gcBudget\" value=\"E200\"", b.Html);
            Assert.Contains("gAccess$r0$gcDesc\" value=\"C\"", b.Click("__save", "gAccess$r0$gcDesc=C").Html);
            // Posting gAccess$del=0 removes the first row, leaving no r0 inputs.
            Assert.DoesNotContain("gAccess$r0$", b.Click("__save", "gAccess$del=0").Html);
            // East's key is read, and a second browser opens ACC1, before the node is deleted, so
            // the stale page can still ask for that node's access after it is gone.
            string east = Key(b.Click("__close"), "OnShowOrgDetails", "East");
            var stale = Open("ACC1");
            b.Click("OnDelSubOrgNode|" + east).Click("__msgbox|Yes");
            Assert.DoesNotContain("gAccess", stale.Click("OnChangeAccessOrgNode|" + east).Html);
        }

        [Fact]
        public void DuplicateCopiesTheBudgetWithItsAllocations()
        {
            var b = Open("FY2026").Click("OnDuplicateBudget");
            Assert.Equal("Operating budget 2026", Value(b, "ebDescription"));
            // Duplicating onto an existing ID is refused on the form.
            Assert.Contains("This budget ID is already in use.", b.Click("OnDuplicate", "ebBudgetID=FY2026", "ebOrgName=Copy").Messages);
            // Ticking chkAllocation copies the allocations, so the Supplies amount of 5000 shows
            // in DUPE1.
            Assert.Equal("The budget was duplicated.", b.Click("OnDuplicate", "ebBudgetID=DUPE1", "ebOrgName=Copy", "chkAllocation=1").Box);
            b = Open("DUPE1");
            Assert.Contains(">Copy<", b.Html);
            Assert.Matches("Supplies</button></td><td>5000</td>", b.Html);
        }

        [Fact]
        public void CommentsAreKeptWithSave()
        {
            // SwapRule_Comments switches to the comments tab, whose textarea HTMLComments1 is
            // saved with the budget.
            NewBudget("COM1").Click("SwapRule_Comments").Click("OnUpdateBudget", "HTMLComments1=Agreed in March");
            Assert.Contains(">Agreed in March</textarea>", Open("COM1").Click("SwapRule_Comments").Html);
        }
    }

    /// <summary>The organization tab's access rule: employee E200 without the Budgeting right, authorized for Sales only.</summary>
    public class AccessRuleTests : ViewerTestBase, IClassFixture<AccessRuleTests.Limited>
    {
        /// <summary>
        /// Port 18084 keeps this site apart from the others; E200 gets no rights at all.
        /// </summary>
        public class Limited : Site { public Limited() : base(18084, "E200", "") { } }

        public AccessRuleTests(Limited site) : base(site) { }

        [Fact]
        public void AmountsShowOnlyForAuthorizedOrganizationsAndTheirChildren()
        {
            // At the root node no Supplies amounts show; the nodes then select Sales-related
            // organizations by key.
            var b = Open("FY2026");
            Assert.DoesNotContain("Supplies</button>", b.Html);
            Assert.Contains("Supplies</button>", b.Click("OnShowOrgDetails|3").Html);
            Assert.Contains("Supplies</button>", b.Click("OnShowOrgDetails|5").Html);
            Assert.DoesNotContain("Supplies</button>", b.Click("OnShowOrgDetails|4").Html);
            // Without rights, the page offers no button for adding a suborganization.
            Assert.DoesNotContain("OnAddSubOrgNode", b.Html);
        }
    }
}
