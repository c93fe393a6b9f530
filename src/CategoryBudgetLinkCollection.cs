/*
 * Loads budget number links, narrowed by any of four key filters: allocation, source allocation,
 * budget number and budget.
 */
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.Budgeting
{
    /// <summary>
    /// Budget number links.
    /// </summary>
    public class CategoryBudgetLinkCollection : ComponentCollection<CategoryBudgetLink>, ICategoryBudgetLinkCollection
    {
        public int Allocation { get { return Converter.CastToInt(GetFilter("Allocation")); } set { SetFilter("Allocation", value); } }
        /// <summary>
        /// This filter is separate from Allocation. AddDuplicateBudget shifts both columns by the
        /// same allocation offset when it copies links.
        /// </summary>
        public int SourceAllocation { get { return Converter.CastToInt(GetFilter("SourceAllocation")); } set { SetFilter("SourceAllocation", value); } }
        public int BudgetNumber { get { return Converter.CastToInt(GetFilter("BudgetNumber")); } set { SetFilter("BudgetNumber", value); } }
        public int BudgetDefinition { get { return Converter.CastToInt(GetFilter("BudgetDefinition")); } set { SetFilter("BudgetDefinition", value); } }
    }
}
