using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.Budgeting
{
    /// <summary>
    /// An organization of a budget's hierarchy; the root's parent is key 1.
    /// </summary>
    public interface IBudgetOrganization : IComponent
    {
        int OrganizationHeirarchyKey { get; set; }
        string OrganizationID { get; set; }
        string Description { get; set; }
        IBudgetOrganization ParentOrganization { get; set; }
        IBudget BudgetDefinition { get; set; }

        Result AddBudgetOrg();
        Result UpdateBudgetOrg();

        /// <summary>Deletes the organization with those under it and what hangs on them.</summary>
        Result DeleteOrganization();
    }
}
