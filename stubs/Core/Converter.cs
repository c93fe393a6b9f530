// Stand-in for the maker's framework (Welririx.Core): value conversions and null defaults.
using System;
using System.Globalization;

namespace Welririx.Core
{
    public static class Converter
    {
        public static int CastToInt(object value)
        {
            if (value == null || value is DBNull) return 0;
            int i;
            return int.TryParse(value.ToString(), NumberStyles.Integer, CultureInfo.InvariantCulture, out i) ? i : 0;
        }

        public static string CastToString(object value)
        {
            return value == null || value is DBNull ? "" : Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        public static bool StringToBoolean(string value)
        {
            if (value == null) return false;
            value = value.Trim().ToLowerInvariant();
            return value == "true" || value == "1" || value == "yes" || value == "on";
        }

        /// <summary>Changes a posted or stored value into the given type; "" is null for nullable types.</summary>
        public static object ChangeType(object value, Type type)
        {
            Type inner = Nullable.GetUnderlyingType(type);
            if (value == null || value is DBNull || (value is string && ((string)value).Trim() == "" && type != typeof(string)))
                return inner != null || !type.IsValueType ? (type == typeof(string) ? "" : null) : Activator.CreateInstance(type);
            Type target = inner ?? type;
            if (target.IsInstanceOfType(value)) return value;
            if (target == typeof(bool)) return StringToBoolean(value.ToString());
            if (target == typeof(DateTime)) return DateTime.Parse(value.ToString(), CultureInfo.InvariantCulture);
            return Convert.ChangeType(value is string ? ((string)value).Trim() : value, target, CultureInfo.InvariantCulture);
        }

        /// <summary>Shows a value as text: dates without a time of day as yyyy-MM-dd.</summary>
        public static string Format(object value)
        {
            if (value is DateTime)
            {
                DateTime d = (DateTime)value;
                return d.ToString(d.TimeOfDay == TimeSpan.Zero ? "yyyy-MM-dd" : "yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture);
            }
            return CastToString(value);
        }
    }

    public static class NullDefault
    {
        public const decimal DecimalDefault = 0m;
    }
}
