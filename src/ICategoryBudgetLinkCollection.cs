using Welririx.Core.Business;

namespace Welririx.Budgeting
{
    /// <summary>
    /// Budget number links; filters by allocation, source allocation, budget number and budget key.
    /// </summary>
    public interface ICategoryBudgetLinkCollection : IComponentCollection
    {
        int Allocation { get; set; }
        int SourceAllocation { get; set; }
        int BudgetNumber { get; set; }
        int BudgetDefinition { get; set; }
    }
}
