/*
 * Loads allocation history entries, narrowed by the Allocation filter, which holds the key of the
 * allocation whose history is wanted.
 */
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.Budgeting
{
    /// <summary>
    /// History entries of an allocation.
    /// </summary>
    public class AllocationHistoryCollection : ComponentCollection<AllocationHistory>, IAllocationHistoryCollection
    {
        public int Allocation { get { return Converter.CastToInt(GetFilter("Allocation")); } set { SetFilter("Allocation", value); } }
    }
}
