// Stand-in for the maker's framework (Welririx.Core.Data): the product's database server can't be
// had, so SQLite replaces it through Mono.Data.Sqlite. The file is the setting "Database"
// (relative to the web root), or the environment variable BUDGETING_DB where set.
using System;
using System.Configuration;
using System.Data;
using System.IO;
using System.Web.Hosting;
using Mono.Data.Sqlite;

namespace Welririx.Core.Data
{
    public static class Database
    {
        private static string m_Path;

        public static string Path
        {
            get
            {
                if (m_Path != null) return m_Path;
                string p = Environment.GetEnvironmentVariable("BUDGETING_DB") ?? ConfigurationManager.AppSettings["Database"] ?? "Budgeting.db";
                return System.IO.Path.IsPathRooted(p) ? p : System.IO.Path.Combine(HostingEnvironment.ApplicationPhysicalPath ?? Directory.GetCurrentDirectory(), p);
            }
            set { m_Path = value; }
        }

        private static SqliteCommand Command(SqliteConnection conn, string sql, object[] values)
        {
            var cmd = new SqliteCommand(sql, conn);
            for (int i = 0; i < values.Length; i++)
                cmd.Parameters.AddWithValue("@p" + i, values[i] ?? DBNull.Value);
            return cmd;
        }

        private static SqliteConnection Open()
        {
            var conn = new SqliteConnection("Data Source=" + Path + ";Version=3;");
            conn.Open();
            return conn;
        }

        /// <summary>Runs SQL whose values are the parameters @p0, @p1, ...; returns the rows changed.</summary>
        public static int Execute(string sql, params object[] values)
        {
            using (var conn = Open())
            using (var cmd = Command(conn, sql, values))
                return cmd.ExecuteNonQuery();
        }

        public static DataTable Query(string sql, params object[] values)
        {
            using (var conn = Open())
            using (var cmd = Command(conn, sql, values))
            using (var reader = cmd.ExecuteReader())
            {
                var table = new DataTable();
                for (int i = 0; i < reader.FieldCount; i++)
                    table.Columns.Add(reader.GetName(i), typeof(object));
                while (reader.Read())
                {
                    var row = new object[reader.FieldCount];
                    reader.GetValues(row);
                    table.Rows.Add(row);
                }
                return table;
            }
        }

        public static object Scalar(string sql, params object[] values)
        {
            using (var conn = Open())
            using (var cmd = Command(conn, sql, values))
                return cmd.ExecuteScalar();
        }
    }
}
