// Stand-in for the maker's framework (Welririx.Core): the server's date and its settings.
using System;
using System.Configuration;

namespace Welririx.Core
{
    public static class ServerApplication
    {
        public static DateTime GetDateToday() { return DateTime.Today; }

        public static readonly SysConfig SysConfig = new SysConfig();
    }

    public class SysConfig
    {
        /// <summary>Most rows that a collection loads unpaged; the setting MaximumUnPagedLookups.</summary>
        public int MaximumUnPagedLookups
        {
            get { return Converter.CastToInt(ConfigurationManager.AppSettings["MaximumUnPagedLookups"] ?? "500"); }
        }
    }

    /// <summary>Marker: the framework's collection base; the project names it in an alias only.</summary>
    public class Collection { }
}
