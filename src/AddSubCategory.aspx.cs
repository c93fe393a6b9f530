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
	///		Summary description for AddSubCategory.
	/// </summary>
	public class AddSubCategory : Welririx.UI.Web.Controls.Page
	{
		/// <summary>
		/// Control fields are bound by ID to the markup for this screen, so their names must match
		/// it.
		/// </summary>
		protected Welririx.UI.Web.Controls.NavigationBar NavigationBar1;
		protected Welririx.UI.Web.Controls.EditBox ebDescription;
		protected Welririx.UI.Web.Controls.Button button1;
		protected Welririx.UI.Web.Controls.Button button2;
		protected Welririx.UI.Web.Controls.GroupBox GroupBox1;
		protected Welririx.UI.Web.Controls.EditBox ebCatID;
		protected Welririx.UI.Web.Controls.Button button3;

		/// <summary>
		/// Page_Load is empty; any logic for this screen is outside this page class.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
		}

		#region Web Form Designer generated code
		/// <summary>
		/// InitializeComponent precedes base.OnInit so that the Load handler is registered first.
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
