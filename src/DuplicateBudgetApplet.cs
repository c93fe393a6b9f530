/*
 * Copies an existing budget into a new one through a modal window. InitView loads the source
 * budget by key, copies its description, dates and comments into the Budget component that
 * SetDefaultValues registered, and opens DuplicateBudget.aspx with a localized title. The source
 * key is kept in state between requests. OnDuplicate validates the page and child applets, gathers
 * which related items to copy from three checkboxes, and checks the new ID and dates. It then
 * calls AddDuplicateBudget with the organization name, the item list and the source key before
 * closing the window.
 */
using System;
using System.Text;
using Welririx.Core;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.Core.Data;
using Welririx.Core.Business;
using Welririx.Core.Data.ComponentClient;
using Welririx.Data;

namespace Welririx.Budgeting
{
    public class DuplicateBudgetApplet : ChildVisualApplet
    {
        #region Member Variables
        protected const string m_BGTDEFN = "Budget";
        /// <summary>
        /// Key of the budget being copied. InitView sets it and OnDuplicate passes it to
        /// AddDuplicateBudget on a later request, so the state methods must carry it.
        /// </summary>
        protected int m_BudgetKey = 1;
        #endregion

        #region State Handling

        protected override Result RetrieveStateSettings()
        {
            Result result = base.RetrieveStateSettings();
            this.m_BudgetKey = (int)this.GetStateValue("_BudgetKey");

            return result;
        }

        protected override void SaveStateSettings(bool final)
        {
            base.SaveStateSettings(final);
            this.SaveStateValue("_BudgetKey", this.m_BudgetKey);
        }

        protected override void CleanUpStateSettings()
        {
            base.CleanUpStateSettings();
            this.ClearStateValue("_BudgetKey");
        }

        #endregion

        #region Defaults
        protected override Result SetDefaultValues()
        {
            Result result = Result.Success;

            try
            {
                result = base.SetDefaultValues();

                // Clearing drops whatever the base added, which leaves the Budget component as the
                // only entry in CompList.
                if (this.CompList != null)
                    this.CompList.Clear();

                this.CompList.Add(this.NewComponent("Welririx.Budgeting.Budget", this.Context.CurrentUser), m_BGTDEFN);
            }
            catch (Exception e)
            {
                // Any exception while creating or adding the component is shown in an error box,
                // and the base result is returned unchanged.
                OpenErrorBox(e);
            }
            return result;
        }
        #endregion

        #region Spawning Actions
        public Result InitView(int BudgetKey)
        {
            Result result = Result.Success;
            m_BudgetKey = BudgetKey;

            // The source is loaded into a separate component so the new budget receives only the
            // fields copied below; BudgetID is not copied, so the user enters a new one.
            IBudget budgetSource = (IBudget)this.NewComponent("Welririx.Budgeting.Budget");
            IBudget budgetDuplicate = (IBudget)this.CompList.GetByID(m_BGTDEFN);

            if (budgetDuplicate != null && budgetSource != null)
            {
                budgetSource.BudgetDefinitionKey = BudgetKey;
                result = budgetSource.LoadByKey();

                // The fields are copied and the window is opened unless the load reports no data
                // found.
                if (!result.IsNoDataFound)
                {
                    budgetDuplicate.Description = budgetSource.Description;
                    budgetDuplicate.StartDate = budgetSource.StartDate;
                    budgetDuplicate.EndingDate = budgetSource.EndingDate;
                    budgetDuplicate.Comments = budgetSource.Comments;

                    string msg = "WindowTitleDuplicate";
                    // The resource key in msg is replaced by its localized text, which becomes the
                    // window title.
                    result += this.LoadLocalString(ref msg, msg);

                    // The window's result replaces the earlier results rather than adding to them.
                    result = this.OpenModalWindow(this.PagePath + "/DuplicateBudget.aspx", 625, 536, msg);
                }
            }
            return result;
        }
        #endregion

        #region Actions

        public Result OnDuplicate()
        {
            Result result = Result.Success;
            if (this.ValidatePageControls())
            {
                result = this.ValidateChildApplets();
                // Work continues only when child validation succeeds at Information severity;
                // otherwise that result is returned as it is.
                if (result.IsSuccess && result.Severity == ResultSeverity.Information)
                {
                    IBudget budDupe = (IBudget)this.CompList.GetByID(m_BGTDEFN);

                    if (budDupe != null)
                    {
                        StringBuilder items = new StringBuilder();
                        // Each checked box appends its name to a comma-separated list. Allocation
                        // and EmployeeAccess checked gives "Allocations, EmployeeAccess", all
                        // three gives "Allocations, BudgetNumbers, EmployeeAccess", and none gives
                        // an empty string.
                        Boolean chkBox = Converter.StringToBoolean(Converter.CastToString(this.GetControlValueContaining("chkAllocation")));
                        if (chkBox)
                            items.Append("Allocations");

                        chkBox = Converter.StringToBoolean(Converter.CastToString(this.GetControlValueContaining("chkBudgetNumbers")));
                        if (chkBox)
                        {
                            if (items.Length > 0)
                                items.Append(", BudgetNumbers");
                            else
                                items.Append("BudgetNumbers");
                        }
        
                        chkBox = Converter.StringToBoolean(Converter.CastToString(this.GetControlValueContaining("chkEmployeeAccess")));
                        if (chkBox)
                        {
                            if (items.Length > 0)
                                items.Append(", EmployeeAccess");
                            else
                                items.Append("EmployeeAccess");
                        }

                        // These are the same checks as when creating a budget: the ID must be
                        // unused, and the start date must not come after the ending date.
                        bool passedTest = true;

                        IBudget testBudget = (IBudget)this.NewComponent("Welririx.Budgeting.Budget");
                        if (testBudget != null)
                        {
                            testBudget.BudgetID = budDupe.BudgetID;
                            result = testBudget.LoadByID();
                            if (!result.IsNoDataFound)
                            {
                                string msg = "DuplicateID";
                                this.LoadLocalString(ref msg, msg);
                                this.SetValidationMessage("ebBudgetID", msg);
                                passedTest = false;
                            }
                        }
                        if (budDupe.StartDate > budDupe.EndingDate)
                        {
                            string msg = "InvalidDates";
                            this.LoadLocalString(ref msg, msg);
                            this.SetValidationMessage("ebStartDate", msg);
                            passedTest = false;
                        }

                        if (passedTest)
                        {
                            String OrgHeir = "";
                            OrgHeir = this.GetControlValue("ebOrgName").ToString();
                            if (OrgHeir != null && OrgHeir.Trim().Length > 0)
                            {
                                // The call's result is added to the result of the ID lookup
                                // instead of replacing it.
                                result += budDupe.AddDuplicateBudget(OrgHeir, items.ToString(), m_BudgetKey);

                                if (result.IsSuccess)
                                {
                                    string msg = "DuplicateSuccess";
                                    this.LoadLocalString(ref msg, msg);
                                    this.OpenMessageBox(msg);

                                    // The modal view closes only after a successful duplicate,
                                    // once the success message has been shown.
                                    result += this.CloseModalView();
                                }
                            }
                            else
                            {
                                string msg2 = "OrgNameRequired";
                                this.LoadLocalString(ref msg2, msg2);
                                this.SetValidationMessage("ebOrgName", msg2);
                            }
                        }
                    }
                }
            }

            return result;
        }
        #endregion
    }
}
