namespace Welririx.Budgeting {
    
    
    public partial class BudgetViewer_Comments {
        
        /// <summary>
        /// HTMLComments1 control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::Welririx.UI.Web.Controls.HTMLComments HTMLComments1;
    }
}
