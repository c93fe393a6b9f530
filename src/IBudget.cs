using System;
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.Budgeting
{
    /// <summary>
    /// A budget definition: its header, with organizations, categories and allocations under it.
    /// </summary>
    public interface IBudget : IComponent
    {
        int BudgetDefinitionKey { get; set; }
        string BudgetID { get; set; }
        string Description { get; set; }
        DateTime? StartDate { get; set; }
        DateTime? EndingDate { get; set; }
        string Comments { get; set; }

        /// <summary>The budget's categories, loaded.</summary>
        ICategoryCollection Categories { get; }

        /// <summary>Stores the budget and its root organization named <c>org</c>.</summary>
        Result AddBudget(string org);

        Result UpdateBudget();

        /// <summary>Stores this budget as a copy of budget <c>sourceKey</c>: its organizations (the
        /// root named <c>org</c>), its categories and the items listed in <c>items</c>
        /// ("Allocations", "BudgetNumbers", "EmployeeAccess", comma separated).</summary>
        Result AddDuplicateBudget(string org, string items, int sourceKey);
    }
}
