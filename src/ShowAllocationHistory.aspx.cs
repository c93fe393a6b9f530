/*
 * Window page opened by ShowAllocationHistoryApplet.InitView to list an allocation's history. The
 * page only attaches its empty Page_Load to Load in OnInit before base.OnInit, so all loading
 * happens in the applet.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;

namespace Welririx.Budgeting
{
    public partial class ShowAllocationHistory : Welririx.UI.Web.Controls.Page
    {
        /// <summary>
        /// Page_Load processing
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Initializes the page
        /// </summary>
        protected override void OnInit(EventArgs e)
        {

            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            this.Load += new EventHandler(Page_Load);
        }
    }
}
