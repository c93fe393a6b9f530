namespace Welririx.Budgeting {
    
    
    public partial class BudgetViewer_Organization {
        
        /// <summary>
        /// uccOrgInfo control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::Welririx.UI.Web.Controls.UserControlContainer uccOrgInfo;
        
        /// <summary>
        /// trOrganization control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::Welririx.UI.Web.Controls.Tree trOrganization;
    }
}
