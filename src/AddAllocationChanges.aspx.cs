/*
 * Declares the controls of the allocation change form as protected fields and attaches an empty
 * Page_Load to the Load event, so the page holds no logic of its own.
 * AddAllocationChangesApplet.InitView opens it as a 450 by 425 modal window after it has prepared
 * the "Allocation" component that this form edits.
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
	///		Summary description for AddAllocationChanges.
	/// </summary>
	public class AddAllocationChanges : Welririx.UI.Web.Controls.Page
	{
		/// <summary>
		/// ASP.NET binds each protected field to the markup control whose ID matches the field's
		/// name, so a field and its control must be renamed together or the field stays null.
		/// </summary>
		protected Welririx.UI.Web.Controls.NavigationBar NavigationBar1;
		protected Welririx.UI.Web.Controls.Button button1;
		protected Welririx.UI.Web.Controls.Button button2;
		protected Welririx.UI.Web.Controls.EditBox ebChangeDate;
		protected Welririx.UI.Web.Controls.EditBox ebChangeBy;
		protected Welririx.UI.Web.Controls.GroupBox gbAllocation;
		protected Welririx.UI.Web.Controls.EditBox ebAmount;
		protected Welririx.UI.Web.Controls.EditBox ebReason;
		protected Welririx.UI.Web.Controls.Grid gBudgetNumbers;
		protected Welririx.UI.Web.Controls.GridColumn gcBudgetKey;
		protected Welririx.UI.Web.Controls.GridColumn gcBudgetNum;
		protected Welririx.UI.Web.Controls.GridColumn gcDescription;
		protected Welririx.UI.Web.Controls.Button button3;

		private void Page_Load(object sender, System.EventArgs e)
		{
		}

		#region Web Form Designer generated code
		/// <summary>
		/// InitializeComponent runs before base.OnInit, so the Load handler is attached before the
		/// page reaches its Load stage.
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
