// Stand-in for the maker's framework (Welririx.Core.Business): a collection of components of one
// table. Its filter properties (only those set) become the WHERE clause of Load; Save stores the
// items added, changed and removed since.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Welririx.Core.Data;

namespace Welririx.Core.Business
{
    public interface IComponentCollection : IEnumerable
    {
        int MaxRecords { get; set; }
        int Count { get; }
        object this[int index] { get; }
        Result Load();
        object AddNew();
        void Remove(object item);
        Result Save();
    }

    public abstract class ComponentCollection<T> : IComponentCollection where T : Component
    {
        private readonly Dictionary<string, object> m_Filters = new Dictionary<string, object>();
        private List<T> m_Items = new List<T>();
        private readonly List<T> m_Removed = new List<T>();

        public int MaxRecords { get; set; }

        protected object GetFilter(string column)
        {
            object v;
            return m_Filters.TryGetValue(column, out v) ? v : null;
        }

        protected void SetFilter(string column, object value) { m_Filters[column] = value; }

        public Result Load()
        {
            var ops = new DBOperativeCollection();
            foreach (var f in m_Filters)
                ops.Add(new IDOperativeByCommonID("", typeof(T).Name + "." + f.Key, ComparisonOperator.Equals, f.Value));
            m_Items = Component.Find(typeof(T), ops, MaxRecords).Cast<T>().ToList();
            m_Removed.Clear();
            return m_Items.Count == 0 ? Result.NoDataFound : Result.Success;
        }

        public int Count { get { return m_Items.Count; } }

        public object this[int index] { get { return m_Items[index]; } }

        public IEnumerator GetEnumerator() { return m_Items.GetEnumerator(); }

        public object AddNew()
        {
            T item = (T)Component.Create(typeof(T));
            m_Items.Add(item);
            return item;
        }

        public void Remove(object item)
        {
            m_Items.Remove((T)item);
            m_Removed.Add((T)item);
        }

        public Result Save()
        {
            Result result = Result.Success;
            foreach (T item in m_Removed.Where(i => i.Key > 1))
                result += item.Delete();
            foreach (T item in m_Items)
                result += item.Save();
            m_Removed.Clear();
            return result;
        }
    }

    /// <summary>The components of an applet, each under an ID.</summary>
    public class ComponentList
    {
        private readonly List<KeyValuePair<string, object>> m_Items = new List<KeyValuePair<string, object>>();

        public void Add(object component, string id) { m_Items.Add(new KeyValuePair<string, object>(id, component)); }

        public object GetByID(string id)
        {
            return m_Items.Where(i => i.Key == id).Select(i => i.Value).FirstOrDefault();
        }

        /// <summary>The first component, which controls bind to when they name none.</summary>
        public object First { get { return m_Items.Select(i => i.Value).FirstOrDefault(); } }

        public void Clear() { m_Items.Clear(); }
    }
}
