/*
 * Handles the create-budget page. SetDefaultValues registers a new Budget component under the ID
 * "Budget", InitView shows CreateBudget.aspx, and OnSaveBudget validates what was entered into
 * that component. A budget is added only when its ID is unused, its start date is not after its
 * ending date, and an organization name is given. On success, it returns to the home page and
 * opens the budget info viewer for the new budget.
 */
using System;
using Welririx.UI.Web;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;
using Welririx.Core.Data.ComponentClient;
using Welririx.Data;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;

namespace Welririx.Budgeting
{
    public class CreateBudgetApplet : VisualApplet
    {
        #region Members
        /// <summary>
        /// ID of the entered budget in CompList; OnSaveBudget reads the budget back by this key.
        /// </summary>
        protected const string m_BDGT = "Budget";
        #endregion

        #region Defaults
        /// <summary>
        /// Sets the initial instances for the applet
        /// </summary>
        /// <returns>Success if all is well</returns>
        protected override Result SetDefaultValues()
        {
            Result result = base.SetDefaultValues();

            if (this.CompList != null)
            {
                IBudget entBudget = (IBudget)this.NewComponent("Welririx.Budgeting.Budget");
                if (entBudget != null)
                    this.CompList.Add(entBudget, m_BDGT);
            }
            return result;
        }
        #endregion

        #region Initial View
        /// <summary>
        /// Called when the applet is started.
        /// Used to control how the view is displayed.
        /// </summary>
        public override Result InitView()
        {
            Result result = Result.Success;
            result = this.SetViewPage(this.PagePath + "/CreateBudget.aspx");
            return result;
        }
        #endregion

        #region Datasource Populating

        public Result OnSaveBudget()
        {
            Result result = Result.Success;

            //Retrieving the budget component
            IBudget bgt = (IBudget)this.CompList.GetByID(m_BDGT);

            // Both checks below run even after one of them fails, so a duplicate ID and bad dates
            // are flagged together.
            bool passedTest = true;

            if (bgt != null)
            {
                //Attempt to load the budget based on the user input
                IBudget testBudget = (IBudget)this.NewComponent("Welririx.Budgeting.Budget");

                if (testBudget != null)
                {
                    testBudget.BudgetID = bgt.BudgetID;
                    // The test component only looks for an existing budget with the entered ID;
                    // any result other than no data found counts as the ID being taken.
                    result = testBudget.LoadByID();

                    //If data is found then the user needs to change the ID
                    if (!result.IsNoDataFound)
                    {
                        string msg = "DuplicateID";
                        this.LoadLocalString(ref msg, msg);
                        this.SetValidationMessage("ebBudgetID", msg);
                        passedTest = false;
                    }
                }

                // Equal start and ending dates pass; only a start date strictly after the ending
                // date is rejected.
                if (bgt.StartDate > bgt.EndingDate)
                {
                    string msg = "InvalidDates";
                    this.LoadLocalString(ref msg, msg);
                    this.SetValidationMessage("ebStartDate", msg);
                    passedTest = false;
                }

                //If the tests passed then add the budget
                if (passedTest)
                {
                    String OrgHeir = "";
                    OrgHeir = this.GetControlValue("ebOrgName").ToString();

                    // A blank or whitespace-only organization name sets a validation message
                    // instead of adding the budget.
                    if (OrgHeir != null && OrgHeir.Trim().Length > 0)
                    {
                        result = bgt.AddBudget(OrgHeir);

                        if (result.IsSuccess)
                        {
                            result += this.ReturnToHomePage();
                            // bgt.BudgetDefinitionKey is passed as the argument to the viewer
                            // applet, and the results of both steps are merged.
                            result += this.CallChildApplet("Welririx.Budgeting.BudgetInfoViewerApplet", null, bgt.BudgetDefinitionKey);
                        }
                    }
                    else
                    {
                        String msg2 = "OrgNameRequired";
                        this.LoadLocalString(ref msg2, msg2);
                        this.SetValidationMessage("ebOrgName", msg2);
                    }
                }
            }
           
            return result;
        }

        #endregion        
    }
}
