using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Resources;

namespace Welririx.Budgeting
{
    /// <summary>
    /// A budget number linked to an allocation, whose expenditures count against it.
    /// </summary>
    public interface ICategoryBudgetLink : IComponent
    {
        int ExpenditureNumberKey { get; set; }
        IAllocation Allocation { get; set; }
        IAllocation SourceAllocation { get; set; }
        IBudget BudgetDefinition { get; set; }
        IBudgetNumber BudgetNumber { get; set; }

        /// <summary>Stores the link to the budget number whose code BudgetNumber.Code gives; an
        /// unknown code fails.</summary>
        Result AddCategoryBudget();

        Result DeleteCategoryBudget();
    }
}
