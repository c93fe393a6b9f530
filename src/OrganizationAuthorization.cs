using Welririx.Core.Business;

namespace Welririx.Budgeting
{
    /// <summary>
    /// An employee's access to an organization of a budget; Employee is the EmployeeID.
    /// </summary>
    [ComponentTable(Key = "OrganizationAuthorizationKey")]
    public class OrganizationAuthorization : Component, IOrganizationAuthorization
    {
        public int OrganizationAuthorizationKey { get; set; }
        public string Employee { get; set; }
        public IBudgetOrganization OrganizationHeirarchy { get { return Ref(ref m_Org); } set { m_Org = value; } }
        private IBudgetOrganization m_Org;
        public IBudget BudgetDefinition { get { return Ref(ref m_Budget); } set { m_Budget = value; } }
        private IBudget m_Budget;
        public string Access { get; set; }
    }
}
