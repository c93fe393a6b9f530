/*
 * Shows the expenditures against one allocation. InitView loads the allocation that
 * SetDefaultValues registered under "Allocation", and it opens ShowExpenditures.aspx only when the
 * allocation was found. InitialLoad then asks that allocation for a table of expenditures and adds
 * it to the gExpend grid.
 */
using System.Data;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data.ComponentClient;
using Welririx.Data;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;

namespace Welririx.Budgeting
{
    public class ShowExpendituresApplet : VisualApplet
    {
		protected override Result SetDefaultValues()
		{
			Result result = Result.Success;
			result = base.SetDefaultValues();

			IAllocation comp = (IAllocation)NewComponent( "Welririx.Budgeting.Allocation" );
			
		    if( comp != null )
			    CompList.Add(comp, "Allocation" );

			return result;
        }

        /// <summary>
        /// Starts the applet and opens its window.
        /// </summary>
        /// <returns>Success or Failure</returns>
        public Result InitView(object Key)
        {
            Result result = Result.Success;
            IAllocation comp = (IAllocation)this.CompList.GetByID("Allocation");

            if (comp != null)
            {
                // Key must hold a boxed int; any other type makes this cast throw
                // InvalidCastException.
                comp.AllocationKey = (int)Key;
                result += comp.LoadByKey();

                if (result.IsSuccess && !result.IsNoDataFound)
                    result = this.OpenWindow(this.PagePath + "/ShowExpenditures.aspx", 650, 436);
            }
            return result;
        }


        protected override Result InitialLoad()
        {
            Result result = Result.Success;
            DataTable table = new DataTable();
            IAllocation comp = (IAllocation)this.CompList.GetByID("Allocation");
            if (comp != null)
            {
                // The table is filled through the ref argument, and the grid receives it only when
                // that call succeeds; the base load runs either way.
                result += comp.GetExpendituresGrid(ref table);

                if (result.IsSuccess)
                {
                    Grid grid = (Grid)this.FindControl("gExpend");
                    if (grid != null)
                        grid.AddData(table);
                }
            }
            result += base.InitialLoad();
            return result;
        }
    }
}
