/*
 * Code-behind for the organization details grid control. OnInit hooks the empty Page_Load to Load
 * and then calls base.OnInit, so no logic runs here.
 */
using System;
using System.Web.UI;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;

namespace Welririx.Budgeting
{

    public partial class OrganizationDetails : System.Web.UI.UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }

        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            this.Load += new EventHandler(this.Page_Load);
        }
    }
}
