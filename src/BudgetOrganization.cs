/*
 * Stores the organizations of a budget's hierarchy; each refers to its parent and its budget.
 * AddBudgetOrg and UpdateBudgetOrg write the row as it is. DeleteOrganization removes the
 * organization's whole subtree, and what depends on it, in one transaction.
 */
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;

namespace Welririx.Budgeting
{
    /// <summary>
    /// An organization of a budget's hierarchy.
    /// </summary>
    [ComponentTable(Key = "OrganizationHeirarchyKey")]
    public class BudgetOrganization : Component, IBudgetOrganization
    {
        public int OrganizationHeirarchyKey { get; set; }
        public string OrganizationID { get; set; }
        public string Description { get; set; }
        public IBudgetOrganization ParentOrganization { get { return Ref(ref m_Parent); } set { m_Parent = value; } }
        private IBudgetOrganization m_Parent;
        public IBudget BudgetDefinition { get { return Ref(ref m_Budget); } set { m_Budget = value; } }
        private IBudget m_Budget;

        public Result AddBudgetOrg()
        {
            return Insert();
        }

        public Result UpdateBudgetOrg()
        {
            return Update();
        }

        /// <summary>Deletes the organization and those under it at every depth, with their
        /// allocations (history, budget number links) and authorizations.</summary>
        public Result DeleteOrganization()
        {
            // The temp table fixes the subtree once (this key plus its children at every depth,
            // followed through ParentOrganization), so each later DELETE sees the same set even
            // after organization rows are gone. It is dropped at the end so that a later call can
            // create it again.
            Database.Execute("BEGIN;CREATE TEMP TABLE Tree AS WITH RECURSIVE t(k) AS (SELECT @p0 UNION "
                + "SELECT OrganizationHeirarchyKey FROM BudgetOrganization JOIN t ON ParentOrganization = t.k) SELECT k FROM t;"
                + Allocation.DeleteSql("OrganizationHeirarchy IN (SELECT k FROM Tree)")
                + "DELETE FROM OrganizationAuthorization WHERE OrganizationHeirarchy IN (SELECT k FROM Tree);"
                + "DELETE FROM BudgetOrganization WHERE OrganizationHeirarchyKey IN (SELECT k FROM Tree);"
                + "DROP TABLE temp.Tree;COMMIT;", OrganizationHeirarchyKey);
            return Result.Success;
        }
    }
}
