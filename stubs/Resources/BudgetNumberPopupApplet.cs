// Stand-in for the outside module Welririx.Resources: a window listing the budget numbers. Its
// Select returns the grid's GridState to the caller: the first selected row's second cell is the
// code.
using System.Web.UI;
using Welririx.Core;
using Welririx.Search;
using Welririx.UI.Web.Controls;

namespace Welririx.Resources
{
    public class BudgetNumberPopupApplet : SearchApplet
    {
        public override Result InitView()
        {
            return InitView(true, "Welririx.Resources.BudgetNumberPopupView");
        }

        protected internal override Result InitialLoad() { return PerformSearch(); }

        public Result OnSelect() { return ReturnFromView(GetControlValue("gNumbers")); }
    }

    /// <summary>The popup's view, made in code.</summary>
    public class BudgetNumberPopupView : Control
    {
        public BudgetNumberPopupView()
        {
            Controls.Add(new EditBox { ID = "ebCode", Label = "Code", CommonID = "BudgetNumber.Code" });
            Controls.Add(new Button { ID = "btnSearch", Text = "Search", Rule = "OnSearch" });
            var grid = new Grid { ID = "gNumbers", SelectRows = true, Title = "Budget numbers" };
            grid.Controls.Add(new GridColumn { ID = "gcKey", Bind = "BudgetNumber.BudgetNumberKey", IsKey = true, Hidden = true });
            grid.Controls.Add(new GridColumn { ID = "gcCode", Text = "Code", Bind = "BudgetNumber.Code" });
            grid.Controls.Add(new GridColumn { ID = "gcDesc", Text = "Description", Bind = "BudgetNumber.Description" });
            Controls.Add(grid);
            Controls.Add(new Button { ID = "btnSelect", Text = "Select", Rule = "OnSelect" });
        }
    }
}
