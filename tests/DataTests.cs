/*
 * Tests the budgeting business components straight against the database. xUnit makes a new
 * instance for each test, so each test builds a fresh budget with a unique ID, while the
 * TestDatabase fixture is shared by the whole class. Deletes are checked by comparing whole-table
 * row counts before and after, in the order of Tables: budget, organization, category, allocation,
 * history, link, authorization. Duplication, sums, history and paths are checked through SQL joins
 * and the components' own results.
 */
using System;
using System.Data;
using System.Globalization;
using System.Linq;
using Welririx.Core;
using Welririx.Core.Data;
using Xunit;

namespace Welririx.Budgeting.Tests
{
    /// <summary>
    /// The data rules of the business components. Each test gets its own budget:
    /// organizations Root &gt; A &gt; A1 and Root &gt; B; categories Top &gt; Sub &gt; Leaf and Other;
    /// allocations (in that order) Sub@Root 100, Sub@A 30, Sub@A1 20, Sub@B 5, Top@A 7, Leaf@A1 3,
    /// Other@Root 50, each with its history entry; links Sub@Root to 100-200 and Leaf@A1 to
    /// 100-300 (budget numbers of stubs/Resources.sql); authorizations E200 "V" on A1, E100 "C" on B.
    /// </summary>
    public class DataTests : IClassFixture<TestDatabase>
    {
        private static readonly string[] Tables = { "Budget", "BudgetOrganization", "Category", "Allocation",
            "AllocationHistory", "CategoryBudgetLink", "OrganizationAuthorization" };

        private readonly IBudget m_Budget = new Budget();
        private readonly IBudgetOrganization m_Root, m_A, m_A1, m_B;
        private readonly ICategory m_Top, m_Sub, m_Leaf, m_Other;
        private readonly IAllocation[] m_Allocs;

        public DataTests(TestDatabase db)
        {
            // Guid format N gives 32 hex digits without hyphens, so each instance's budget ID is
            // distinct in the shared database; the duplicate test appends c to it for the copy.
            m_Budget.BudgetID = "T" + Guid.NewGuid().ToString("N");
            m_Budget.AddBudget("Root");
            // The root organization is not built here but loaded back after AddBudget, taking the
            // first that the collection returns for this budget with ParentOrganization 1.
            IBudgetOrganizationCollection roots = new BudgetOrganizationCollection();
            roots.BudgetDefinition = m_Budget.BudgetDefinitionKey;
            roots.ParentOrganization = 1;
            roots.Load();
            m_Root = (IBudgetOrganization)roots[0];
            m_A = Org("A", m_Root);
            m_A1 = Org("A1", m_A);
            m_B = Org("B", m_Root);
            m_Top = Cat("Top", null);
            m_Sub = Cat("Sub", m_Top);
            m_Leaf = Cat("Leaf", m_Sub);
            m_Other = Cat("Other", null);
            // The tests reach these by index: [0] is Sub@Root, [1] Sub@A, [5] Leaf@A1 and [6]
            // Other@Root.
            m_Allocs = new[] { Alloc(m_Sub, m_Root, 100), Alloc(m_Sub, m_A, 30), Alloc(m_Sub, m_A1, 20), Alloc(m_Sub, m_B, 5),
                Alloc(m_Top, m_A, 7), Alloc(m_Leaf, m_A1, 3), Alloc(m_Other, m_Root, 50) };
            Link(m_Allocs[0], "100-200");
            Link(m_Allocs[5], "100-300");
            IOrganizationAuthorizationCollection auths = new OrganizationAuthorizationCollection();
            Auth(auths, m_A1, "E200", "V");
            Auth(auths, m_B, "E100", "C");
            // Auth only adds the authorizations to the collection; this single Save writes both.
            auths.Save();
        }

        private IBudgetOrganization Org(string id, IBudgetOrganization parent)
        {
            IBudgetOrganization org = new BudgetOrganization();
            org.OrganizationID = id;
            org.ParentOrganization = parent;
            org.BudgetDefinition = m_Budget;
            org.AddBudgetOrg();
            return org;
        }

        private ICategory Cat(string id, ICategory owner)
        {
            ICategory cat = new Category();
            cat.CategoryID = id;
            // A top-level category gets a new, empty Category as its owner instead of null.
            cat.OwningCategory = owner ?? new Category();
            cat.BudgetDefinition = m_Budget;
            cat.AddCategory();
            return cat;
        }

