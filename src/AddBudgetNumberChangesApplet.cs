/*
 * Manages the budget numbers linked to one allocation, which is identified by the category and
 * organization hierarchy keys passed to InitView together with a budget definition key. InitView
 * stores the keys and opens the page. InitialLoad then fills the gBudgets grid through
 * LoadCategoryBudgetCollection, and the add and delete handlers call it again after they change
 * data. OnAddBudgetNumber checks the entered code and creates the link, adding the allocation
 * first if none exists. OnDeleteBudgetNumber removes the link whose key the grid reports. The
 * popup pair lets the user pick a code in a child applet.
 */
using System;
using System.Data;

using Welririx.Core;
using Welririx.Core.Logger;
using Resources = Welririx.Core.Resources.Resources;
using Welririx.Core.Security;
using Welririx.Core.Business;
using Welririx.Core.ServerControls;
using Welririx.Core.ServerControls.Events;
using Welririx.Core.AccessControl;
using Welririx.UI.Web.Events;
using ControlEvents = Welririx.UI.Web.Controls.Events;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.Resources;

namespace Welririx.Budgeting
{
	/// <summary>
	/// Summary description for AddBudgetNumberChangesApplet.
	/// </summary>
	public class AddBudgetNumberChangesApplet : VisualApplet
	{
		protected const String m_CATBGTS	=	"CategoryBudgets";

		/// <summary>
		/// These defaults of 1 hold only until InitView replaces them. The state overrides then
		/// carry the three keys across requests.
		/// </summary>
		private int m_CatKey			=	1;
		private int m_DefnKey			=	1;
		private int m_OrgKey			=	1;

		/// <summary>
		/// Override to save components as state values
		/// </summary>
		protected override void SaveStateSettings(bool final)
		{
			SaveStateValue("_CatKey", m_CatKey);
			SaveStateValue("_DefnKey", m_DefnKey);
			SaveStateValue("_OrgKey", m_OrgKey);
			base.SaveStateSettings(final);
		}

		/// <summary>
		/// Override to retrieve components from state values
		/// </summary>
		protected override Result RetrieveStateSettings()
		{
			m_CatKey	=	(int)GetStateValue("_CatKey");
			m_DefnKey	=	(int)GetStateValue("_DefnKey");
			m_OrgKey	=	(int)GetStateValue("_OrgKey");

			return base.RetrieveStateSettings ();
		}

		/// <summary>
		///		Cleans up state stored settings
		/// </summary>
		protected override void CleanUpStateSettings()
		{
			ClearStateValue("_CatKey");
			ClearStateValue("_DefnKey");
			ClearStateValue("_OrgKey");

			base.CleanUpStateSettings();
		}

		protected override Result SetDefaultValues()
		{
			Result result	=	base.SetDefaultValues();

			if (CompList != null)
			{
				ICategoryBudgetLinkCollection linkColl	=	(ICategoryBudgetLinkCollection)NewComponent("Welririx.Budgeting.CategoryBudgetLinkCollection");
				if (linkColl != null)
				{
					CompList.Add(linkColl, m_CATBGTS);
				}
			}

			return result;
		}

		public Result InitView(Int32 CatKey, Int32 DefnKey, Int32 OrgKey)
		{
			Result result	=	Result.Success;

			m_CatKey = CatKey;
			m_DefnKey = DefnKey;
			m_OrgKey = OrgKey;

			result	=	OpenWindow(PagePath + "/AddBudgetNumberChanges.aspx", 500, 336);
			return result;
		}

		protected override Result InitialLoad()
		{
			Result result	=	Result.Success;

			result += LoadCategoryBudgetCollection();

			result	+=	base.InitialLoad();

			return result;
		}

