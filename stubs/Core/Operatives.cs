// Stand-in for the maker's framework (Welririx.Core.Data): search criteria that a component load
// turns into a parameterized WHERE clause.
using System.Collections.Generic;

namespace Welririx.Core.Data
{
    public enum ComparisonOperator { Equals, NotEquals, LessThan, LessThanEqual, GreaterThan, GreaterThanEqual, IsNULL, Like }

    /// <summary>How an item joins the ones before it. Members of a nested group joined by Initial
    /// (or Or) are alternatives; by And, all must hold.</summary>
    public enum Concatinator { Initial, And, Or }

    public abstract class DBOperative
    {
        /// <summary>How this criterion joins the ones before it in a collection.</summary>
        public Concatinator Concat { get; protected set; }

        /// <summary>Appends the SQL of this criterion; values go to the parameter list.</summary>
        internal abstract string ToSql(Business.ComponentMap map, List<object> values);
    }

    public class DBOperativeCollection : List<DBOperative> { }

    /// <summary>A criterion on a common ID "Object.Property" of a module.</summary>
    public class IDOperativeByCommonID : DBOperative
    {
        public string Module { get; private set; }
        public string CommonID { get; private set; }
        public ComparisonOperator Operator { get; private set; }
        public object Value { get; private set; }

        public IDOperativeByCommonID(string module, string commonID, ComparisonOperator op, object value)
        {
            Module = module; CommonID = commonID; Operator = op; Value = value;
        }

        internal override string ToSql(Business.ComponentMap map, List<object> values)
        {
            string column = map.Column(CommonID.Substring(CommonID.IndexOf('.') + 1));
            if (Operator == ComparisonOperator.IsNULL)
                return column + " IS NULL";
            values.Add(map.ToDb(Value));
            string p = "@p" + (values.Count - 1);
            switch (Operator)
            {
                case ComparisonOperator.NotEquals: return column + " <> " + p;
                case ComparisonOperator.LessThan: return column + " < " + p;
                case ComparisonOperator.LessThanEqual: return column + " <= " + p;
                case ComparisonOperator.GreaterThan: return column + " > " + p;
                case ComparisonOperator.GreaterThanEqual: return column + " >= " + p;
                case ComparisonOperator.Like: return column + " LIKE " + p;
                default: return column + " = " + p;
            }
        }
    }

    /// <summary>A group of criteria joined to the ones before it by <c>concat</c>.</summary>
    public class IDOpNestCollection : DBOperative
    {
        private readonly DBOperativeCollection m_Items;
        private readonly Concatinator m_Members;

        public IDOpNestCollection(DBOperativeCollection items, Concatinator concat, Concatinator members)
        {
            m_Items = items; Concat = concat; m_Members = members;
        }

        internal override string ToSql(Business.ComponentMap map, List<object> values)
        {
            var parts = new List<string>();
            foreach (DBOperative op in m_Items)
                parts.Add(op.ToSql(map, values));
            return "(" + string.Join(m_Members == Concatinator.And ? " AND " : " OR ", parts) + ")";
        }
    }
}
