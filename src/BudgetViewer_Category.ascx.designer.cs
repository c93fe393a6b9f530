namespace Welririx.Budgeting {
    
    
    public partial class BudgetViewer_Category {
        
        /// <summary>
        /// uccCategoryInfo control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::Welririx.UI.Web.Controls.UserControlContainer uccCategoryInfo;
        
        /// <summary>
        /// trCategory control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::Welririx.UI.Web.Controls.Tree trCategory;
    }
}
