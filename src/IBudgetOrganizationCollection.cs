using Welririx.Core.Business;

namespace Welririx.Budgeting
{
    /// <summary>
    /// Organizations of a budget; filters by budget and parent organization key.
    /// </summary>
    public interface IBudgetOrganizationCollection : IComponentCollection
    {
        int BudgetDefinition { get; set; }
        int ParentOrganization { get; set; }
    }
}
