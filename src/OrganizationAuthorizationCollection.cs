/*
 * Loads employees' organization authorizations, narrowed by employee, budget, access and
 * organization filters.
 */
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.Budgeting
{
    /// <summary>
    /// Organization authorizations.
    /// </summary>
    public class OrganizationAuthorizationCollection : ComponentCollection<OrganizationAuthorization>, IOrganizationAuthorizationCollection
    {
        /// <summary>
        /// Employee and Access are string filters read through CastToString: Employee holds the
        /// EmployeeID, and Access holds codes such as "V" or "C".
        /// </summary>
        public string Employee { get { return Converter.CastToString(GetFilter("Employee")); } set { SetFilter("Employee", value); } }
        /// <summary>
        /// The budget and organization filters hold integer keys.
        /// </summary>
        public int BudgetDefinition { get { return Converter.CastToInt(GetFilter("BudgetDefinition")); } set { SetFilter("BudgetDefinition", value); } }
        public string Access { get { return Converter.CastToString(GetFilter("Access")); } set { SetFilter("Access", value); } }
        public int OrganizationHeirarchy { get { return Converter.CastToInt(GetFilter("OrganizationHeirarchy")); } set { SetFilter("OrganizationHeirarchy", value); } }
    }
}
