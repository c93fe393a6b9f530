/*
 * Declares the controls of a budget viewer page built on InfoViewerPage and attaches an empty
 * Page_Load to the Load event. The controls are budget ID, description, and start and end date
 * boxes, a tab pane for line items, rates and comments, buttons, a menu command and a navigation
 * bar. The page adds no behaviour beyond what its base class provides.
 */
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
	///		Summary description for BudgetInfoViewer.
	/// </summary>
	public class BudgetInfoViewer : Welririx.UI.Web.Controls.InfoViewerPage
	{
		/// <summary>
		/// ASP.NET binds each protected field to the markup control whose ID matches the field's
		/// name, so a field and its control must be renamed together.
		/// </summary>
		protected Welririx.UI.Web.Controls.EditBox ebDescription;
		protected Welririx.UI.Web.Controls.TabPage tpgLineItems;
		protected Welririx.UI.Web.Controls.TabPage tpgRates;
		protected Welririx.UI.Web.Controls.TabPage tpgComments;
		protected Welririx.UI.Web.Controls.Button button1;
		protected Welririx.UI.Web.Controls.Button button2;
		protected Welririx.UI.Web.Controls.Button button3;
		protected Welririx.UI.Web.Controls.MenuCommand menuCommand1;
		protected Welririx.UI.Web.Controls.EditBox ebStartDate;
		protected Welririx.UI.Web.Controls.EditBox ebEndDate;
		protected Welririx.UI.Web.Controls.GroupArea GABudget;
		protected Welririx.UI.Web.Controls.EditBox ebBudgetID;
		protected Welririx.UI.Web.Controls.TabPane tpBudget;
		protected Welririx.UI.Web.Controls.NavigationBar navBar;

		private void Page_Load(object sender, System.EventArgs e)
		{
		}

		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			// base.OnInit runs after InitializeComponent, so the Load handler is already attached
			// when the base class's Init processing and the later Load stage run.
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
