// Stand-in for the maker's framework (Welririx.Core.AccessControl, Welririx.Core.Security): the
// current user. Sign-in services are not rebuilt: Web.config names the user's employee ID
// (EmployeeID) and the rights held (Rights: ProductAccess names or numbers). The environment
// variables BUDGETING_EMPLOYEE and BUDGETING_RIGHTS, where set, take their place.
using System;
using System.Configuration;
using System.Linq;
using System.Reflection;

namespace Welririx.Core.AccessControl
{
    /// <summary>Numbers of the product rights.</summary>
    public static class ProductAccess
    {
        public const int Budgeting = 12360;
        public const int Budgeting_ChangeAccess = 12367;

        /// <summary>The number of a right given by name or number; 0 when unknown.</summary>
        public static int Parse(string right)
        {
            right = right.Trim();
            FieldInfo f = typeof(ProductAccess).GetField(right);
            return f != null ? (int)f.GetValue(null) : Converter.CastToInt(right);
        }
    }
}

namespace Welririx.Core.Security
{
    using Welririx.Core.AccessControl;

    public class User
    {
        private readonly int[] m_Rights;

        public User(string employeeID, string rights)
        {
            Employee = new Welririx.Resources.Employee();
            Employee.EmployeeID = employeeID ?? "";
            m_Rights = (rights ?? "").Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(ProductAccess.Parse).ToArray();
        }

        /// <summary>The user that the settings name.</summary>
        public static User Current
        {
            get
            {
                return new User(
                    Environment.GetEnvironmentVariable("BUDGETING_EMPLOYEE") ?? ConfigurationManager.AppSettings["EmployeeID"],
                    Environment.GetEnvironmentVariable("BUDGETING_RIGHTS") ?? ConfigurationManager.AppSettings["Rights"]);
            }
        }

        public Welririx.Resources.Employee Employee { get; private set; }

        public bool HasAccess(int right) { return m_Rights.Contains(right); }
    }
}
