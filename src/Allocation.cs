/*
 * Stores allocations (the amount of a budget given to one category in one organization) and
 * reports what is charged against them. AddAllocation and UpdateAllocation write the allocation
 * row first, then a new AllocationHistory row that copies the amount, time, employee and reason,
 * so each of these saves leaves one history entry. The expenditure total and the grid both reach
 * Expenditure rows through this allocation's CategoryBudgetLink rows, using the shared Charged
 * fragment. The child total walks the organization tree below this allocation's organization.
 * DeleteSql gives the budget, organization and category deletes the SQL that removes allocations
 * together with the rows that depend on them.
 */
using System;
using System.Data;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;
using Welririx.Resources;

namespace Welririx.Budgeting
{
    /// <summary>
    /// The amount of a budget given to a category in an organization.
    /// </summary>
    [ComponentTable(Key = "AllocationKey", ID = "BudgetCategory,OrganizationHeirarchy")]
    public class Allocation : Component, IAllocation
    {
        /// <summary>The expenditures charged to the budget numbers linked to allocation @p0.</summary>
        private const string Charged = " FROM Expenditure WHERE BudgetNumber IN (SELECT BudgetNumber FROM CategoryBudgetLink WHERE Allocation = @p0)";

        public int AllocationKey { get; set; }
        public IBudget BudgetDefinition { get { return Ref(ref m_Budget); } set { m_Budget = value; } }
        private IBudget m_Budget;
        public ICategory BudgetCategory { get { return Ref(ref m_Category); } set { m_Category = value; } }
        private ICategory m_Category;
        public IBudgetOrganization OrganizationHeirarchy { get { return Ref(ref m_Org); } set { m_Org = value; } }
        private IBudgetOrganization m_Org;
        public decimal AllocationAmount { get; set; }
        public DateTime? ChangedDateTime { get; set; }
        public IEmployee Employee { get { return Ref(ref m_Employee); } set { m_Employee = value; } }
        private IEmployee m_Employee;
        public string ReasonForChange { get; set; }

        /// <summary>SQL that deletes the allocations meeting <c>where</c> with their history and
        /// budget number links.</summary>
        internal static string DeleteSql(string where)
        {
            // History and links are deleted before the allocations because keys selects from
            // Allocation; deleting Allocation rows first would leave that subquery empty and
            // strand their history and links.
            string keys = " IN (SELECT AllocationKey FROM Allocation WHERE " + where + ");";
            return "DELETE FROM AllocationHistory WHERE Allocation" + keys
                + "DELETE FROM CategoryBudgetLink WHERE Allocation" + keys
                + "DELETE FROM Allocation WHERE " + where + ";";
        }

        public Result AddAllocation()
        {
            // Insert stores a reference as its key, so the employee is first read by its ID to
            // fill that key; if no row matches, the key keeps its prior value.
            Employee.LoadByID();
            // The history row is added after Insert so that it carries the key Insert has just
            // given this allocation.
            return Insert() + AddHistory();
        }

        public Result UpdateAllocation()
        {
            Employee.LoadByID();
            // The history entry is written after the update and records the new values.
            return Update() + AddHistory();
        }

        private Result AddHistory()
        {
            AllocationHistory history = new AllocationHistory();
            history.Allocation = this;
            history.AllocationAmount = AllocationAmount;
            history.ChangedDateTime = ChangedDateTime;
            history.Employee = Employee;
            history.ReasonForChange = ReasonForChange;
            return history.Add();
        }

        public Result GetExpenditures(ref decimal total)
        {
            // IFNULL turns an allocation with no linked expenditures into 0 rather than NULL. For
            // example, linked budget numbers with expenditures of 100 and 50 give 150.
            total = Convert.ToDecimal(Database.Scalar("SELECT IFNULL(SUM(Amount), 0)" + Charged, AllocationKey));
            return Result.Success;
        }

        public Result GetChildAllocations(ref decimal total)
        {
            // The recursion is seeded with the direct children of this organization (@p1), not
            // with the organization itself, so this allocation's own amount is left out. For
            // example, with child B allocated 10 and grandchild C allocated 5 in the same category
            // (@p0), the total is 15.
            total = Convert.ToDecimal(Database.Scalar("WITH RECURSIVE t(k) AS (SELECT OrganizationHeirarchyKey FROM BudgetOrganization "
                + "WHERE ParentOrganization = @p1 UNION SELECT OrganizationHeirarchyKey FROM BudgetOrganization JOIN t ON ParentOrganization = t.k) "
                + "SELECT IFNULL(SUM(AllocationAmount), 0) FROM Allocation WHERE BudgetCategory = @p0 AND OrganizationHeirarchy IN (SELECT k FROM t)",
                BudgetCategory.CategoryKey, OrganizationHeirarchy.OrganizationHeirarchyKey));
            return Result.Success;
        }

        /// <summary>Columns are the grid column IDs of ShowExpenditures.</summary>
        public Result GetExpendituresGrid(ref DataTable table)
        {
            // Columns.Add throws if the caller's table already has a column of one of these names,
            // so pass a table without them.
            table.Columns.Add("gcKey", typeof(int));
            table.Columns.Add("gcTransNum", typeof(string));
            table.Columns.Add("gcBgtNum", typeof(string));
            table.Columns.Add("gcDesc", typeof(string));
            table.Columns.Add("gcBudget", typeof(decimal));
            // The subquery adds the code of each expenditure's budget number, and rows come back
            // in expenditure key order.
            DataTable rows = Database.Query("SELECT ExpenditureKey, TransactionNumber, "
                + "(SELECT Code FROM BudgetNumber WHERE BudgetNumberKey = Expenditure.BudgetNumber), Description, Amount"
                + Charged + " ORDER BY ExpenditureKey", AllocationKey);
            foreach (DataRow row in rows.Rows)
                table.Rows.Add(Convert.ToInt32(row[0]), row[1], row[2], row[3], Convert.ToDecimal(row[4]));
            return Result.Success;
        }
    }
}