		protected Result LoadCategoryBudgetCollection()
		{
			Result result	=	Result.Success;
			// The collection is the one SetDefaultValues registered. dt is created anew on each
			// call, so every reload builds a fresh table for the grid.
			ICategoryBudgetLinkCollection linkColl	=	(ICategoryBudgetLinkCollection)CompList.GetByID(m_CATBGTS);
			DataTable dt	=	new DataTable();

			if (linkColl != null)
			{
				IAllocation alloc	=	(IAllocation)NewComponent("Welririx.Budgeting.Allocation");
				if (alloc != null)
				{
					alloc.BudgetCategory.CategoryKey = m_CatKey;
					alloc.OrganizationHeirarchy.OrganizationHeirarchyKey = m_OrgKey;
					// The allocation is looked up by category and organization hierarchy keys
					// only. If none exists yet, the grid is left unfilled and the no-data result
					// is returned.
					result = alloc.LoadByID();
					if (result.IsSuccess	&&	!result.IsNoDataFound)
					{
						// Allocation and SourceAllocation get the same key, which matches how
						// OnAddBudgetNumber creates links.
						linkColl.Allocation	=	alloc.AllocationKey;
						linkColl.SourceAllocation	=	alloc.AllocationKey;
						result = linkColl.Load();
						if (result.IsSuccess)
						{
							// Add the data rows
							Grid grid	=	FindControl("gBudgets") as Grid;
							if (grid != null)
							{
								// The column names are the IDs of the grid's columns. Each row
								// supplies values in the order the columns were added: link key,
								// code, description, budget number key.
								dt.Columns.Add("gcKey", typeof(int));
								dt.Columns.Add("gcBudget", typeof(string));
								dt.Columns.Add("gcDesc", typeof(string));
								dt.Columns.Add("gcBNKey", typeof(int));
								foreach (ICategoryBudgetLink link in linkColl)
								{
									dt.Rows.Add(link.ExpenditureNumberKey, link.BudgetNumber.Code,
										link.BudgetNumber.Description, link.BudgetNumber.BudgetNumberKey);
								}
								grid.AddData(dt);
							}
						}
					}
				}
			}

			return result;
		}

		public Result OnAddBudgetNumber()
		{
			Result result	=	Result.Success;

			if (ValidatePageControls())
			{
				string sBudgetNumber	=	"";
				bool isValid	=	true;

				// Get values from controls
				GridState gridState = GetControlValue("gBudgets") as GridState;
				if (gridState != null)
				{
					// The code comes from the first added grid row, from the cell whose column is
					// bound to "BudgetNumber.Code". If no such cell exists, the code stays empty.
					foreach (GridState.GridCell cell in gridState.AddedRows[0].Cells)
					{
						if (cell.Column.ID != null
							&&	cell.Column.Bind.CompareTo("BudgetNumber.Code") == 0)
						{
							sBudgetNumber	=	cell.Value.ToString();
							break;
						}
					}

					IBudgetNumber budgetNumber	=	(IBudgetNumber)NewComponent("Welririx.Resources.BudgetNumber");
					if (budgetNumber != null)
					{
						budgetNumber.Code	=	sBudgetNumber;
						result	+=	budgetNumber.LoadByID();
						// A code with no matching budget number clears isValid and shows
						// InvalidBudgetNum on the grid's budget column.
						if (result.IsSuccess	&&	result.IsNoDataFound)
						{
							isValid		=	false;
							string sErr	=	"InvalidBudgetNum";
							LoadLocalString(ref sErr, sErr);
							SetValidationMessage("gBudgets!gcBudget", sErr);
						}
						else
						{
							ICategoryBudgetLinkCollection linkColl	=	(ICategoryBudgetLinkCollection)NewComponent("Welririx.Budgeting.CategoryBudgetLinkCollection");
							if (linkColl != null)
							{
								// The collection is filtered by budget number key and budget
								// definition key. Any row found marks the entry as a duplicate, so
								// this handler refuses a second link for the same number and
								// definition.
								linkColl.BudgetNumber	=	budgetNumber.BudgetNumberKey;	
								linkColl.BudgetDefinition	=	m_DefnKey;
								result	+=	linkColl.Load();
								if (result.IsSuccess	&&	!result.IsNoDataFound)
								{
									isValid	=	false;
									string sErr	=	"DuplicateBudgetNum";
									LoadLocalString(ref sErr, sErr);
									SetValidationMessage("gBudgets!gcBudget", sErr);
								}
							}
						}
					}
					// Links are created only if neither check failed and every call so far
					// succeeded.
					if (isValid	&&	result.IsSuccess)
					{
						ICategoryBudgetLink link	=	(ICategoryBudgetLink)NewComponent("Welririx.Budgeting.CategoryBudgetLink");
						IAllocation alloc	=	(IAllocation)NewComponent("Welririx.Budgeting.Allocation");
						if (alloc != null	&&	link != null)
						{
							alloc.BudgetCategory.CategoryKey = m_CatKey;
							alloc.OrganizationHeirarchy.OrganizationHeirarchyKey = m_OrgKey;
							result = alloc.LoadByID();
							if (result.IsSuccess	&&	!result.IsNoDataFound)
							{
								link.Clear();
								link.Allocation.AllocationKey	=	alloc.AllocationKey;
								link.SourceAllocation.AllocationKey	=	alloc.AllocationKey;
								link.BudgetDefinition.BudgetDefinitionKey	=	m_DefnKey;
								link.BudgetNumber.Code		=	sBudgetNumber;
								result += link.AddCategoryBudget();
							}
							else if (result.IsSuccess	&&	result.IsNoDataFound)
							{	// Add allocation/composite key record locally.
								// When this category and organization hierarchy has no allocation
								// yet, one is added with all three keys. The link then uses the
								// AllocationKey the allocation holds after the add.
								alloc.BudgetDefinition.BudgetDefinitionKey	=	m_DefnKey;
								alloc.BudgetCategory.CategoryKey	=	m_CatKey;
								alloc.OrganizationHeirarchy.OrganizationHeirarchyKey = m_OrgKey;
								result += alloc.AddAllocation();
								if (result.IsSuccess)
								{
									link.Clear();
									link.Allocation.AllocationKey	=	alloc.AllocationKey;
									link.SourceAllocation.AllocationKey	=	alloc.AllocationKey;
									link.BudgetDefinition.BudgetDefinitionKey	=	m_DefnKey;
									link.BudgetNumber.Code		=	sBudgetNumber;
									result += link.AddCategoryBudget();
								}
							}
						}
						if (result.IsSuccess)
						{
							// Reloading and then refreshing the grid states makes the new link
							// appear in the grid.
							result	+=	LoadCategoryBudgetCollection();
							UpdateGridStates();
						}
					}
				}
			}

			return result;
		}

