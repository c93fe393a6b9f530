/*
 * Stores links between an allocation and a budget number; GetExpenditures counts the expenditures
 * of linked budget numbers against the allocation. Adding looks up the budget number by its ID
 * first and refuses an unknown one. Deleting removes only this link row.
 */
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Resources;

namespace Welririx.Budgeting
{
    /// <summary>
    /// A budget number linked to an allocation.
    /// </summary>
    [ComponentTable(Key = "ExpenditureNumberKey")]
    public class CategoryBudgetLink : Component, ICategoryBudgetLink
    {
        public int ExpenditureNumberKey { get; set; }
        public IAllocation Allocation { get { return Ref(ref m_Allocation); } set { m_Allocation = value; } }
        private IAllocation m_Allocation;
        public IAllocation SourceAllocation { get { return Ref(ref m_Source); } set { m_Source = value; } }
        private IAllocation m_Source;
        public IBudget BudgetDefinition { get { return Ref(ref m_Budget); } set { m_Budget = value; } }
        private IBudget m_Budget;
        public IBudgetNumber BudgetNumber { get { return Ref(ref m_Number); } set { m_Number = value; } }
        private IBudgetNumber m_Number;

        public Result AddCategoryBudget()
        {
            // LoadByID fills the budget number's key, which Insert then stores. When no budget
            // number matches, the call returns failure "InvalidBudgetNum" and writes nothing.
            if (BudgetNumber.LoadByID().IsNoDataFound)
                return Result.Failure("InvalidBudgetNum");
            return Insert();
        }

        public Result DeleteCategoryBudget()
        {
            return Delete();
        }
    }
}
