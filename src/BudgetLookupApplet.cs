/*
 * Drives the budget search screen. InitView shows the lookup control through the base
 * SearchApplet, and PerformSearch narrows the results to budgets effective today when cbEffOnly is
 * checked. Deleting takes two steps: OnDeleteBudget checks the gBudgets selection and, for exactly
 * one selected row, opens an OK/Cancel box whose answer goes to DeleteBudget. DeleteBudget checks
 * permission, loads the selected budget, deletes it and re-runs the search.
 */
using System;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Data;
using Welririx.Search;
using System.Web.UI.WebControls;
using Welririx.Core.Data.ComponentClient;
using Welririx.Core.Data;

namespace Welririx.Budgeting
{
    public class BudgetLookupApplet : SearchApplet
    {
        public override Result InitView()
        {
            return this.InitView(false, PagePath + "/BudgetLookup.ascx");
        }

        protected override Result PerformSearch(DBOperativeCollection wheres, bool substitute)
        {
            Result result = Result.Success;

            // The checkbox value comes back as an object and is unboxed; the date filters below
            // are added only when it is checked.
            Boolean isChecked = (Boolean)this.GetControlValueContaining("cbEffOnly");

            if (isChecked)
            {
                // When there are no other criteria the caller may pass null, so a collection is
                // created to carry the two date groups into the base search.
                if (wheres == null)
                {
                    wheres = new DBOperativeCollection();
                }

                DBOperativeCollection collectionStart = new DBOperativeCollection();
                DBOperativeCollection collectionEnd   = new DBOperativeCollection();

                // The start-date group holds two tests, an empty start date and a start date on or
                // before today, and it goes into wheres as one nested condition.
                collectionStart.Add(new IDOperativeByCommonID("Budgeting", "Budget.StartDate", ComparisonOperator.IsNULL, "null"));
                collectionStart.Add(new IDOperativeByCommonID("Budgeting", "Budget.StartDate", ComparisonOperator.LessThanEqual, ServerApplication.GetDateToday()));

                wheres.Add(new IDOpNestCollection(collectionStart, Concatinator.And, Concatinator.Initial));

                // The end-date group tests for an empty end date and for one strictly after today;
                // because the test is GreaterThan, an ending date equal to today does not satisfy
                // the second test.
                collectionEnd.Add(new IDOperativeByCommonID("Budgeting", "Budget.EndingDate", ComparisonOperator.IsNULL, "null"));
                collectionEnd.Add(new IDOperativeByCommonID("Budgeting", "Budget.EndingDate", ComparisonOperator.GreaterThan, ServerApplication.GetDateToday()));

                wheres.Add(new IDOpNestCollection(collectionEnd, Concatinator.And, Concatinator.Initial));

            }

            result = base.PerformSearch(wheres, substitute);
            return result;
        }

        public Result OnDeleteBudget()
        {
            Result result = Result.Success;
            GridState gridState = (GridState)this.GetControlValueContaining("gBudgets");

            if (gridState != null)
            {
                // With nothing selected, only a localized prompt is shown and no delete is
                // offered.
                if (gridState.SelectedRows.Count == 0)
                {
                    string msg = "SelectBudgetToDelete";
                    this.LoadLocalString(ref msg, msg);
                    this.OpenMessageBox(msg);
                }
                else if (gridState.SelectedRows.Count == 1)
                {
                    // With exactly one row selected, the confirmation box calls DeleteBudget with
                    // the pressed button; with two or more rows selected, the method does nothing
                    // and returns Success.
                    string msg = "ConfirmDelete";
                    this.LoadLocalString(ref msg, msg);
                    this.OpenMessageBox(msg, CmdShowMessageBox.MessageBoxType.OKCancel,
                        new EventDelegate(this.DeleteBudget), CmdShowMessageBox.MessageBoxButton.OK);
                }
            }
            return result;
        }

        public Result DeleteBudget(params object[] vals)
        {
            Result result = Result.Success;

            // Permission check
            if (!CurrentUser.HasAccess(12368))
            {
                // Without the permission, the message is shown and Success is returned, so nothing
                // is deleted.
                this.OpenMessageBox(this.LoadLocalString("DeleteBudgetPermission"));
                return result;
            }

            // The callback's first argument is compared, as a string, with the OK button's name;
            // Cancel or an empty argument list skips the delete.
            if (vals.Length > 0 && vals[0].ToString() == CmdShowMessageBox.MessageBoxButton.OK.ToString())
            {
                GridState gridState = (GridState)this.GetControlValueContaining("gBudgets");
                if (gridState != null)
                {
                    // The grid's selected key becomes BudgetDefinitionKey, which is the key
                    // LoadByKey reads.
                    int budgetKey = Converter.CastToInt(gridState.SelectedKey);
                    IBudget budget = (IBudget)this.NewComponent("Welririx.Budgeting.Budget");

                    if (budget != null)
                    {
                        budget.BudgetDefinitionKey = budgetKey;

                        result = budget.LoadByKey();

                        // The delete runs only when the load succeeded and found the budget.
                        if (result.IsSuccess && !result.IsNoDataFound)
                        {
                            result = budget.Delete();

                            if (result.IsSuccess)
                            {
                                // The result of the refreshed search is merged into the delete
                                // result before the success message is shown.
                                result += this.PerformSearch();
                                this.OpenMessageBox(this.LoadLocalString("DeletedSuccessfully"));
                            }
                        }
                    }
                }
            }

            return result;
        }
    }
}