		public Result OnDeleteBudgetNumber()
		{
			Result result	=	Result.Success;

			// Find the grid state for a page control.
			GridState selGridState = GetControlValue("gBudgets") as GridState;
			if (selGridState != null)
			{
				// Only the first deleted key is handled. It is the gcKey value, which is the
				// link's ExpenditureNumberKey, converted to int.
				int nLinkKey	=	Converter.CastToInt(selGridState.DeletedKeys[0]);
				ICategoryBudgetLink link = (ICategoryBudgetLink)NewComponent("Welririx.Budgeting.CategoryBudgetLink");
				if (link != null)
				{
					link.ExpenditureNumberKey	=	nLinkKey;
					result += link.LoadByKey();
					// If the load succeeds with no data, nothing is deleted, but the grid is still
					// reloaded because the result remains successful.
					if (result.IsSuccess	&&	!result.IsNoDataFound)
					{
						result += link.DeleteCategoryBudget();
					}
				}
				if (result.IsSuccess)
				{
					result	+=	LoadCategoryBudgetCollection();
					UpdateGridStates();
				}
			}

			return result;
		}

		public Result OnBudgetNumberPopup()
		{
			Result result	=	Result.Success;
			// OnReturnFromBudgetNumberPopup is registered as the callback that receives the child
			// applet's result.
			result	+=	CallChildApplet("Welririx.Resources.BudgetNumberPopupApplet", new EventDelegate(OnReturnFromBudgetNumberPopup));

			return result;
		}

		public Result OnReturnFromBudgetNumberPopup(params object [] parameters )
		{
			Result result	=	Result.Success;
			if (parameters != null	&&	parameters.Length > 0	&&	parameters[0] is GridState)
			{
				GridState gs	=	(GridState)parameters[0];
				string sNum	=	"";
				if (gs.SelectedRows.Count > 0)
				{
					// The second cell of the first selected row is taken as the code. With no
					// selection, an empty string is written into the budget column instead.
					sNum	=	gs.SelectedRows[0].Cells[1].Value.ToString();
				}

				result	+=	SetControlValueContaining("gBudgets!gcBudget", sNum);
			}

			return result;
		}
	}
}
