using System;
using System.IO;
using Welririx.Core.Data;

// Database.Path is static: test classes must not run at once.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Welririx.Budgeting.Tests
{
    /// <summary>
    /// A fresh database file made from src/Budgeting.sql and stubs/Resources/Resources.sql, set as
    /// Database.Path; deleted at the end. Use it as a class fixture.
    /// </summary>
    public sealed class TestDatabase : IDisposable
    {
        /// <summary>The checkout: the folder holding Budgeting.slnx.</summary>
        public static string Root()
        {
            string root = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "Budgeting.slnx")))
                root = Path.GetDirectoryName(root.TrimEnd(Path.DirectorySeparatorChar));
            return root;
        }

        public TestDatabase()
        {
            string root = Root();
            Database.Path = Path.Combine(Path.GetTempPath(), "budgeting-" + Guid.NewGuid().ToString("N") + ".db");
            Database.Execute(File.ReadAllText(Path.Combine(root, "stubs", "Resources", "Resources.sql")));
            Database.Execute(File.ReadAllText(Path.Combine(root, "src", "Budgeting.sql")));
        }

        public void Dispose()
        {
            File.Delete(Database.Path);
        }
    }
}
