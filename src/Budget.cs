/*
 * Stores budget definitions and runs the operations that act on a whole budget. Adding writes the
 * budget, then a root organization that refers to it. Deleting removes every row that hangs on the
 * budget in one transaction. Duplicating copies another budget's rows into this one, shifting
 * every key by its table's largest key. Categories runs a new query on each read.
 */
using System;
using System.Linq;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;

namespace Welririx.Budgeting
{
    /// <summary>
    /// A budget definition (ID: BudgetID).
    /// </summary>
    [ComponentTable(Key = "BudgetDefinitionKey", ID = "BudgetID")]
    public class Budget : Component, IBudget
    {
        public int BudgetDefinitionKey { get; set; }
        public string BudgetID { get; set; }
        public string Description { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndingDate { get; set; }
        public string Comments { get; set; }

        public ICategoryCollection Categories
        {
            get
            {
                // Nothing is cached: each read of Categories loads the collection again.
                CategoryCollection categories = new CategoryCollection();
                categories.BudgetDefinition = BudgetDefinitionKey;
                categories.Load();
                return categories;
            }
        }

        public Result AddBudget(string org)
        {
            // The budget is inserted first so its key is set before the root organization refers
            // to it.
            Result result = Insert();
            IBudgetOrganization root = new BudgetOrganization();
            // The root's parent is left unset and is stored as key 1, the "none" row that marks
            // the top of the tree.
            root.OrganizationID = org;
            root.BudgetDefinition = this;
            return result + root.AddBudgetOrg();
        }

        public Result UpdateBudget()
        {
            return Update();
        }

        /// <summary>Deletes the budget with its organizations, categories, allocations (their
        /// history and budget number links) and organization authorizations.</summary>
        public override Result Delete()
        {
            // Allocations go first, while DeleteSql's subquery can still find them by budget; the
            // budget row goes last. The @p0 inside DeleteSql's condition is bound to
            // BudgetDefinitionKey, and BEGIN/COMMIT make the whole delete one transaction.
            Database.Execute("BEGIN;" + Allocation.DeleteSql("BudgetDefinition = @p0")
                + "DELETE FROM OrganizationAuthorization WHERE BudgetDefinition = @p0;"
                + "DELETE FROM Category WHERE BudgetDefinition = @p0;"
                + "DELETE FROM BudgetOrganization WHERE BudgetDefinition = @p0;"
                + "DELETE FROM Budget WHERE BudgetDefinitionKey = @p0;COMMIT;", BudgetDefinitionKey);
            return Result.Success;
        }

        /// <summary>
        /// The copies take the source rows' keys plus the largest key of their table (@p2..@p6),
        /// so every reference between copied rows is re-keyed by adding the same number.
        /// </summary>
        public Result AddDuplicateBudget(string org, string items, int sourceKey)
        {
            // Items are split on commas and trimmed, so "Allocations, BudgetNumbers" works; names
            // match exactly, and unknown names are ignored.
            string[] asked = items.Split(',').Select(i => i.Trim()).ToArray();
            bool allocations = asked.Contains("Allocations");
            bool links = asked.Contains("BudgetNumbers");
            // The insert gives this budget the key that the copy script uses as @p0.
            Result result = Insert();
            // The maxima are read once, before anything is copied. Each source key k becomes k
            // plus its table's maximum. For example, with 40 as the largest organization key,
            // source organization 7 becomes 47, and a child whose parent is 7 gets parent 47.
            object[] max = Database.Query("SELECT (SELECT MAX(OrganizationHeirarchyKey) FROM BudgetOrganization), "
                + "(SELECT MAX(CategoryKey) FROM Category), (SELECT MAX(AllocationKey) FROM Allocation), "
                + "(SELECT MAX(ExpenditureNumberKey) FROM CategoryBudgetLink), "
                + "(SELECT MAX(OrganizationAuthorizationKey) FROM OrganizationAuthorization)").Rows[0].ItemArray;
            // CASE keeps a parent of 1 as 1 so the copied root stays a root; the UPDATE then gives
            // that root the name org (@p7).
            string sql = "BEGIN;"
                + "INSERT INTO BudgetOrganization (OrganizationHeirarchyKey, OrganizationID, Description, ParentOrganization, BudgetDefinition) "
                + "SELECT OrganizationHeirarchyKey + @p2, OrganizationID, Description, "
                + "CASE ParentOrganization WHEN 1 THEN 1 ELSE ParentOrganization + @p2 END, @p0 FROM BudgetOrganization WHERE BudgetDefinition = @p1;"
                + "UPDATE BudgetOrganization SET OrganizationID = @p7 WHERE BudgetDefinition = @p0 AND ParentOrganization = 1;"
                + "INSERT INTO Category (CategoryKey, CategoryID, Description, BudgetDefinition, OwningCategory) "
                + "SELECT CategoryKey + @p3, CategoryID, Description, @p0, "
                + "CASE OwningCategory WHEN 1 THEN 1 ELSE OwningCategory + @p3 END FROM Category WHERE BudgetDefinition = @p1;";
            // Links need their allocations: without "Allocations" these are made with amount 0.
            if (allocations || links)
                sql += "INSERT INTO Allocation (AllocationKey, BudgetDefinition, BudgetCategory, OrganizationHeirarchy, "
                    + "AllocationAmount, ChangedDateTime, Employee, ReasonForChange) "
                    + "SELECT AllocationKey + @p4, @p0, BudgetCategory + @p3, OrganizationHeirarchy + @p2, "
                    + (allocations ? "AllocationAmount, ChangedDateTime, Employee, ReasonForChange" : "0, NULL, 1, ''")
                    + " FROM Allocation WHERE BudgetDefinition = @p1"
                    + (allocations ? ";" : " AND AllocationKey IN (SELECT Allocation FROM CategoryBudgetLink WHERE BudgetDefinition = @p1);");
            // Allocation and SourceAllocation are shifted by the allocation offset (@p4), which is
            // the offset used for the allocations copied above.
            if (links)
                sql += "INSERT INTO CategoryBudgetLink (ExpenditureNumberKey, Allocation, SourceAllocation, BudgetDefinition, BudgetNumber) "
                    + "SELECT ExpenditureNumberKey + @p5, Allocation + @p4, SourceAllocation + @p4, @p0, BudgetNumber "
                    + "FROM CategoryBudgetLink WHERE BudgetDefinition = @p1;";
            // Authorizations keep their Employee and Access values and are pointed at the copied
            // organizations through the organization offset (@p2).
            if (asked.Contains("EmployeeAccess"))
                sql += "INSERT INTO OrganizationAuthorization (OrganizationAuthorizationKey, Employee, OrganizationHeirarchy, BudgetDefinition, Access) "
                    + "SELECT OrganizationAuthorizationKey + @p6, Employee, OrganizationHeirarchy + @p2, @p0, Access "
                    + "FROM OrganizationAuthorization WHERE BudgetDefinition = @p1;";
            // Parameter order: @p0 this budget, @p1 the source, @p2 to @p6 the five maxima, and
            // @p7 the root name. The script runs as one transaction.
            Database.Execute(sql + "COMMIT;", BudgetDefinitionKey, sourceKey, max[0], max[1], max[2], max[3], max[4], org);
            // Only the result of the budget insert is returned.
            return result;
        }
    }
}
