// Stand-in for the outside module Welririx.Resources: employees (ID: EmployeeID).
using Welririx.Core.Business;

namespace Welririx.Resources
{
    public interface IEmployee : IComponent
    {
        int EmployeeKey { get; set; }
        string EmployeeID { get; set; }
    }

    [ComponentTable(Key = "EmployeeKey", ID = "EmployeeID")]
    public class Employee : Component, IEmployee
    {
        public int EmployeeKey { get; set; }
        public string EmployeeID { get; set; }
        public string Name { get; set; }
    }
}
