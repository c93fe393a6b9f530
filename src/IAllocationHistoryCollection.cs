using Welririx.Core.Business;

namespace Welririx.Budgeting
{
    /// <summary>
    /// History entries; filters by allocation key.
    /// </summary>
    public interface IAllocationHistoryCollection : IComponentCollection
    {
        int Allocation { get; set; }
    }
}
