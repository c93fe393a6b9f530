// Stand-in for the maker's framework (Welririx.Core.Business): the component base. A component
// maps to one table named as its class: the key column, the ID (natural key) columns and one
// column per read/write property; a property that refers to another component stores its key.
// Key 1 is every table's "none" row: a new or cleared component has key 1.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Welririx.Core.Data;

namespace Welririx.Core.Business
{
    public interface IComponent
    {
        Result LoadByKey();
        Result LoadByID();
        Result Load(DBOperativeCollection wheres);
        void Clear();
        Result CopyFrom(IComponent source);
        Result Delete();
    }

    /// <summary>Names the key property and the ID properties (comma separated) of a component.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ComponentTableAttribute : Attribute
    {
        public string Key { get; set; }
        public string ID { get; set; }
    }

    public class ComponentMap
    {
        private static readonly Dictionary<Type, ComponentMap> s_Maps = new Dictionary<Type, ComponentMap>();

        public string Table { get; private set; }
        public PropertyInfo KeyProperty { get; private set; }
        public PropertyInfo[] IDs { get; private set; }
        public PropertyInfo[] Columns { get; private set; }

        public static ComponentMap Get(Type type)
        {
            lock (s_Maps)
            {
                ComponentMap map;
                if (!s_Maps.TryGetValue(type, out map))
                {
                    var attr = (ComponentTableAttribute)type.GetCustomAttributes(typeof(ComponentTableAttribute), true).First();
                    map = new ComponentMap { Table = type.Name };
                    map.Columns = type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                        .Where(p => p.CanRead && p.CanWrite && p.DeclaringType != typeof(Component) && p.GetIndexParameters().Length == 0).ToArray();
                    map.KeyProperty = map.Columns.First(p => p.Name == attr.Key);
                    map.IDs = (attr.ID ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
                        .Select(n => map.Columns.First(p => p.Name == n.Trim())).ToArray();
                    s_Maps[type] = map;
                }
                return map;
            }
        }

        public static bool IsReference(Type t) { return typeof(IComponent).IsAssignableFrom(t); }

        /// <summary>The column of a property name, checked against the map so no text reaches the SQL.</summary>
        public string Column(string property)
        {
            return Columns.First(p => p.Name == property).Name;
        }

        public object ToDb(object value)
        {
            if (value is Component) return ((Component)value).Key;
            if (value is DateTime) return ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            if (value is decimal) return (double)(decimal)value;
            if (value is bool) return (bool)value ? 1 : 0;
            return value;
        }

        /// <summary>The WHERE clause of criteria: top-level items join by their Concat (And by default).</summary>
        public string Where(IEnumerable<DBOperative> wheres, List<object> values)
        {
            string sql = "";
            foreach (DBOperative op in wheres ?? new DBOperative[0])
                sql += (sql == "" ? "" : op.Concat == Concatinator.Or ? " OR " : " AND ") + op.ToSql(this, values);
            return sql == "" ? "1=1" : sql;
        }

        public DataTable Select(string where, List<object> values, int max)
        {
            return Database.Query("SELECT * FROM " + Table + " WHERE " + where + " ORDER BY " + KeyProperty.Name
                + (max > 0 ? " LIMIT " + max : ""), values.ToArray());
        }
    }

    public abstract class Component : IComponent
    {
        private bool m_Pending;

        protected Component() { Clear(); }

        internal ComponentMap Map { get { return ComponentMap.Get(GetType()); } }

        /// <summary>The value of the key property.</summary>
        public int Key
        {
            get { return (int)Map.KeyProperty.GetValue(this, null); }
            set { Map.KeyProperty.SetValue(this, value, null); }
        }

        /// <summary>Makes the component of a reference: the class named as the interface without its I.</summary>
        public static Component Create(Type type)
        {
            if (type.IsInterface)
                type = type.Assembly.GetType(type.Namespace + "." + type.Name.Substring(1), true);
            return (Component)Activator.CreateInstance(type);
        }

        /// <summary>Getter of a reference property: made on first use, read from its table when it
        /// was loaded as a bare key.</summary>
        protected T Ref<T>(ref T field) where T : class
        {
            if (field == null) field = (T)(object)Create(typeof(T));
            var c = field as Component;
            if (c.m_Pending)
            {
                c.m_Pending = false;
                c.LoadByKey();
            }
            return field;
        }

