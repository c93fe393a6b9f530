using System;
using System.Data;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Resources;

namespace Welririx.Budgeting
{
    /// <summary>
    /// The amount of a budget given to a category in an organization (ID: category, organization).
    /// </summary>
    public interface IAllocation : IComponent
    {
        int AllocationKey { get; set; }
        IBudget BudgetDefinition { get; set; }
        ICategory BudgetCategory { get; set; }
        IBudgetOrganization OrganizationHeirarchy { get; set; }
        decimal AllocationAmount { get; set; }
        DateTime? ChangedDateTime { get; set; }
        IEmployee Employee { get; set; }
        string ReasonForChange { get; set; }

        /// <summary>Stores the allocation and a history entry of it.</summary>
        Result AddAllocation();

        /// <summary>Stores the changes and a history entry of them.</summary>
        Result UpdateAllocation();

        /// <summary>Sets <c>total</c> to the expenditures charged to the budget numbers linked to
        /// this allocation.</summary>
        Result GetExpenditures(ref decimal total);

        /// <summary>Sets <c>total</c> to this category's allocations in the organizations under
        /// this one, at every depth.</summary>
        Result GetChildAllocations(ref decimal total);

        /// <summary>Fills <c>table</c> with the expenditures of GetExpenditures, one row each.</summary>
        Result GetExpendituresGrid(ref DataTable table);
    }
}
