/*
 * Stores budget categories, each of which belongs to a budget and may nest under an owning
 * category. DeleteCategory removes a category's subtree, with its allocations, in one transaction.
 * GetCategoryPath builds a slash-separated path of IDs by climbing the owners.
 */
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;

namespace Welririx.Budgeting
{
    /// <summary>
    /// A category of a budget.
    /// </summary>
    [ComponentTable(Key = "CategoryKey")]
    public class Category : Component, ICategory
    {
        public int CategoryKey { get; set; }
        public string CategoryID { get; set; }
        public string Description { get; set; }
        public IBudget BudgetDefinition { get { return Ref(ref m_Budget); } set { m_Budget = value; } }
        private IBudget m_Budget;
        public ICategory OwningCategory { get { return Ref(ref m_Owner); } set { m_Owner = value; } }
        private ICategory m_Owner;

        public Result AddCategory()
        {
            return Insert();
        }

        public Result UpdateCategory()
        {
            return Update();
        }

        /// <summary>Deletes the category and its sub-categories at every depth, with their
        /// allocations (history, budget number links).</summary>
        public Result DeleteCategory()
        {
            // The subtree is fixed in a temp table first, so the allocation and category deletes
            // act on the same keys; the table is dropped so that a later call can create it again.
            Database.Execute("BEGIN;CREATE TEMP TABLE Tree AS WITH RECURSIVE t(k) AS (SELECT @p0 UNION "
                + "SELECT CategoryKey FROM Category JOIN t ON OwningCategory = t.k) SELECT k FROM t;"
                + Allocation.DeleteSql("BudgetCategory IN (SELECT k FROM Tree)")
                + "DELETE FROM Category WHERE CategoryKey IN (SELECT k FROM Tree);"
                + "DROP TABLE temp.Tree;COMMIT;", CategoryKey);
            return Result.Success;
        }

        public Result GetCategoryPath(ref string path)
        {
            path = CategoryID;
            // The climb stops at an owner with key 1, the "none" row above top-level categories.
            // Each OwningCategory read may load that category from its table. For example, C under
            // B under A gives "C", then "B/C", then "A/B/C".
            for (ICategory owner = OwningCategory; owner.CategoryKey > 1; owner = owner.OwningCategory)
                path = owner.CategoryID + "/" + path;
            return Result.Success;
        }
    }
}
