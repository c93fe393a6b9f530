/*
 * Edits one allocation in a modal window. SetDefaultValues puts an empty Allocation component in
 * CompList under m_ALLOC. InitView copies the passed allocation into it, looks for a stored
 * allocation with the same category and organization hierarchy keys, and sets m_IsUpdate to record
 * whether one was found. OnSaveAllocation later reads m_IsUpdate to choose between
 * UpdateAllocation and AddAllocation. The state-setting overrides keep that flag across the
 * requests in between.
 */
using System;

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

namespace Welririx.Budgeting
{
	/// <summary>
	/// Summary description for AddAllocationChangesApplet.
	/// </summary>
	public class AddAllocationChangesApplet : ChildVisualApplet
	{
		protected const String m_ALLOC	=	"Allocation";

		/// <summary>
		/// True means a stored allocation exists and saving updates it. InitView sets it false when
		/// the lookup succeeds with no data, and leaves it unchanged when the lookup fails or no
		/// lookup component could be created.
		/// </summary>
		protected bool m_IsUpdate	=	true;

		/// <summary>
		/// Override to save components as state values
		/// </summary>
		protected override void SaveStateSettings(bool final)
		{
			SaveStateValue("_IsUpdate", m_IsUpdate);
			base.SaveStateSettings(final);
		}

		/// <summary>
		/// Override to retrieve components from state values
		/// </summary>
		protected override Result RetrieveStateSettings()
		{
			m_IsUpdate	=	(bool)GetStateValue("_IsUpdate");
			return base.RetrieveStateSettings ();
		}

		/// <summary>
		///		Cleans up state stored settings
		/// </summary>
		protected override void CleanUpStateSettings()
		{
			ClearStateValue("_IsUpdate");
			base.CleanUpStateSettings();
		}

		protected override Result SetDefaultValues()
		{
			Result result	=	base.SetDefaultValues();

			if (CompList != null)
			{
				IAllocation alloc	=	(IAllocation)NewComponent("Welririx.Budgeting.Allocation");
				if (alloc != null)
				{
					CompList.Add(alloc, m_ALLOC);
				}
			}

			return result;
		}

		public override Result InitView(object oComp)
		{
			Result result	=	Result.Success;
			IAllocation sourceComp, loadComp;

			if (oComp is IAllocation)
			{
				// This is the component SetDefaultValues registered. If it was never added,
				// InitView skips the copy and lookup and only opens the window.
				sourceComp	=	(IAllocation)CompList.GetByID(m_ALLOC);
				if (sourceComp != null)
				{
					result	=	sourceComp.CopyFrom((IComponent)oComp);
					loadComp	=	(IAllocation)NewComponent("Welririx.Budgeting.Allocation");
					if (loadComp != null)
					{
						loadComp.BudgetCategory.CategoryKey	=	sourceComp.BudgetCategory.CategoryKey;
						loadComp.OrganizationHeirarchy.OrganizationHeirarchyKey	=	sourceComp.OrganizationHeirarchy.OrganizationHeirarchyKey;
						result	+=	loadComp.LoadByID();
						if (result.IsSuccess	&&	!result.IsNoDataFound)
						{
							sourceComp.AllocationKey	=	loadComp.AllocationKey;
							// Taking the stored key and loading by it reloads sourceComp from the
							// saved record, so an existing allocation is edited as it is stored.
							result	=	sourceComp.LoadByKey();
							m_IsUpdate	=	true;
						}
						else if (result.IsSuccess	&&	result.IsNoDataFound)
						{	//	New item
							m_IsUpdate				=	false;
						}
						// These three fields are reset on every open, for new and existing
						// allocations alike: today's date, the current user as the one making the
						// change, and an empty reason.
						sourceComp.ChangedDateTime	=	ServerApplication.GetDateToday();
						sourceComp.Employee.EmployeeID	=	CurrentUser.Employee.EmployeeID;
						sourceComp.ReasonForChange		=	"";
					}
				}
			}

			string sTitle;
			sTitle	=	"SpecifyAllocation";
			LoadLocalString(ref sTitle, sTitle);
			// The modal window opens only when the lookup above did not fail.
			if (result.IsSuccess)
				result	=	OpenModalWindow(PagePath + "/AddAllocationChanges.aspx", 450, 425, sTitle);

			return result;
		}

		public Result OnSaveAllocation()
		{
			Result result	=	Result.Success;

			// Find the collection we want to save
			IAllocation allocation	=	(IAllocation)CompList.GetByID(m_ALLOC);
			if (allocation != null)
			{
				if (m_IsUpdate)
				{
					result	+=	allocation.UpdateAllocation();
				}
				else
				{
					result	+=	allocation.AddAllocation();
				}

				if (result.IsSuccess)
				{
					// The modal view closes only after a successful add or update, so on failure
					// it stays open.
					result	+=	CloseModalView(true);
				}
			}

			return result;
		}

	}
}
