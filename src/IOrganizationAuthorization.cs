using Welririx.Core.Business;

namespace Welririx.Budgeting
{
    /// <summary>
    /// An employee's access to an organization of a budget: "V" view, "C" change.
    /// </summary>
    public interface IOrganizationAuthorization : IComponent
    {
        int OrganizationAuthorizationKey { get; set; }
        string Employee { get; set; }
        IBudgetOrganization OrganizationHeirarchy { get; set; }
        IBudget BudgetDefinition { get; set; }
        string Access { get; set; }
    }
}
