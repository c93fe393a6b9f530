// Stand-in for the outside module Welririx.Resources: budget numbers (ID: Code). Their table,
// with the employees and the expenditures charged to budget numbers, is in stubs/Resources.sql.
using Welririx.Core.Business;

namespace Welririx.Resources
{
    public interface IBudgetNumber : IComponent
    {
        int BudgetNumberKey { get; set; }
        string Code { get; set; }
        string Description { get; set; }
    }

    [ComponentTable(Key = "BudgetNumberKey", ID = "Code")]
    public class BudgetNumber : Component, IBudgetNumber
    {
        public int BudgetNumberKey { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }
    }
}
