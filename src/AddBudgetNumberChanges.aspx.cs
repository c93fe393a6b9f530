using System;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Logger;
using Welririx.Core.Search;
using Welririx.Core.ServerControls;
using Welririx.Core.ServerControls.Events;
using Welririx.Search;
using Welririx.UI.Web.Controls;
using Collection = Welririx.Core.Collection;
using ControlEvents = Welririx.UI.Web.Controls.Events;
using Resources = Welririx.Core.Resources.Resources;
using Result = Welririx.Core.Result;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Welririx.Budgeting
{
	/// <summary>
	///		Summary description for AddBudgetNumberChanges.
	/// </summary>
	public class AddBudgetNumberChanges : Welririx.UI.Web.Controls.Page
	{
		/// <summary>
		/// The grid columns are bound by ID to the markup; gcBudget is also the target of
		/// validation messages raised by the applet.
		/// </summary>
		protected Welririx.UI.Web.Controls.NavigationBar NavigationBar1;
		protected Welririx.UI.Web.Controls.GroupBox gbBudget;
		protected Welririx.UI.Web.Controls.Grid gBudgets;
		protected Welririx.UI.Web.Controls.GridColumn gcKey;
		protected Welririx.UI.Web.Controls.GridColumn gcBudget;
		protected Welririx.UI.Web.Controls.GridColumn gcBNKey;
		protected Welririx.UI.Web.Controls.GridColumn gcDesc;

		/// <summary>
		/// Behaviour for this screen lives in AddBudgetNumberChangesApplet.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
		}

		#region Web Form Designer generated code
		/// <summary>
		/// InitializeComponent is called before base.OnInit so that Page_Load is wired before base
		/// initialisation runs.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
	}
}
