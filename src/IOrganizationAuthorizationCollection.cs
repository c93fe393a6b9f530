using Welririx.Core.Business;

namespace Welririx.Budgeting
{
    /// <summary>
    /// Organization authorizations; filters by EmployeeID, budget key, access and organization key.
    /// </summary>
    public interface IOrganizationAuthorizationCollection : IComponentCollection
    {
        string Employee { get; set; }
        int BudgetDefinition { get; set; }
        string Access { get; set; }
        int OrganizationHeirarchy { get; set; }
    }
}