        private IAllocation Alloc(ICategory cat, IBudgetOrganization org, decimal amount)
        {
            IAllocation alloc = new Allocation();
            alloc.BudgetDefinition = m_Budget;
            alloc.BudgetCategory = cat;
            alloc.OrganizationHeirarchy = org;
            alloc.AllocationAmount = amount;
            alloc.AddAllocation();
            return alloc;
        }

        private Result Link(IAllocation alloc, string code)
        {
            ICategoryBudgetLink link = new CategoryBudgetLink();
            link.Allocation = alloc;
            // Source and target are the same allocation; the duplicate test's link join requires
            // both to equal the copied allocation.
            link.SourceAllocation = alloc;
            link.BudgetDefinition = m_Budget;
            // Only the code is given. An unknown code makes AddCategoryBudget fail, as
            // AddCategoryBudgetFailsForAnUnknownCode expects.
            link.BudgetNumber.Code = code;
            return link.AddCategoryBudget();
        }

        private void Auth(IOrganizationAuthorizationCollection auths, IBudgetOrganization org, string employee, string access)
        {
            IOrganizationAuthorization auth = (IOrganizationAuthorization)auths.AddNew();
            auth.Employee = employee;
            auth.OrganizationHeirarchy = org;
            auth.BudgetDefinition = m_Budget;
            auth.Access = access;
        }

        /// <summary>The rows of every table, in the order of Tables.</summary>
        private static int[] Counts()
        {
            // COUNT(*) counts every row of the table, including other tests' budgets, so only the
            // differences taken in Removed are meaningful.
            return Tables.Select(t => Convert.ToInt32(Database.Scalar("SELECT COUNT(*) FROM " + t))).ToArray();
        }

        /// <summary>How many rows of each table an action removes.</summary>
        private static int[] Removed(Action action)
        {
            int[] before = Counts();
            action();
            // Zip pairs the counts table by table, so a table with 7 rows before and 3 after
            // reports 4 removed.
            return before.Zip(Counts(), (b, a) => b - a).ToArray();
        }

        /// <summary>The first column of a query on budget @p0, as sorted text.</summary>
        private static string[] Rows(string sql, int budget)
        {
            // The budget key is bound to @p0. The ordinal sort puts '>' and '@' before letters,
            // which the expected arrays follow.
            return Database.Query(sql, budget).Rows.Cast<DataRow>()
                .Select(r => Convert.ToString(r[0], CultureInfo.InvariantCulture)).OrderBy(s => s, StringComparer.Ordinal).ToArray();
        }

        [Fact]
        public void DeleteBudgetRemovesAllThatBelongsToIt()
        {
            // One budget, the four organizations Root, A, A1 and B, four categories, seven
            // allocations with seven history entries, both links and both authorizations.
            Assert.Equal(new[] { 1, 4, 4, 7, 7, 2, 2 }, Removed(() => m_Budget.Delete()));
        }

        [Fact]
        public void DeleteOrganizationRemovesItsSubtreeAndWhatHangsOnIt()
        {
            // A and A1; Sub@A, Sub@A1, Top@A, Leaf@A1 with their history; Leaf@A1's link; E200 on A1.
            Assert.Equal(new[] { 0, 2, 0, 4, 4, 1, 1 }, Removed(() => m_A.DeleteOrganization()));
        }

        [Fact]
        public void DeleteCategoryRemovesItsSubtreeAndWhatHangsOnIt()
        {
            // Sub and Leaf; the four Sub allocations and Leaf@A1 with their history; both links.
            Assert.Equal(new[] { 0, 0, 2, 5, 5, 2, 0 }, Removed(() => m_Sub.DeleteCategory()));
        }

