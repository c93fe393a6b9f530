/*
 * Window page opened by ShowExpendituresApplet.InitView. OnInit attaches the empty Page_Load to
 * Load, and the applet's InitialLoad finds the gExpend grid here and fills it with expenditure
 * rows.
 */
using System;
using System.Web.UI;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;

namespace Welririx.Budgeting
{
    public partial class ShowExpenditures : Welririx.UI.Web.Controls.Page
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
