/*
 * Opens a window for editing the authorizations of one budget organization. InitView loads the
 * organization by its hierarchy key to learn its budget key, and it opens
 * ChangeAccessLevelGrid.aspx only when the organization exists. Both keys persist between requests
 * through the state methods. InitialLoad uses them to load the authorization collection and to
 * preset the key columns of the gAccess grid.
 */
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.Core;
using Welririx.Core.Data;
using Welririx.Core.Data.ComponentClient;
using Welririx.Data;
using Welririx.Core.Business;

namespace Welririx.Budgeting
{
    public class ChangeAccessLevelApplet : VisualApplet 
    {
        #region Members
        /// <summary>
        /// Both keys start at 1. InitialLoad loads authorizations only when m_OrgKey is greater
        /// than 1, so if InitView never ran, the collection stays unloaded.
        /// </summary>
        private int m_OrgKey = 1;
        private int m_BgtKey = 1;
        #endregion

        #region State Saving
        protected override void SaveStateSettings(bool final)
        {
            this.SaveStateValue("_OrgKey", m_OrgKey);
            this.SaveStateValue("_BgtKey", m_BgtKey);
            base.SaveStateSettings(final);
        }

        protected override Result RetrieveStateSettings()
        {
            // Unboxing to int assumes that SaveStateSettings stored both values on an earlier
            // request.
            m_OrgKey = (int)this.GetStateValue("_OrgKey");
            m_BgtKey = (int)this.GetStateValue("_BgtKey");
            return base.RetrieveStateSettings();
        }

        protected override void CleanUpStateSettings()
        {
            this.ClearStateValue("_OrgKey");
            this.ClearStateValue("_BgtKey");
            base.CleanUpStateSettings();
        }
        #endregion

        #region Defaults
        protected override Result SetDefaultValues()
        {
            Result result = base.SetDefaultValues();

            if (this.CompList != null)
            {
                // The collection is registered under "Authorizations", the ID that InitialLoad
                // uses to fetch it back.
                IOrganizationAuthorizationCollection authColl = (IOrganizationAuthorizationCollection)this.NewComponent("Welririx.Budgeting.OrganizationAuthorizationCollection");
                if (authColl != null)
                    this.CompList.Add(authColl, "Authorizations");
            }
            return result;
        }
        #endregion

        #region Public Methods
        public Result InitView(int OrgKey)
        {
            Result result = Result.Success;
            m_OrgKey = OrgKey;

            IBudgetOrganization budgetOrg = (IBudgetOrganization)this.NewComponent("Welririx.Budgeting.BudgetOrganization");

            if (budgetOrg != null)
            {
                budgetOrg.OrganizationHeirarchyKey = OrgKey;
                result = budgetOrg.LoadByKey();
                // When the organization is not found, m_BgtKey keeps its previous value, and the
                // window is not opened.
                if (result.IsSuccess && !result.IsNoDataFound)
                    m_BgtKey = budgetOrg.BudgetDefinition.BudgetDefinitionKey;
            }

            // No window opens for an organization that could not be loaded.
            if (result.IsSuccess && !result.IsNoDataFound)
                result = this.OpenWindow(PagePath + "/ChangeAccessLevelGrid.aspx", 500, 336);
            return result;
        }

        protected override Result InitialLoad()
        {
            Result result = Result.Success;
            IOrganizationAuthorizationCollection authColl = (IOrganizationAuthorizationCollection)this.CompList.GetByID("Authorizations");
            if (authColl != null && m_OrgKey > 1)
            {
                // The collection is filtered by organization key and budget key before Load is
                // called.
                authColl.OrganizationHeirarchy = m_OrgKey;
                authColl.BudgetDefinition = m_BgtKey;
                result = authColl.Load();
            }

            Grid grid = (Grid)this.FindControl("gAccess");

            if (grid != null)
            {
                foreach (GridColumn column in grid.Columns)
                {
                    // New grid rows take the current keys as column defaults; for example, with
                    // m_OrgKey 42 and m_BgtKey 7, the two key columns default to "42" and "7".
                    if (column.Bind == "OrganizationHeirarchy.OrganizationHeirarchyKey")
                    {
                        column.DefaultValue = m_OrgKey.ToString();
                    }
                    else if (column.Bind == "BudgetDefinition.BudgetDefinitionKey")
                    {
                        column.DefaultValue = m_BgtKey.ToString();
                    }
                }
            }

            // The base load runs after the collection is filled, and its result is merged into
            // this one.
            result += base.InitialLoad();
            return result;
        }
        #endregion
    }
}