        [Theory]
        [InlineData("")]
        [InlineData("Allocations")]
        [InlineData("BudgetNumbers")]
        [InlineData("EmployeeAccess")]
        [InlineData("Allocations, BudgetNumbers, EmployeeAccess")]
        public void DuplicateCopiesTheTreesAndTheAskedItems(string items)
        {
            // items is a comma-separated list, but the expectations below only test it with
            // Contains; the empty string asks for the two trees alone.
            IBudget copy = new Budget();
            copy.BudgetID = m_Budget.BudgetID + "c";
            Assert.True(copy.AddDuplicateBudget("New", items, m_Budget.BudgetDefinitionKey).IsSuccess);
            // Every query below is scoped by the copy's key rather than its ID. In the
            // organization rows, IFNULL gives the empty prefix for a parent outside the copy, so
            // only the root reads >New: it takes the name passed to AddDuplicateBudget, while A,
            // A1 and B keep theirs.
            int key = copy.BudgetDefinitionKey;

            // Every reference must lead to a row of the copy: the joins keep only those.
            Assert.Equal(new[] { ">New", "A>A1", "New>A", "New>B" }, Rows("SELECT IFNULL(p.OrganizationID, '') || '>' || o.OrganizationID "
                + "FROM BudgetOrganization o LEFT JOIN BudgetOrganization p ON p.OrganizationHeirarchyKey = o.ParentOrganization "
                + "AND p.BudgetDefinition = @p0 WHERE o.BudgetDefinition = @p0", key));
            // Top and Other have no owning category in the copy, so they get the empty prefix.
            Assert.Equal(new[] { ">Other", ">Top", "Sub>Leaf", "Top>Sub" }, Rows("SELECT IFNULL(p.CategoryID, '') || '>' || c.CategoryID "
                + "FROM Category c LEFT JOIN Category p ON p.CategoryKey = c.OwningCategory AND p.BudgetDefinition = @p0 "
                + "WHERE c.BudgetDefinition = @p0", key));

            const string allocation = "FROM Allocation a JOIN Category c ON c.CategoryKey = a.BudgetCategory AND c.BudgetDefinition = @p0 "
                + "JOIN BudgetOrganization o ON o.OrganizationHeirarchyKey = a.OrganizationHeirarchy AND o.BudgetDefinition = @p0 ";
            // Allocations wins over BudgetNumbers when both are asked. With only BudgetNumbers,
            // the two linked pairs are still expected at amount 0, because the link query below
            // reaches links only through copied allocations; with neither, no allocations are
            // expected.
            string[] allocs = items.Contains("Allocations")
                ? new[] { "Leaf@A1=3", "Other@New=50", "Sub@A1=20", "Sub@A=30", "Sub@B=5", "Sub@New=100", "Top@A=7" }
                : items.Contains("BudgetNumbers") ? new[] { "Leaf@A1=0", "Sub@New=0" } : new string[0];
            Assert.Equal(allocs, Rows("SELECT c.CategoryID || '@' || o.OrganizationID || '=' || a.AllocationAmount "
                + allocation + "WHERE a.BudgetDefinition = @p0", key));
            // A link counts only when Allocation and SourceAllocation both point at the same
            // copied allocation and its budget number row exists, giving the two codes linked in
            // the original.
            Assert.Equal(items.Contains("BudgetNumbers") ? new[] { "Leaf@A1=100-300", "Sub@New=100-200" } : new string[0],
                Rows("SELECT c.CategoryID || '@' || o.OrganizationID || '=' || b.Code " + allocation
                + "JOIN CategoryBudgetLink l ON l.Allocation = a.AllocationKey AND l.SourceAllocation = a.AllocationKey "
                + "JOIN BudgetNumber b ON b.BudgetNumberKey = l.BudgetNumber WHERE l.BudgetDefinition = @p0", key));
            // Authorizations are matched through organizations of the copy, so E200 on A1 and E100
            // on B must point at the copy's A1 and B.
            Assert.Equal(items.Contains("EmployeeAccess") ? new[] { "A1=E200V", "B=E100C" } : new string[0],
                Rows("SELECT o.OrganizationID || '=' || x.Employee || x.Access FROM OrganizationAuthorization x "
                + "JOIN BudgetOrganization o ON o.OrganizationHeirarchyKey = x.OrganizationHeirarchy AND o.BudgetDefinition = @p0 "
                + "WHERE x.BudgetDefinition = @p0", key));
        }

