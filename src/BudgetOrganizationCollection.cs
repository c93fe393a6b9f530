/*
 * Loads a budget's organizations, narrowed by the budget key and the parent organization key
 * filters; both hold keys, not IDs.
 */
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.Budgeting
{
    /// <summary>
    /// Organizations of a budget.
    /// </summary>
    public class BudgetOrganizationCollection : ComponentCollection<BudgetOrganization>, IBudgetOrganizationCollection
    {
        public int BudgetDefinition { get { return Converter.CastToInt(GetFilter("BudgetDefinition")); } set { SetFilter("BudgetDefinition", value); } }
        public int ParentOrganization { get { return Converter.CastToInt(GetFilter("ParentOrganization")); } set { SetFilter("ParentOrganization", value); } }
    }
}
