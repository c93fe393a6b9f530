using Welririx.Core.Business;

namespace Welririx.Budgeting
{
    /// <summary>
    /// Categories of a budget; filters by budget key.
    /// </summary>
    public interface ICategoryCollection : IComponentCollection
    {
        int BudgetDefinition { get; set; }
    }
}
