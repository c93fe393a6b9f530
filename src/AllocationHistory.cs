using System;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Resources;

namespace Welririx.Budgeting
{
    /// <summary>
    /// An entry of an allocation's history: the amount, when, by whom and why.
    /// </summary>
    [ComponentTable(Key = "AllocationHistoryKey")]
    public class AllocationHistory : Component
    {
        public int AllocationHistoryKey { get; set; }
        public IAllocation Allocation { get { return Ref(ref m_Allocation); } set { m_Allocation = value; } }
        private IAllocation m_Allocation;
        public decimal AllocationAmount { get; set; }
        public DateTime? ChangedDateTime { get; set; }
        public IEmployee Employee { get { return Ref(ref m_Employee); } set { m_Employee = value; } }
        private IEmployee m_Employee;
        public string ReasonForChange { get; set; }

        /// <summary>Stores the entry as a new row.</summary>
        internal Result Add()
        {
            return Insert();
        }
    }
}