        public virtual void Clear()
        {
            foreach (PropertyInfo p in Map.Columns)
                p.SetValue(this, Converter.ChangeType(null, p.PropertyType), null);
            Key = 1;
        }

        internal void Fill(DataRow row)
        {
            foreach (PropertyInfo p in Map.Columns)
            {
                if (!row.Table.Columns.Contains(p.Name)) continue;
                object v = row[p.Name];
                if (ComponentMap.IsReference(p.PropertyType))
                {
                    Component c = Create(p.PropertyType);
                    c.Key = v is DBNull ? 1 : Convert.ToInt32(v);
                    c.m_Pending = c.Key > 1;
                    p.SetValue(this, c, null);
                }
                else
                    p.SetValue(this, Converter.ChangeType(v, p.PropertyType), null);
            }
        }

        /// <summary>Reads the first row that meets <c>where</c>; the "none" row only by its key.</summary>
        private Result LoadWhere(string where, List<object> values)
        {
            if (!where.StartsWith(Map.KeyProperty.Name + " = ")) where = Map.KeyProperty.Name + " > 1 AND (" + where + ")";
            DataTable table = Map.Select(where, values, 1);
            if (table.Rows.Count == 0) return Result.NoDataFound;
            Fill(table.Rows[0]);
            return Result.Success;
        }

        public virtual Result LoadByKey()
        {
            return LoadWhere(Map.KeyProperty.Name + " = @p0", new List<object> { Key });
        }

        public virtual Result LoadByID()
        {
            var values = new List<object>();
            string where = string.Join(" AND ", Map.IDs.Select(p =>
            {
                values.Add(Map.ToDb(p.GetValue(this, null)));
                return p.Name + " = @p" + (values.Count - 1);
            }));
            return LoadWhere(where, values);
        }

        public virtual Result Load(DBOperativeCollection wheres)
        {
            var values = new List<object>();
            return LoadWhere(Map.Where(wheres, values), values);
        }

        public virtual Result CopyFrom(IComponent source)
        {
            foreach (PropertyInfo p in Map.Columns)
                p.SetValue(this, p.GetValue(source, null), null);
            return Result.Success;
        }

        /// <summary>Stores this component as a new row; its key becomes the next free one above 1.</summary>
        protected Result Insert()
        {
            Key = Math.Max(2, Convert.ToInt32(Database.Scalar("SELECT IFNULL(MAX(" + Map.KeyProperty.Name + "), 0) + 1 FROM " + Map.Table)));
            var values = Map.Columns.Select(p => Map.ToDb(p.GetValue(this, null))).ToArray();
            Database.Execute("INSERT INTO " + Map.Table + " (" + string.Join(", ", Map.Columns.Select(p => p.Name)) + ") VALUES ("
                + string.Join(", ", values.Select((v, i) => "@p" + i)) + ")", values);
            return Result.Success;
        }

        protected Result Update()
        {
            var values = Map.Columns.Select(p => Map.ToDb(p.GetValue(this, null))).ToList();
            values.Add(Key);
            Database.Execute("UPDATE " + Map.Table + " SET " + string.Join(", ", Map.Columns.Select((p, i) => p.Name + " = @p" + i))
                + " WHERE " + Map.KeyProperty.Name + " = @p" + Map.Columns.Length, values.ToArray());
            return Result.Success;
        }

        /// <summary>Stores a new component or the changes of a loaded one.</summary>
        protected internal Result Save()
        {
            return Key > 1 ? Update() : Insert();
        }

        public virtual Result Delete()
        {
            Database.Execute("DELETE FROM " + Map.Table + " WHERE " + Map.KeyProperty.Name + " = @p0", Key);
            return Result.Success;
        }

        /// <summary>Components of a type that meet the criteria, at most <c>max</c> (0: all), the
        /// "none" row left out.</summary>
        public static List<Component> Find(Type type, DBOperativeCollection wheres, int max)
        {
            ComponentMap map = ComponentMap.Get(type);
            var values = new List<object>();
            var list = new List<Component>();
            foreach (DataRow row in map.Select(map.KeyProperty.Name + " > 1 AND (" + map.Where(wheres, values) + ")", values, max).Rows)
            {
                Component c = Create(type);
                c.Fill(row);
                list.Add(c);
            }
            return list;
        }
    }
}
