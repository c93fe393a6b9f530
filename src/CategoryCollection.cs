/*
 * Loads a budget's categories, narrowed by the BudgetDefinition filter, which holds the budget's
 * key.
 */
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.Budgeting
{
    /// <summary>
    /// Categories of a budget.
    /// </summary>
    public class CategoryCollection : ComponentCollection<Category>, ICategoryCollection
    {
        public int BudgetDefinition { get { return Converter.CastToInt(GetFilter("BudgetDefinition")); } set { SetFilter("BudgetDefinition", value); } }
    }
}