        [Fact]
        public void ExpendituresAreThoseChargedToTheLinkedBudgetNumbers()
        {
            // Adds budget number X-90 and two expenditures of 10.25 and 4 straight to the tables;
            // X1 and X2 serve as both transaction number and description.
            Database.Execute("INSERT INTO BudgetNumber (BudgetNumberKey, Code, Description) VALUES (@p0, @p1, @p1);"
                + "INSERT INTO Expenditure (BudgetNumber, TransactionNumber, Description, Amount) VALUES (@p0, @p2, @p2, @p3), (@p0, @p4, @p4, @p5)",
                90, "X-90", "X1", 10.25, "X2", 4);
            IAllocation alloc = m_Allocs[6];
            // Other@Root has no other link, so only X-90's expenditures can count.
            Link(alloc, "X-90");

            decimal total = 0;
            Assert.True(alloc.GetExpenditures(ref total).IsSuccess);
            // 10.25 + 4 = 14.25.
            Assert.Equal(14.25m, total);
            DataTable table = new DataTable();
            Assert.True(alloc.GetExpendituresGrid(ref table).IsSuccess);
            // Each grid row gives transaction number, budget number code, description and amount
            // under the column names used here.
            Assert.Equal(new[] { "X1 X-90 X1 10.25", "X2 X-90 X2 4" }, table.Rows.Cast<DataRow>().Select(r => string.Format(CultureInfo.InvariantCulture,
                "{0} {1} {2} {3}", r["gcTransNum"], r["gcBgtNum"], r["gcDesc"], r["gcBudget"])).ToArray());
            Assert.All(table.Rows.Cast<DataRow>(), r => Assert.True((int)r["gcKey"] > 1));
        }

        [Fact]
        public void ChildAllocationsSumTheCategoryInTheOrganizationsBelow()
        {
            decimal total = 0;
            // Sub@Root sums Sub's allocations in the organizations below Root: A 30 + A1 20 + B 5
            // = 55. Root's own 100 is not counted, and neither are Top@A or Leaf@A1, which belong
            // to other categories.
            m_Allocs[0].GetChildAllocations(ref total);
            Assert.Equal(55m, total);
            // Sub@A has only A1 below it. The reused total ends at 20, not 75, so the method must
            // set it rather than add to it.
            m_Allocs[1].GetChildAllocations(ref total);
            Assert.Equal(20m, total);
        }

        [Fact]
        public void AddAndUpdateAllocationWriteHistory()
        {
            IAllocation alloc = new Allocation();
            alloc.BudgetCategory = m_Other;
            alloc.OrganizationHeirarchy = m_A;
            alloc.BudgetDefinition = m_Budget;
            alloc.AllocationAmount = 10;
            // The changed date is set only once, so the update's history entry is expected to
            // repeat it.
            alloc.ChangedDateTime = new DateTime(2026, 3, 1);
            alloc.Employee.EmployeeID = "E100";
            alloc.ReasonForChange = "first";
            Assert.True(alloc.AddAllocation().IsSuccess);
            alloc.AllocationAmount = 12.5m;
            alloc.Employee.EmployeeID = "E200";
            alloc.ReasonForChange = "more";
            Assert.True(alloc.UpdateAllocation().IsSuccess);

            IAllocationHistoryCollection history = new AllocationHistoryCollection();
            // The key is the one AddAllocation gave the allocation; the update must add a second
            // entry rather than rewrite the first.
            history.Allocation = alloc.AllocationKey;
            history.Load();
            Assert.Equal(new[] { "10 2026-03-01 E100 first", "12.5 2026-03-01 E200 more" }, history.Cast<AllocationHistory>()
                .Select(h => string.Format(CultureInfo.InvariantCulture, "{0} {1:yyyy-MM-dd} {2} {3}",
                    h.AllocationAmount, h.ChangedDateTime, h.Employee.EmployeeID, h.ReasonForChange)).ToArray());
        }

        [Fact]
        public void CategoryPathRunsFromTheTopCategoryDown()
        {
            string path = "";
            // The leaf is taken from the budget's loaded Categories by key, and its path is
            // expected from the top category down, joined by slashes.
            ICategory leaf = m_Budget.Categories.Cast<ICategory>().Single(c => c.CategoryKey == m_Leaf.CategoryKey);
            leaf.GetCategoryPath(ref path);
            Assert.Equal("Top/Sub/Leaf", path);
        }

        [Fact]
        public void AddCategoryBudgetFailsForAnUnknownCode()
        {
            int[] before = Counts();
            Assert.False(Link(m_Allocs[6], "NO-SUCH").IsSuccess);
            // The failed link must leave all seven tables unchanged, with no link, allocation or
            // history row written before the failure.
            Assert.Equal(before, Counts());
        }
    }
}
