/*
 * Drives the info viewer's category tab on a shared test site and checks the rendered HTML, field
 * values, message box text and validation messages. Each string passed to Click has the
 * rule|argument form that the page's Dispatch splits, and any further strings are name=value pairs
 * for the form's fields. Read-only checks open the seeded budget, while tests that add or change
 * data first make a budget of their own with NewBudget, so their edits don't change figures that
 * other tests assert on. The xUnit collection "site" keeps these tests from running in parallel
 * with others in that collection.
 */
using Xunit;

namespace Welririx.Budgeting.Tests
{
    /// <summary>The category tab of the info viewer, with its allocation, budget number, history and expenditure windows.</summary>
    [Collection("site")]
    public class CategoryTests : ViewerTestBase
    {
        public CategoryTests(FullSite site) : base(site) { }

        [Fact]
        public void CategoryShowsAmountsAndBudgetNumbers()
        {
            var b = Open("FY2026").Click("OnSelectCategoryTree").Click("OnShowCategoryDetails|3");
            // The expected amounts fit together: 5000 allocated less 200.5 expended leaves the
            // 4799.5 shown as available.
            Assert.Equal("5000", Value(b, "ebAllocAmount"));
            Assert.Equal("200.5", Value(b, "ebExpend"));
            Assert.Equal("4799.5", Value(b, "ebAvailable"));
            Assert.Equal("2000", Value(b, "ebChildAlloc"));
            Assert.Contains("<td>100-200</td><td>True</td>", b.Html);
        }

        [Fact]
        public void SubCategoryIsAddedAndUpdatedOnlyAtTheRoot()
        {
            var b = AddCategory(NewBudget("CAT1"), "Postage");
            Assert.Contains(">Postage<", b.Html);
            // The node key is read from the rendered tree, then SaveSubCatNode posts the new name
            // in ebCatID, renaming Postage to Freight.
            b.Click("OnUpdSubCatNode|" + Key(b, "OnShowCategoryDetails", "Postage")).Click("SaveSubCatNode", "ebCatID=Freight");
            Assert.Contains(">Freight<", b.Html);
            b = AddOrganization(b.Click("SwapRule_Organization"), "HQ", "East");
            // Once the non-root organization East is chosen, the category tree still lists Freight
            // but renders no OnAddSubCatNode command, which is what "only at the root" means here.
            b.Click("OnShowOrgDetails|" + Key(b, "OnShowOrgDetails", "East")).Click("OnSelectCategoryTree");
            Assert.Contains(">Freight<", b.Html);
            Assert.DoesNotContain("OnAddSubCatNode", b.Html);
        }

        [Fact]
        public void CategoryIsDeletedOnYes()
        {
            var b = AddCategory(NewBudget("CAT2"), "Postage");
            // Deleting opens a message box first; __msgbox|Yes is the string the page's Yes button
            // posts, and Dispatch hands Yes to the open box's reply, which has to carry out the
            // delete.
            b.Click("OnDelSubCatNode|" + Key(b, "OnShowCategoryDetails", "Postage")).Click("__msgbox|Yes");
            Assert.DoesNotContain(">Postage<", b.Html);
        }

        [Fact]
        public void AllocationIsSpecifiedWithHistory()
        {
            var b = AddCategory(NewBudget("ALL1"), "Postage");
            // With no category chosen, the rule answers with a message box instead of opening the
            // allocation window.
            Assert.Equal("Select a category first.", b.Click("OnSpecifyAllocation").Box);
            b.Click("OnShowCategoryDetails|" + Key(b, "OnShowCategoryDetails", "Postage")).Click("OnSpecifyAllocation");
            // "lots" can't be converted to the amount's type, so the page records Invalid value
            // and skips the rule, leaving the allocation unsaved for the valid post below.
            Assert.Contains("Invalid value", b.Click("OnSaveAllocation", "ebAmount=lots").Messages);
            b.Click("OnSaveAllocation", "ebAmount=700", "ebReason=Start");
            Assert.Equal("700", Value(b, "ebAllocAmount"));
            Assert.Contains("<td>700</td>", b.Click("OnViewAllocHistory").Html);
        }

        [Fact]
        public void OrganizationNodeOfTheCategoryTreeIsNoCategory()
        {
            var b = Open("FY2026").Click("OnSelectCategoryTree");
            // Company is an organization node of the category tree, and choosing it must count as
            // no category for all three rules below.
            b.Click("OnShowCategoryDetails|" + Key(b, "OnShowCategoryDetails", "Company"));
            Assert.Equal("Select a category first.", b.Click("OnSpecifyAllocation").Box);
            Assert.Equal("Select a category first.", b.Click("OnSpecifyBudgetNum").Box);
            Assert.Equal("Select a category first.", b.Click("OnViewAllocHistory").Box);
        }

        [Fact]
        public void BudgetNumbersAreCheckedLinkedPickedAndUnlinked()
        {
            var b = AddCategory(NewBudget("NUM1"), "Postage");
            b.Click("OnShowCategoryDetails|" + Key(b, "OnShowCategoryDetails", "Postage")).Click("OnSpecifyBudgetNum");
            // Adding is checked three ways: an unknown code, a new link, and a second link of the
            // same code in the same budget.
            Assert.Contains("There is no such budget number.", b.Click("OnAddBudgetNumber", "gBudgets$new$gcBudget=none").Messages);
            Assert.Contains("<td>100-400</td>", b.Click("OnAddBudgetNumber", "gBudgets$new$gcBudget=100-400").Html);
            Assert.Contains("This budget number is already linked in this budget.", b.Click("OnAddBudgetNumber", "gBudgets$new$gcBudget=100-400").Messages);
            // Picking row 3 in the popup only fills the new row's budget field with 100-300, as
            // the next assertion shows.
            b.Click("OnBudgetNumberPopup").Click("OnSelect", "gNumbers$sel=3");
            Assert.Contains("gBudgets$new$gcBudget\" value=\"100-300\"", b.Html);
            b.Click("OnDeleteBudgetNumber|" + Key(b, "OnDeleteBudgetNumber", "Delete"));
            Assert.DoesNotContain("<td>100-400</td>", b.Html);
            // The seeded budget's category 3 still shows its 100-200 link, so the edits made in
            // NUM1 stayed in that budget.
            Assert.Contains("<td>100-200</td><td>True</td>", Open("FY2026").Click("OnSelectCategoryTree").Click("OnShowCategoryDetails|3").Html);
        }

        [Fact]
        public void HistoryListsTheAllocationsEntries()
        {
            var b = Open("FY2026").Click("OnSelectCategoryTree").Click("OnShowCategoryDetails|3").Click("OnViewAllocHistory");
            Assert.Contains("<td>Initial budget</td>", b.Html);
        }

        [Fact]
        public void ExpendituresOfAnAllocationAreListed()
        {
            Assert.Contains("<td>Flight</td>", Open("FY2026").Click("OnShowExpenditures|4").Html);
        }
    }
}
