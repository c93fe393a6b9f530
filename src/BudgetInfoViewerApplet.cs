/*
 * Drives a budget viewer window: it loads one budget by key, opens the viewer page, and fills its
 * tabs with an organization hierarchy tree, a category tree and grids of allocations, expenditures
 * and budget numbers. SetDefaultValues registers four business components in CompList under the ID
 * constants, and handlers fetch them by those IDs. InitialLoad(id) saves the client IDs of two
 * detail containers to state, and later swaps read those IDs to place the detail controls. Tree
 * context menus call the add, update, delete and access handlers with the node key. Add and update
 * go through modal windows and the Save methods, and deletes go through a confirm box that reads
 * the key back from state. Menu captions and the selected root and organization keys travel
 * between requests through SaveStateSettings and RetrieveStateSettings.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;

using Welririx.Core;
using Welririx.Core.AccessControl;
using Welririx.Core.Business;
using Welririx.Core.Data;
using Welririx.Core.Exceptions;

using Welririx._HBase.BusObj;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;
using Welririx.Resources;

namespace Welririx.Budgeting
{
	/// <summary>
	/// Key value 1 acts as a sentinel throughout: it marks the parent of the root organization, the
	/// owner of top-level categories, an unset selected organization and a missing allocation. Keys
	/// greater than 1 are treated as existing records.
	/// </summary>
	public class BudgetInfoViewerApplet : InfoViewerApplet
	{
		#region Constants
		/// <summary>
		/// IDs under which SetDefaultValues registers the components in CompList; every
		/// CompList.GetByID call in this class uses the same strings, so renaming one must be done
		/// in both places.
		/// </summary>
		protected const string m_BDGT = "Budget";
		protected const string m_ORG = "BudgetOrganization";
		protected const string m_CAT = "Category";
		protected const string m_ALLOC = "Allocation";
		#endregion

        public struct ResultCodesApplet
        {
            public static long ComponentIsNull;

			static ResultCodesApplet()
            {
            }

        }
		
		#region Overrides
		/// <summary>
		/// InitView opens this URL in the viewer window, and InitialLoad() compares the current
		/// page name against the same file name.
		/// </summary>
		protected override string PageUrl
		{
			get { return PagePath + "/BudgetInfoViewer.aspx"; }
		}
		#endregion

		#region MenuItems
		/// <summary>
		/// Starts at 1 and is replaced by LoadOrganizationTree when exactly one root organization
		/// exists; it is the fallback key whenever no organization tree node is selected, and it is
		/// persisted as _RootOrgNode.
		/// </summary>
		protected int m_RootOrgKey = 1;
		/// <summary>
		/// Lazily localized caption: an empty or null backing field means not yet loaded, so the
		/// resource key is written into the field and LoadLocalString replaces it by ref. Because
		/// the field is saved to state, later requests reuse the stored text without a lookup.
		/// </summary>
		protected string AddOrgMenuItem
		{
			get
			{
				if (m_AddOrgMenu != null && m_AddOrgMenu.Length > 0) return m_AddOrgMenu;
				m_AddOrgMenu = "AddSubOrg";
				LoadLocalString(ref m_AddOrgMenu, m_AddOrgMenu);
				return m_AddOrgMenu;
			}
		}
		protected string UpdOrgMenuItem
		{
			get
			{
				if (m_UpdOrgMenu != null && m_UpdOrgMenu.Length > 0) return m_UpdOrgMenu;
				m_UpdOrgMenu = "UpdSubOrg";
				LoadLocalString(ref m_UpdOrgMenu, m_UpdOrgMenu);
				return m_UpdOrgMenu;
			}
		}
		protected string DelOrgMenuItem
		{
			get
			{
				if (m_DelOrgMenu != null && m_DelOrgMenu.Length > 0) return m_DelOrgMenu;
				m_DelOrgMenu = "DelSubOrg";
				LoadLocalString(ref m_DelOrgMenu, m_DelOrgMenu);
				return m_DelOrgMenu;
			}
		}
		/// <summary>
		/// Backing fields for the organization menu captions; the empty string is the not-loaded
		/// marker the getters test for.
		/// </summary>
		protected string m_AddOrgMenu = "";
		protected string m_UpdOrgMenu = "";
		protected string m_DelOrgMenu = "";

		/// <summary>
		/// Caption for the change-access menu, which AddOrgNodeToTree adds only for users holding
		/// Budgeting_ChangeAccess; it follows the same empty-means-unloaded cache as the other
		/// captions.
		/// </summary>
		protected string AccessMenuItem
		{
			get
			{
				if (m_AccessMenuItem != null && m_AccessMenuItem.Length > 0) return m_AccessMenuItem;
				m_AccessMenuItem = "AccessMenuItem";
				LoadLocalString(ref m_AccessMenuItem, m_AccessMenuItem);
				return m_AccessMenuItem;
			}
		}
		protected string m_AccessMenuItem = "";
		#endregion

		#region MenuItems - Categories
		/// <summary>
		/// Category menu captions use the same cache pattern and appear only on category nodes
		/// built while bCanAdd is true.
		/// </summary>
		protected string AddCatMenuItem
		{
			get
			{
				if (m_AddCatMenu != null && m_AddCatMenu.Length > 0) return m_AddCatMenu;
				m_AddCatMenu = "AddSubCat";
				LoadLocalString(ref m_AddCatMenu, m_AddCatMenu);
				return m_AddCatMenu;
			}
		}
		protected string UpdCatMenuItem
		{
			get
			{
				if (m_UpdCatMenu != null && m_UpdCatMenu.Length > 0) return m_UpdCatMenu;
				m_UpdCatMenu = "UpdSubCat";
				LoadLocalString(ref m_UpdCatMenu, m_UpdCatMenu);
				return m_UpdCatMenu;
			}
		}
		protected string DelCatMenuItem
		{
			get
			{
				if (m_DelCatMenu != null && m_DelCatMenu.Length > 0) return m_DelCatMenu;
				m_DelCatMenu = "DelSubCat";
				LoadLocalString(ref m_DelCatMenu, m_DelCatMenu);
				return m_DelCatMenu;
			}
		}
		protected string m_AddCatMenu = "";
		protected string m_UpdCatMenu = "";
		protected string m_DelCatMenu = "";
		/// <summary>
		/// Organization whose categories and allocations the category tab shows; 1 means not yet
		/// chosen, and LoadCategoryTree then replaces it with m_RootOrgKey.
		/// </summary>
		protected int m_SelectedOrgNode = 1;

		#endregion

		#region Load and Save Page
		/// <summary>
		/// Each component is created by type name and added only when creation returns non-null, so
		/// a later GetByID may yield null; this is why every handler checks the fetched component
		/// before use.
		/// </summary>
		protected override Result SetDefaultValues()
		{
			Result result = base.SetDefaultValues();
			if (CompList != null)
			{
				IBudget oB = ((IBudget)NewComponent("Welririx.Budgeting.Budget"));
				if (oB != null) CompList.Add(oB, m_BDGT);

				IBudgetOrganization oBO = ((IBudgetOrganization)NewComponent("Welririx.Budgeting.BudgetOrganization"));
				if (oBO != null) CompList.Add(oBO, m_ORG);

				ICategory oCC = ((ICategory)NewComponent("Welririx.Budgeting.Category"));
				if (oCC != null) CompList.Add(oCC, m_CAT);

				IAllocation oAA = ((IAllocation)NewComponent("Welririx.Budgeting.Allocation"));
				if (oAA != null) CompList.Add(oAA, m_ALLOC);
			}
			return result;
		}

		/// <summary>
		/// Clears every state key this applet writes, including the container IDs from
		/// InitialLoad(id) and the pending delete keys that the delete handlers save directly,
		/// before the base cleanup runs.
		/// </summary>
		protected override void CleanUpStateSettings()
		{
			this.ClearStateValue("uccOrgInfoID");
			this.ClearStateValue("uccCatInfoID");
			this.ClearStateValue("_RootOrgNode");
            this.ClearStateValue("_AddOrgMenu");
            this.ClearStateValue("_UpdOrgMenu");
            this.ClearStateValue("_DelOrgMenu");
            this.ClearStateValue("_AddCatMenu");
            this.ClearStateValue("_UpdCatMenu");
            this.ClearStateValue("_DelCatMenu");
            this.ClearStateValue("_SelectedNodeOrg");
            this.ClearStateValue("_AccessMenuItem");
            this.ClearStateValue("_OrgNodeToDelete");
            this.ClearStateValue("_CatNodeToDelete");
            base.CleanUpStateSettings();
		}

        /// <summary>
        /// Writes the root key, the selected organization and the cached captions under the same
        /// keys RetrieveStateSettings reads; adding a persisted field needs an entry here, there
        /// and in CleanUpStateSettings.
        /// </summary>
        protected override void SaveStateSettings(bool final)
        {
			this.SaveStateValue("_RootOrgNode", m_RootOrgKey);
			this.SaveStateValue("_AddOrgMenu", m_AddOrgMenu);
			this.SaveStateValue("_UpdOrgMenu", m_UpdOrgMenu);
			this.SaveStateValue("_DelOrgMenu", m_DelOrgMenu);
			this.SaveStateValue("_AddCatMenu", m_AddCatMenu);
			this.SaveStateValue("_UpdCatMenu", m_UpdCatMenu);
			this.SaveStateValue("_DelCatMenu", m_DelCatMenu);
			this.SaveStateValue("_SelectedNodeOrg", m_SelectedOrgNode);
			this.SaveStateValue("_AccessMenuItem", m_AccessMenuItem);

			base.SaveStateSettings(final);
        }

        /// <summary>
        /// Restores the fields saved in SaveStateSettings key for key; integer keys go through
        /// Converter.CastToInt and caption keys through ToString.
        /// </summary>
        protected override Result RetrieveStateSettings()
        {
			m_RootOrgKey = Converter.CastToInt(this.GetStateValue("_RootOrgNode"));
			m_AddOrgMenu = GetStateValue("_AddOrgMenu").ToString();
			m_UpdOrgMenu = GetStateValue("_UpdOrgMenu").ToString();
			m_DelOrgMenu = GetStateValue("_DelOrgMenu").ToString();
			m_AddCatMenu = GetStateValue("_AddCatMenu").ToString();
			m_UpdCatMenu = GetStateValue("_UpdCatMenu").ToString();
			m_DelCatMenu = GetStateValue("_DelCatMenu").ToString();
			m_SelectedOrgNode = Converter.CastToInt(this.GetStateValue("_SelectedNodeOrg"));
			m_AccessMenuItem = GetStateValue("_AccessMenuItem").ToString();

            return base.RetrieveStateSettings();
        }

		/// <summary>
		/// The key is unboxed straight to int, so callers must pass an int. The budget component
		/// loads by that key, and the 800 by 636 viewer window opens only when the load succeeds.
		/// </summary>
		public override Result InitView(object key)
		{
			Result result = Result.Success;
			result = base.InitInfoViewer(key, m_BDGT);

			IBudget oB = ((IBudget)CompList.GetByID(m_BDGT));
			if (oB != null)
			{
				oB.BudgetDefinitionKey = (int)key;
				result = oB.LoadByKey();
				if (result.IsSuccess == true)
				{
					// goto first page
					result += this.OpenWindow(PageUrl, 800, 636);
				}
			}

			return result;
		}

		/// <summary>
		/// The base initial load runs only for the main viewer page, so the modal pages opened from
		/// this applet skip it.
		/// </summary>
		protected override Result InitialLoad()
		{
			Result result = Result.Success;

			if (Page.ViewPage == "BudgetInfoViewer.aspx")
				result = base.InitialLoad();
			
			return result;
		}

		/// <summary>
		/// Records the ClientID of each detail container before the base load, because
		/// LoadOrganizationTab, LoadCategoryTab, the SwapRule and OnShow handlers and
		/// ReturnFromAddAlloc all read uccOrgInfoID or uccCatInfoID to know where to swap detail
		/// controls.
		/// </summary>
		protected override Result InitialLoad(string id)
		{
			Result result = Result.Success;

			// save the current Org component before it is swapped out
			UserControlContainer oUcc = ((UserControlContainer)FindControl("uccOrgInfo"));
			if (oUcc != null)
			{
				this.SaveStateValue("uccOrgInfoID", oUcc.ClientID);				
			}

			// save the current Category component before it is swapped out
			UserControlContainer oUcc2 = ((UserControlContainer)FindControl("uccCategoryInfo"));
			if (oUcc2 != null)
			{
				this.SaveStateValue("uccCatInfoID", oUcc2.ClientID);				
			}
			
			result = base.InitialLoad(id);

			return result;
		}

		/// <summary>
		/// A non-blank value after a successful base step switches the budget tab set to the
		/// organization page, rebuilds the tree and grid, and sets PerformToWindow.
		/// </summary>
		public override Result InfoNextButtonClicked(object val, bool windowClosed)
		{
			Result result = Result.Success;
			result += base.InfoNextButtonClicked(val, windowClosed);
			if (result.IsSuccess && val != null && ! string.IsNullOrWhiteSpace(val.ToString()))
			{
				Page.AddCommand(new CmdSetCurrentTab("tpBudget", "Organizational Hierarchy"));
				result += LoadOrganizationTab();
				result += LoadOrgInfoGrid();
				PerformToWindow = true;
			}

			return result;
		}

		/// <summary>
		/// Mirrors InfoNextButtonClicked: the same non-blank value check gates the tab switch and
		/// the reload of the tree and grid.
		/// </summary>
		public override Result InfoPreviousButtonClicked(object val, bool windowClosed)
		{
			Result result = Result.Success;
			result += base.InfoPreviousButtonClicked(val, windowClosed);
			if (result.IsSuccess && val != null && ! string.IsNullOrWhiteSpace(val.ToString()))
			{
				Page.AddCommand(new CmdSetCurrentTab("tpBudget", "Organizational Hierarchy"));
				if (result.IsSuccess == true)
				{
					result += LoadOrganizationTab();
					result += LoadOrgInfoGrid();
				PerformToWindow = true;
				}
			}

			return result;
		}

		/// <summary>
		/// The tab has been changed, need to show the correct content.
		/// </summary>
		public Result SwapRule_Organization(params object[] keys)
		{
			// keys[0] is taken as the page to fill within the tab control named by
			// VContext.SourceID. Unlike LoadOrganizationTab, this path also fills the organization
			// grid after the tree.
			Result result = Result.Success;
			result = FillTab(VContext.SourceID, (string)keys[0], PagePath + "/BudgetViewer_Organization.ascx");
			if (result.IsSuccess == true)
			{
				// show the organizational information
				string sOrgInfoID = GetStateValue("uccOrgInfoID").ToString();
				result = SwapView(sOrgInfoID, PagePath + "/OrganizationDetails.ascx");
				result += LoadOrganizationTree();
				result += LoadOrgInfoGrid();
			}
			return result;
		}
		/// <summary>
		/// The tab has been changed, need to show the correct content.
		/// </summary>
		public Result SwapRule_Category(params object[] keys)
		{
			Result result = Result.Success;
			return result;
		}
		/// <summary>
		/// The tab has been changed, need to show the correct content.
		/// </summary>
		public Result SwapRule_Comments(params object[] keys)
		{
			Result result = Result.Success;
			// Fills the requested page with the comments control; no further loading follows.
			result = FillTab(VContext.SourceID, (string)keys[0], PagePath + "/BudgetViewer_Comments.ascx");
			return result;
		}

		/// <summary>
		/// Runs only when page validation passes. A start date later than the end date puts a
		/// localized message on ebStartDate and skips the update, while equal dates are accepted.
		/// In both of those cases the method returns Success unless UpdateBudget itself fails.
		/// </summary>
		public Result OnUpdateBudget()
		{
			Result result = Result.Success;

			bool bValid = true;
			if (ValidatePageControls())
			{
				IBudget oB = ((IBudget)CompList.GetByID(m_BDGT));
				if (oB != null)
				{
					if (oB.StartDate > oB.EndingDate)
					{
						string sKey = "InvalidDates";
						LoadLocalString(ref sKey, sKey);
						SetValidationMessage("ebStartDate", sKey);
						bValid = false;
					}
					if (bValid)
					{
						result = oB.UpdateBudget();
						if (result.IsSuccess == true)
						{
							result = Page.AddCommand(new CmdUpdateRecordSuccess());
						}
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Hands the current budget key to the duplicate applet with no return handler; the child
		/// call's result is not folded into the returned value.
		/// </summary>
		public Result OnDuplicateBudget()
		{
			Result result = Result.Success;

			IBudget oB = ((IBudget)CompList.GetByID(m_BDGT));
			if (oB != null)
			{
				CallChildApplet("Welririx.Budgeting.DuplicateBudgetApplet", null, new object[]{oB.BudgetDefinitionKey});
			}

			return result;
		}
		#endregion

		#region Organizational Hierarchy
		/// <summary>
		/// Builds the organization tree in two loads. The first asks for organizations whose parent
		/// key is 1. Only when exactly one comes back are its ID and key used for the root,
		/// otherwise the text stays "Organization" and m_RootOrgKey keeps its prior value. The
		/// second load fetches every organization of the budget, capped at MaximumUnPagedLookups,
		/// and links them under the root by parent key.
		/// </summary>
		private Result LoadOrganizationTree()
		{
			Result result = Result.Success;
			string sRoot = "Organization";
			IBudget oB = ((IBudget)CompList.GetByID(m_BDGT));
			if (oB != null)
			{
				Tree oT = (FindControl("trOrganization") as Tree);
				if (oT != null)
				{
					// get the data for the root node
					IBudgetOrganizationCollection oBOC1 = ((IBudgetOrganizationCollection)NewComponent("Welririx.Budgeting.BudgetOrganizationCollection"));
					oBOC1.BudgetDefinition = oB.BudgetDefinitionKey;
					oBOC1.ParentOrganization = 1;		// parent = null (the root doesn't have a parent it is the highest point)
					result = oBOC1.Load();
					if (result.IsSuccess && ! result.IsNoDataFound)
					{
						// there should only be 1 root for the organization (should not allow to add more)
						if (oBOC1.Count == 1)
						{
							sRoot = ((IBudgetOrganization)oBOC1[0]).OrganizationID;
							m_RootOrgKey = ((IBudgetOrganization)oBOC1[0]).OrganizationHeirarchyKey;
						}
					}

					// set the tree with the root
					oT.RootNode.ID = m_RootOrgKey.ToString();
					oT.RootNode.DisplayText = sRoot;
					oT.RootNode.IsSortedByText = true;
					if (CurrentUser.HasAccess(ProductAccess.Budgeting))
					{
						MenuCommand oMC = new MenuCommand(AddOrgMenuItem, "OnAddSubOrgNode");
						oMC.ServerRuleParameter = m_RootOrgKey.ToString();
						oT.RootNode.ContextMenu.Add(oMC);
					}

					// get the rest of the nodes
					IBudgetOrganizationCollection oBOC = ((IBudgetOrganizationCollection)NewComponent("Welririx.Budgeting.BudgetOrganizationCollection"));
					if (oBOC != null)
					{
						oBOC.BudgetDefinition = oB.BudgetDefinitionKey;
						// Organizations beyond this record cap are not loaded and so cannot appear
						// in the tree.
						oBOC.MaxRecords = ServerApplication.SysConfig.MaximumUnPagedLookups;
						result = oBOC.Load();
						if (result.IsSuccess && !result.IsNoDataFound)
						{
							result += AddOrgNodeToTree(m_RootOrgKey, oT.RootNode, oBOC);
						}
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Each call scans the whole collection for entries whose parent key equals ParentKey and
		/// recurses on each match. Example: with root 5, org A (key 7, parent 5) and org B (key 9,
		/// parent 7), the call for 5 adds A, then the call for 7 adds B under A, and the call for 9
		/// finds nothing and ends.
		/// </summary>
		private Result AddOrgNodeToTree(int ParentKey, TreeNodeWeb webParent, IBudgetOrganizationCollection oBOC)
		{
			Result result = Result.Success;
			for(int i=0; i < oBOC.Count; i++)
			{
				IBudgetOrganization oBO = ((IBudgetOrganization)oBOC[i]);
				if (oBO.ParentOrganization.OrganizationHeirarchyKey == ParentKey)
				{
					// The node ID is the hierarchy key as text; LoadOrgInfoGrid,
					// OnShowExpenditures and UserHasBudgetingAccess parse ActionNodeId back into
					// this key.
					TreeNodeWeb oTWN = new TreeNodeWeb(oBO.OrganizationHeirarchyKey.ToString(), oBO.OrganizationID);
					oTWN.IconUrl = "none";
					oTWN.IsInitiallyExpanded = false;
					oTWN.MightHaveChildren = false;
					oTWN.IsSortedByText = true;
					// Budgeting access adds the add, update and delete entries, and
					// Budgeting_ChangeAccess separately adds the access entry. Each entry's
					// ServerRuleParameter is the node key that arrives as NodeKey in the matching
					// handler.
					if (CurrentUser.HasAccess(ProductAccess.Budgeting))
					{
						MenuCommand oMC = new MenuCommand(AddOrgMenuItem, "OnAddSubOrgNode");
						oMC.ServerRuleParameter = oBO.OrganizationHeirarchyKey.ToString();
						oTWN.ContextMenu.Add(oMC);
						MenuCommand oMC2 = new MenuCommand(UpdOrgMenuItem, "OnUpdSubOrgNode");
						oMC2.ServerRuleParameter = oBO.OrganizationHeirarchyKey.ToString();
						oTWN.ContextMenu.Add(oMC2);
						MenuCommand oMC3 = new MenuCommand(DelOrgMenuItem, "OnDelSubOrgNode");
						oMC3.ServerRuleParameter = oBO.OrganizationHeirarchyKey.ToString();
						oTWN.ContextMenu.Add(oMC3);
					}
					if (CurrentUser.HasAccess(ProductAccess.Budgeting_ChangeAccess))
					{
						MenuCommand oMC = new MenuCommand(AccessMenuItem, "OnChangeAccessOrgNode");
						oMC.ServerRuleParameter = oBO.OrganizationHeirarchyKey.ToString();
						oTWN.ContextMenu.Add(oMC);
					}
					webParent.Children.Add(oTWN);
					// The child's result is combined into this level's result, so a failure deep
					// in the tree also stops the loops of every ancestor call.
					result += AddOrgNodeToTree(oBO.OrganizationHeirarchyKey, oTWN, oBOC);
					// if there is a breaking result then break out of the for loop
					if (! result.IsSuccess) break;
				}
			}
			return result;
		}

		/// <summary>
		/// Prepares the shared organization component for the AddSubOrganization modal: it is
		/// cleared, then given the parent and budget keys, and its own key is left unset.
		/// SaveSubOrgNode then takes the add path, since it updates only when the key is greater
		/// than 1.
		/// </summary>
		public Result OnAddSubOrgNode(object NodeKey)
		{
			Result result = Result.Success;

			IBudget oB = ((IBudget)CompList.GetByID(m_BDGT));
			IBudgetOrganization oBO = ((IBudgetOrganization)CompList.GetByID(m_ORG));
			if (oBO != null && oB != null)
			{
				// clear the current component
				oBO.Clear();
				// need the key to the parent (for adding a new node)
				oBO.ParentOrganization.OrganizationHeirarchyKey = Converter.CastToInt(NodeKey);
				// need the key to the budget header
				oBO.BudgetDefinition.BudgetDefinitionKey = oB.BudgetDefinitionKey;
				// open the organization details page
				OpenModalWindow(PagePath + "/AddSubOrganization.aspx", 450, 236, "Add Organization");
			}

			return result;
		}

		/// <summary>
		/// Loads the chosen organization into the shared component so the modal shows its values
		/// and SaveSubOrgNode sees a key above 1 and updates. The modal opens whatever the load
		/// result, and that result is returned.
		/// </summary>
		public Result OnUpdSubOrgNode(object NodeKey)
		{
			Result result = Result.Success;

			IBudget oB = ((IBudget)CompList.GetByID(m_BDGT));
			IBudgetOrganization oBO = ((IBudgetOrganization)CompList.GetByID(m_ORG));
			if (oBO != null && oB != null)
			{
				// clear the current component
				oBO.Clear();
				// need the key of the node to update
				oBO.OrganizationHeirarchyKey = Converter.CastToInt(NodeKey);
				result = oBO.LoadByKey();

				// open the organization details page
				OpenModalWindow(PagePath + "/AddSubOrganization.aspx", 450, 236, "Update Organization");
			}

			return result;
		}

		/// <summary>
		/// ConfirmDeleteOrgNode receives only the button values, so the node key is carried to it
		/// through the _OrgNodeToDelete state entry; Yes is passed as the default button.
		/// </summary>
		public Result OnDelSubOrgNode(object NodeKey)
		{
			Result result = Result.Success;

			// store the NodeKey
			this.SaveStateValue("_OrgNodeToDelete", NodeKey);
			string sTitle = "ConfirmDeleteOrg";
			LoadLocalString(ref sTitle, sTitle);
			result = OpenMessageBox(sTitle, CmdShowMessageBox.MessageBoxType.YesCancel, new EventDelegate(ConfirmDeleteOrgNode), CmdShowMessageBox.MessageBoxButton.Yes);
			return result;
		}
		/// <summary>
		/// Acts only when the first value's text equals the Yes button's name, so Cancel or an
		/// empty array deletes nothing. A fresh component loads and deletes the organization,
		/// leaving the shared m_ORG component untouched, and the tab is rebuilt only after a
		/// successful delete.
		/// </summary>
		public Result ConfirmDeleteOrgNode(params object[] vals)
		{
			Result result = Result.Success;

			if (vals.Length > 0 && vals[0].ToString() == CmdShowMessageBox.MessageBoxButton.Yes.ToString())
			{
				int iKey = Converter.CastToInt(GetStateValue("_OrgNodeToDelete"));
				IBudgetOrganization oBO = ((IBudgetOrganization)NewComponent("Welririx.Budgeting.BudgetOrganization"));
				if (oBO != null)
				{
					oBO.OrganizationHeirarchyKey = iKey;
					result = oBO.LoadByKey();

					if (result.IsSuccess && ! result.IsNoDataFound)
					{
						result += oBO.DeleteOrganization();
						if (result.IsSuccess)
						{
							result += LoadOrganizationTab();
						}
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Before saving, looks for another organization with the same budget, parent and
		/// OrganizationID. For an update (key above 1), the record's own key is excluded with
		/// NotEquals, so keeping an unchanged name does not count as a clash. Only a successful
		/// lookup with no data saves; any other outcome shows OrgAlreadyExists. Example: renaming
		/// key 12 under parent 5 to a name that sibling 14 already has finds 14 and stops.
		/// </summary>
		public Result SaveSubOrgNode()
		{
			Result result = Result.Success;

			IBudgetOrganization oBO = ((IBudgetOrganization)CompList.GetByID(m_ORG));
			if (oBO != null)
			{
				IBudgetOrganization oTempBO = NewComponent("Welririx.Budgeting.BudgetOrganization", CurrentUser) as IBudgetOrganization;
				if (oTempBO != null)
				{
					// check to make sure that there is now org by the same name already from the parent
					DBOperativeCollection DBOColl = new DBOperativeCollection();
					DBOColl.Add(new IDOperativeByCommonID("Budgeting", "BudgetOrganization.ParentOrganization", ComparisonOperator.Equals, oBO.ParentOrganization.OrganizationHeirarchyKey));
					DBOColl.Add(new IDOperativeByCommonID("Budgeting", "BudgetOrganization.BudgetDefinition", ComparisonOperator.Equals, oBO.BudgetDefinition.BudgetDefinitionKey));
					DBOColl.Add(new IDOperativeByCommonID("Budgeting", "BudgetOrganization.OrganizationID", ComparisonOperator.Equals, oBO.OrganizationID));
					if (oBO.OrganizationHeirarchyKey > 1)
						DBOColl.Add(new IDOperativeByCommonID("Budgeting", "BudgetOrganization.OrganizationHeirarchyKey", ComparisonOperator.NotEquals, oBO.OrganizationHeirarchyKey));

					result += oTempBO.Load(DBOColl);
					if (result.IsSuccess && result.IsNoDataFound)
					{
						if (oBO.OrganizationHeirarchyKey > 1)
						{
							result += oBO.UpdateBudgetOrg();
						}
						else
						{
							// add new
							result += oBO.AddBudgetOrg();
						}
						if (result.IsSuccess == true)
						{
							// close the organization details page
							CloseModalView("LoadOrganizationTab");
						}
					}
					else
					{
						string sTitle = "OrgAlreadyExists";
						LoadLocalString(ref sTitle, sTitle);
						OpenMessageBox(sTitle);
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Swaps the tab content out with the Organization data.
		/// The rules:
		///		Populates the tree for all organizational units setup for this budget definition
		///		Shows the OrganizationDetails control
		/// </summary>
		public Result LoadOrganizationTab()
		{
			// Unlike SwapRule_Organization, this targets the fixed tpBudget/tpgOrganization page
			// and rebuilds only the tree, not the grid; deletes, navigation and modal close reuse
			// it.
			Result result = Result.Success;
			result = FillTab("tpBudget", "tpgOrganization", PagePath + "/BudgetViewer_Organization.ascx");
			if (result.IsSuccess == true)
			{
				// show the organizational information
				string sOrgInfoID = GetStateValue("uccOrgInfoID").ToString();
				result = SwapView(sOrgInfoID, PagePath + "/OrganizationDetails.ascx");
				result += LoadOrganizationTree();
			}
			return result;
		}

		/// <summary>
		/// Re-places the organization details control and refreshes its grid without rebuilding the
		/// tree, so the current tree selection drives the grid.
		/// </summary>
		public Result OnShowOrgDetails()
		{
			Result result = Result.Success;
			// show the organizational information
			string sOrgInfoID = GetStateValue("uccOrgInfoID").ToString();
			result = SwapView(sOrgInfoID, PagePath + "/OrganizationDetails.ascx");
			if (result.IsSuccess == true)
			{
				result += LoadOrgInfoGrid();
			}
			return result;
		}

		/// <summary>
		/// Fills gOrgInfo with one row per category of the selected organization's budget
		/// definition: its allocation for that organization, its expenditures, the amount
		/// available, its child allocations, description, path and key. Without view access nothing
		/// is added; if the organization fails to load, the grid still receives the empty table.
		/// </summary>
		private Result LoadOrgInfoGrid()
		{
			Result result = Result.Success;
			if (UserHasViewAccess())
			{
				IBudgetOrganization oBO = (IBudgetOrganization)NewComponent("Welririx.Budgeting.BudgetOrganization");
				Grid oG = (Grid)FindControl(GetDecoratedName("gOrgInfo"));
				if (oBO != null && oG != null)
				{
					DataTable dt = new DataTable();
					// add column definitions
					dt.Columns.Add("gcCategory", typeof(string));
					dt.Columns.Add("gcAllocation", typeof(decimal));
					dt.Columns.Add("gcExpenditures", typeof(decimal));
					dt.Columns.Add("gcAvailable", typeof(decimal));
					dt.Columns.Add("gcChildAlloc", typeof(decimal));
					dt.Columns.Add("gcDescription", typeof(string));
					dt.Columns.Add("gcPath", typeof(string));
					dt.Columns.Add("gcPrimaryKey", typeof(int));

					//determine the node selected (if any)
					int iKey = m_RootOrgKey;
					// A missing selection, "Root" or an empty node ID all mean the root
					// organization; any other ID is parsed as a hierarchy key.
					TreeSelectionState oVal = GetControlValueContaining("trOrganization") as TreeSelectionState;
					if (oVal != null)
					{
						string sKey = oVal.ActionNodeId;
						if (sKey == "Root" || sKey == "")
							iKey = m_RootOrgKey;
						else
							iKey = Converter.CastToInt(sKey);
					}
					//load the information for that node
					oBO.OrganizationHeirarchyKey = iKey;
					result = oBO.LoadByKey();
					if (result.IsSuccess)
					{
						// The organization ID is prefixed to whatever title the grid already
						// holds.
						oG.Title = oBO.OrganizationID + " " + oG.Title;

						// load the categories,allocations,and expenditures for that node and them into the grid
						IAllocation oAT = (IAllocation)NewComponent("Welririx.Budgeting.Allocation");
						foreach (ICategory C in oBO.BudgetDefinition.Categories)
						{
							oAT.Clear();
							oAT.BudgetCategory.CategoryKey = C.CategoryKey;
							oAT.OrganizationHeirarchy.OrganizationHeirarchyKey = iKey;
							result += oAT.LoadByID();
							// Rows are added only while the accumulated result is successful, so
							// after a failed allocation lookup the remaining categories may
							// produce no rows.
							if (result.IsSuccess)
							{
								decimal dExps = NullDefault.DecimalDefault;
								decimal dChildAlloc = NullDefault.DecimalDefault;
								// An allocation key of 1 or less means no allocation exists for
								// this category and organization, and expenditures and child
								// allocations stay at NullDefault.DecimalDefault.
								if (oAT.AllocationKey > 1)
								{
									result += oAT.GetExpenditures(ref dExps);
									result += oAT.GetChildAllocations(ref dChildAlloc);
								}
								// The by-ref string starts as "Path", and whatever GetCategoryPath
								// leaves in it fills the gcPath column.
								string CatPath = "Path";
								result += C.GetCategoryPath(ref CatPath);
								// Available is allocation minus expenditures; for example, an
								// allocation of 1000 with 250 spent gives 750.
								dt.Rows.Add(
									new object[]{
										C.CategoryID,
										oAT.AllocationAmount,
										dExps,
										oAT.AllocationAmount - dExps,
										dChildAlloc,
										C.Description,
										CatPath,
										C.CategoryKey
									}
								);
							}
						}
					}

					// put the org category data in the grid
					oG.AddData(dt, false);

				}
			}
			return result;
		}

		#endregion

		#region Category
		/// <summary>
		/// Category counterpart of LoadOrganizationTab: it fills the fixed category page, swaps
		/// CategoryDetails into the saved container and rebuilds the category tree.
		/// </summary>
		public Result LoadCategoryTab()
		{
			Result result = Result.Success;
			result = FillTab("tpBudget", "tpgCategory", PagePath + "/BudgetViewer_Category.ascx");
			if (result.IsSuccess == true)
			{
				// show the category information
				string sCatInfoID = GetStateValue("uccCatInfoID").ToString();
				result = SwapView(sCatInfoID, PagePath + "/CategoryDetails.ascx");
				result += LoadCategoryTree();
			}
			return result;
		}

		/// <summary>
		/// Reads the organization tree selection, not the category tree, to set m_SelectedOrgNode,
		/// then reloads the category tab. Without selection state nothing changes;
		/// ConfirmDeleteCatNode reuses this method for its refresh.
		/// </summary>
		public Result OnSelectCategoryTree()
		{
			Result result = Result.Success;
			TreeSelectionState oVal = GetControlValueContaining("trOrganization") as TreeSelectionState;
			if (oVal != null)
			{
				string sKey = oVal.ActionNodeId;
				if (sKey == "Root" || sKey == "")
					m_SelectedOrgNode = m_RootOrgKey;
				else
					m_SelectedOrgNode = Converter.CastToInt(sKey);

				result += LoadCategoryTab();
			}

			return result;
		}

		/// <summary>
		/// Builds the category tree for the selected organization through client commands: it
		/// resets the tree, adds a "Root" node labeled with the organization ID, then attaches
		/// categories by owning key starting from 1. Category add, update and delete menus are
		/// offered only when the selected organization is the root.
		/// </summary>
		private Result LoadCategoryTree()
		{
			Result result = Result.Success;
			bool bCanAdd = false;

			IBudget oB = ((IBudget)CompList.GetByID(m_BDGT));
			if (oB != null)
			{
				Tree oT = (FindControl("trCategory") as Tree);
				if (oT != null)
				{
					// A selected key of 1 is the unset marker and is replaced by the root key, so
					// bCanAdd then becomes true.
					if (m_SelectedOrgNode == 1)
						m_SelectedOrgNode = m_RootOrgKey;
					if (m_SelectedOrgNode == m_RootOrgKey)
						bCanAdd = true;

					// get the organization so a root node is selected
					IBudgetOrganization oBO = (IBudgetOrganization)NewComponent("Welririx.Budgeting.BudgetOrganization");
					if (oBO != null)
					{
						oBO.OrganizationHeirarchyKey = m_SelectedOrgNode;
						result = oBO.LoadByKey();
					}

					//clear the current tree
					this.Page.AddCommand(new CmdResetNode(oT.ClientID, "Root"));

					// The node ID is always "Root", which the category handlers treat as no
					// category chosen.
					TreeNodeWeb oTWN = new TreeNodeWeb("Root", oBO.OrganizationID);

					if (result.IsSuccess && !result.IsNoDataFound)
					{
						oTWN.MightHaveChildren = false;

						// add to the tree
						this.Page.AddCommand(new CmdAddTreeNode(oT.ClientID, "Root", oTWN));
						oTWN.IsSortedByText = true;
						this.Page.AddCommand(new CmdTreeResetStateChangeList(oT.ClientID));
						oT.ShowRootNode = false;

						if (bCanAdd && CurrentUser.HasAccess(ProductAccess.Budgeting))
						{
							MenuCommand oMC = new MenuCommand(AddCatMenuItem, "OnAddSubCatNode");
							// The menu parameter is 1, so categories added from the root node get
							// owning key 1 and appear at the top level on the next build.
							oMC.ServerRuleParameter = 1.ToString();
							oTWN.ContextMenu.Add(oMC);
						}
					}

					// get the data for the root node
					ICategoryCollection oCats = ((ICategoryCollection)NewComponent("Welririx.Budgeting.CategoryCollection"));
					if (oCats != null)
					{
						oCats.BudgetDefinition = oB.BudgetDefinitionKey;
						oCats.MaxRecords = ServerApplication.SysConfig.MaximumUnPagedLookups;
						// Categories load per budget definition and are capped at
						// MaximumUnPagedLookups, so the tree shows the same categories for every
						// organization and only the menus differ.
						result = oCats.Load();
						if (result.IsSuccess && !result.IsNoDataFound)
						{
							result += AddCatNodeToTree(1, oTWN, oCats, bCanAdd);
						}
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Same parent-key recursion as AddOrgNodeToTree, keyed on OwningCategory. bCanAdd is
		/// passed down unchanged, so either every category node gets menus or none does.
		/// </summary>
		private Result AddCatNodeToTree(int ParentKey, TreeNodeWeb webParent, ICategoryCollection oCats, bool bCanAdd)
		{
			Result result = Result.Success;
			for(int i=0; i < oCats.Count; i++)
			{
				ICategory oCat = ((ICategory)oCats[i]);
				if (oCat.OwningCategory.CategoryKey == ParentKey)
				{
					TreeNodeWeb oTWN = new TreeNodeWeb(oCat.CategoryKey.ToString(), oCat.CategoryID);
					oTWN.IconUrl = "none";
					oTWN.IsInitiallyExpanded = false;
					oTWN.MightHaveChildren = false;
					oTWN.IsSortedByText = true;
					if (bCanAdd && CurrentUser.HasAccess(ProductAccess.Budgeting))
					{
						MenuCommand oMC = new MenuCommand(AddCatMenuItem, "OnAddSubCatNode");
						oMC.ServerRuleParameter = oCat.CategoryKey.ToString();
						oTWN.ContextMenu.Add(oMC);
						MenuCommand oMC2 = new MenuCommand(UpdCatMenuItem, "OnUpdSubCatNode");
						oMC2.ServerRuleParameter = oCat.CategoryKey.ToString();
						oTWN.ContextMenu.Add(oMC2);
						MenuCommand oMC3 = new MenuCommand(DelCatMenuItem, "OnDelSubCatNode");
						oMC3.ServerRuleParameter = oCat.CategoryKey.ToString();
						oTWN.ContextMenu.Add(oMC3);
					}
					webParent.Children.Add(oTWN);
					result += AddCatNodeToTree(oCat.CategoryKey, oTWN, oCats, bCanAdd);
					// if there is a breaking result then break out of the for loop
					if (! result.IsSuccess) break;
				}
			}
			return result;
		}

		/// <summary>
		/// Prepares the shared category component for the AddSubCategory modal: it is cleared, then
		/// given the budget key and the owning category key, and its own key is left unset, which
		/// steers SaveSubCatNode to the add path. The localized title and modal results are
		/// accumulated into the return value.
		/// </summary>
		public Result OnAddSubCatNode(object NodeKey)
		{
			Result result = Result.Success;

			IBudget oB = ((IBudget)CompList.GetByID(m_BDGT));
			ICategory oC = ((ICategory)CompList.GetByID(m_CAT));
			if (oC != null && oB != null)
			{
				// clear the current component
				oC.Clear();
				// need the key to the budget header
				oC.BudgetDefinition.BudgetDefinitionKey = oB.BudgetDefinitionKey;
				// need the key to the parent (for adding a new node)
				oC.OwningCategory.CategoryKey = Converter.CastToInt(NodeKey);
				// open the category details page
				string sMTitle = "AddSubCat";
				result += LoadLocalString(ref sMTitle, sMTitle);
				result += OpenModalWindow(PagePath + "/AddSubCategory.aspx", 450, 236, sMTitle);
			}

			return result;
		}

		/// <summary>
		/// Loads the chosen category into the shared component so the modal shows its values and
		/// SaveSubCatNode updates it. The modal opens regardless of the load result, which is the
		/// value returned.
		/// </summary>
		public Result OnUpdSubCatNode(object NodeKey)
		{
			Result result = Result.Success;

			IBudget oB = ((IBudget)CompList.GetByID(m_BDGT));
			ICategory oC = ((ICategory)CompList.GetByID(m_CAT));
			if (oC != null && oB != null)
			{
				// clear the current component
				oC.Clear();
				// need the key of the node to update
				oC.CategoryKey = Converter.CastToInt(NodeKey);
				result = oC.LoadByKey();

				// open the category details page
				OpenModalWindow(PagePath + "/AddSubCategory.aspx", 450, 236, LoadLocalString("UpdSubCat"));
			}

			return result;
		}

		/// <summary>
		/// As with organizations, the key travels to ConfirmDeleteCatNode through state because the
		/// confirm callback receives only button values.
		/// </summary>
		public Result OnDelSubCatNode(object NodeKey)
		{
			Result result = Result.Success;

			// store the NodeKey
			this.SaveStateValue("_CatNodeToDelete", NodeKey);
			string sTitle = "ConfirmDeleteCat";
			LoadLocalString(ref sTitle, sTitle);
			result = OpenMessageBox(sTitle, CmdShowMessageBox.MessageBoxType.YesCancel, new EventDelegate(ConfirmDeleteCatNode), CmdShowMessageBox.MessageBoxButton.Yes);
			return result;
		}

		/// <summary>
		/// Deletes through a fresh component only on a Yes answer and a found category. The refresh
		/// goes through OnSelectCategoryTree, which rebuilds only when organization tree selection
		/// state is available.
		/// </summary>
		public Result ConfirmDeleteCatNode(params object[] vals)
		{
			Result result = Result.Success;

			if (vals.Length > 0 && vals[0].ToString() == CmdShowMessageBox.MessageBoxButton.Yes.ToString())
			{
				int iKey = Converter.CastToInt(GetStateValue("_CatNodeToDelete"));
				ICategory oC = ((ICategory)NewComponent("Welririx.Budgeting.Category"));
				if (oC != null)
				{
					oC.CategoryKey = iKey;
					result = oC.LoadByKey();

					if (result.IsSuccess && ! result.IsNoDataFound)
					{
						result += oC.DeleteCategory();
						if (result.IsSuccess)
						{
							result += OnSelectCategoryTree();
						}
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Chooses update when CategoryKey is above 1 and add otherwise; unlike SaveSubOrgNode, no
		/// duplicate-name lookup runs first.
		/// </summary>
		public Result SaveSubCatNode()
		{
			Result result = Result.Success;

			ICategory oC = ((ICategory)CompList.GetByID(m_CAT));
			if (oC != null)
			{
				if (oC.CategoryKey > 1)
				{
					result += oC.UpdateCategory();
				}
				else
				{
					result += oC.AddCategory();
				}
				if (result.IsSuccess == true)
				{
					// close the category details page
					CloseModalView("LoadCategoryTab");
				}
			}

			return result;
		}

		/// <summary>
		/// Re-places the category details control and reloads the budget number grid and allocation
		/// fields for the current category selection.
		/// </summary>
		public Result OnShowCategoryDetails()
		{
			Result result = Result.Success;
			// show the category information
			string sCatInfoID = GetStateValue("uccCatInfoID").ToString();
			result = SwapView(sCatInfoID, PagePath + "/CategoryDetails.ascx");
			if (result.IsSuccess == true)
			{
				result += LoadBudgetInfoGrid();
			}
			return result;
		}

		/// <summary>
		/// Resolves the selected category and m_SelectedOrgNode to an allocation key. When that key
		/// is above 1, it fills the amount boxes and lists the allocation's budget number links in
		/// gBudgetNumbers. Independently, it disables the history label without view access, and
		/// the allocation and budget labels without change access.
		/// </summary>
		private Result LoadBudgetInfoGrid()
		{
			Result result = Result.Success;
			if (UserHasViewAccess())
			{
				Grid oG = (Grid)FindControl(GetDecoratedName("gBudgetNumbers"));
				if (oG != null)
				{
					DataTable dt = new DataTable();
					// add column definitions
					dt.Columns.Add("gcKey", typeof(int));
					dt.Columns.Add("gcNumber", typeof(string));
					dt.Columns.Add("gcPrimary", typeof(bool));

					//determine the node selected (if any)
					int iKey = 1;
					TreeSelectionState oVal = GetControlValueContaining("trCategory") as TreeSelectionState;
					if (oVal != null)
					{
						IAllocation oAlloc = ((IAllocation)NewComponent("Welririx.Budgeting.Allocation"));
						if (oAlloc != null)
						{
							string sKey = oVal.ActionNodeId;
							if (sKey == "Root" || sKey == "")
								iKey = 1;
							else
							{
								//load the information for that node
								oAlloc.BudgetCategory.CategoryKey = Converter.CastToInt(sKey);
								oAlloc.OrganizationHeirarchy.OrganizationHeirarchyKey = m_SelectedOrgNode;
								result += oAlloc.LoadByID();
								iKey = oAlloc.AllocationKey;
							}
							if (iKey > 1)
							{
								// preload some of the information
								result += GetAllocationAmounts(oAlloc);
							}
						}
					}
					//load the information for that node
					if (iKey > 1)
					{
						ICategoryBudgetLinkCollection oCBLC = (ICategoryBudgetLinkCollection)NewComponent("Welririx.Budgeting.CategoryBudgetLinkCollection");
						if (oCBLC != null)
						{
							oCBLC.Allocation = iKey;
							result += oCBLC.Load();
							foreach (ICategoryBudgetLink oCBL in oCBLC)
							{
								bool bPrim = false;
								// A link is flagged primary when its source allocation is the
								// allocation being shown; links sourced elsewhere appear
								// unflagged.
								if (oCBL.SourceAllocation.AllocationKey == iKey)
									bPrim = true;
								dt.Rows.Add(
									new object[]{
										oCBL.ExpenditureNumberKey,
										oCBL.BudgetNumber.Code,
										bPrim
									}
								);
							}
						}
					}

					// put the budget number data in the grid
					oG.AddData(dt, false);
				}
			}
			else
			{
				// disable the clicking on this label
				Label oLabel = ((Label)FindControl("lbHistory"));
				if (oLabel != null)
				{
					oLabel.InfoViewerEnabled = false;
				}
			}
			if (!UserHasChangeAccess())
			{
				// disable the clicking on these labels
				Label oLabel = ((Label)FindControl("lbAlloc"));
				if (oLabel != null)
				{
					oLabel.InfoViewerEnabled = false;
				}
				Label oLabel2 = ((Label)FindControl("lbBudget"));
				if (oLabel2 != null)
				{
					oLabel2.InfoViewerEnabled = false;
				}
			}

			return result;
		}

		/// <summary>
		/// Fills the four amount boxes, skipping any that are not found. Available is computed from
		/// the local values rather than the boxes, so a missing amount or expenditure box leaves
		/// that operand at NullDefault.DecimalDefault. Example: amount 500 and expenditures 120
		/// show 380. The expenditure call's result replaces the running result, and the child
		/// allocation result is added to it.
		/// </summary>
		public Result GetAllocationAmounts(IAllocation oAlloc)
		{
			Result result = Result.Success;

			decimal dBudgAmt = NullDefault.DecimalDefault;
			decimal dExps = NullDefault.DecimalDefault;
			decimal dAvail = NullDefault.DecimalDefault;
			decimal dChildAlloc = NullDefault.DecimalDefault;

			EditBox oEb = (EditBox)FindControl("ebAllocAmount");
			if (oEb != null)
			{
				dBudgAmt = oAlloc.AllocationAmount;
				oEb.Text = dBudgAmt.ToString();
			}
			EditBox oEb2 = (EditBox)FindControl("ebExpend");
			if (oEb2 != null)
			{
				result = oAlloc.GetExpenditures(ref dExps);
				oEb2.Text = dExps.ToString();
			}
			EditBox oEb3 = (EditBox)FindControl("ebAvailable");
			if (oEb3 != null)
			{
				dAvail = dBudgAmt - dExps;
				oEb3.Text = dAvail.ToString();
			}
			EditBox oEb4 = (EditBox)FindControl("ebChildAlloc");
			if (oEb4 != null)
			{
				result += oAlloc.GetChildAllocations(ref dChildAlloc);
				oEb4.Text = dChildAlloc.ToString();
			}

			return result;
		}

		/// <summary>
		/// Needs a real category node selected; otherwise a SelectCategory message is shown. The
		/// shared allocation component is cleared and keyed by category, selected organization and
		/// budget, then passed to the child applet, whose return lands in ReturnFromAddAlloc.
		/// </summary>
		public Result OnSpecifyAllocation()
		{
			Result result = Result.Success;

			TreeSelectionState oVal = GetControlValueContaining("trCategory") as TreeSelectionState;
			if (oVal != null)
			{
				string sKey = oVal.ActionNodeId;
				if (sKey == "Root" || sKey == "")
				{
					string sTitle = "SelectCategory";
					LoadLocalString(ref sTitle, sTitle);
					OpenMessageBox(sTitle);
				}
				else
				{
					int iKey = Converter.CastToInt(sKey);
					IAllocation oAlloc = ((IAllocation)CompList.GetByID(m_ALLOC));
					IBudget oB = ((IBudget)CompList.GetByID(m_BDGT));
					if (oAlloc != null && oB != null)
					{
						oAlloc.Clear();
						oAlloc.BudgetCategory.CategoryKey = iKey;
						oAlloc.OrganizationHeirarchy.OrganizationHeirarchyKey = m_SelectedOrgNode;
						oAlloc.BudgetDefinition.BudgetDefinitionKey = oB.BudgetDefinitionKey;
						result = result + CallChildApplet("Welririx.Budgeting.AddAllocationChangesApplet", new EventDelegate(ReturnFromAddAlloc), new object[]{oAlloc});
					}
				}
			}
			return result;
		}

		/// <summary>
		/// The returned arguments are not read; it only re-places the details control and reloads
		/// the grid so changed amounts and links show.
		/// </summary>
		public Result ReturnFromAddAlloc(params object[] args)
		{
			Result result = Result.Success;

			// show the category information
			string sCatInfoID = GetStateValue("uccCatInfoID").ToString();
			result = SwapView(sCatInfoID, PagePath + "/CategoryDetails.ascx");
			if (result.IsSuccess)
			{
				result += LoadBudgetInfoGrid();
			}

			return result;
		}

		/// <summary>
		/// Passes the category key, budget key and selected organization key in that order, and
		/// reuses ReturnFromAddAlloc to refresh the details when the child returns.
		/// </summary>
		public Result OnSpecifyBudgetNum()
		{
			Result result = Result.Success;

			TreeSelectionState oVal = GetControlValueContaining("trCategory") as TreeSelectionState;
			if (oVal != null)
			{
				string sKey = oVal.ActionNodeId;
				if (sKey == "Root" || sKey == "")
				{
					string sTitle = "SelectCategory";
					LoadLocalString(ref sTitle, sTitle);
					OpenMessageBox(sTitle);
				}
				else
				{
					IBudget oB = ((IBudget)CompList.GetByID(m_BDGT));
					if (oB != null)
					{
						int iCat = Converter.CastToInt(sKey);
						result = result + CallChildApplet("Welririx.Budgeting.AddBudgetNumberChangesApplet", new EventDelegate(ReturnFromAddAlloc), new object[]{iCat, oB.BudgetDefinitionKey, m_SelectedOrgNode});
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Looks up the allocation for the selected category and m_SelectedOrgNode and passes its
		/// key to the history applet only when the lookup succeeds.
		/// </summary>
		public Result OnViewAllocHistory()
		{
			Result result = Result.Success;

			TreeSelectionState oVal = GetControlValueContaining("trCategory") as TreeSelectionState;
			if (oVal != null)
			{
				string sKey = oVal.ActionNodeId;
				if (sKey == "Root" || sKey == "")
				{
					string sTitle = "SelectCategory";
					LoadLocalString(ref sTitle, sTitle);
					OpenMessageBox(sTitle);
				}
				else
				{
					IBudget oBudg = (IBudget)CompList.GetByID(m_BDGT);
					if (oBudg != null)
					{
						IAllocation oAlloc = ((IAllocation)NewComponent("Welririx.Budgeting.Allocation"));
						if (oAlloc != null)
						{
							//load the information for that node
							oAlloc.BudgetCategory.CategoryKey = Converter.CastToInt(sKey);
							oAlloc.OrganizationHeirarchy.OrganizationHeirarchyKey = m_SelectedOrgNode;
							result = oAlloc.LoadByID();
							if (result.IsSuccess)
							{
								result += CallChildApplet("Welririx.Budgeting.ShowAllocationHistoryApplet", null, new object[]{oAlloc.AllocationKey});
							}
						}
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Unlike the category tab handlers, this reads the organization from the organization tree
		/// selection, falling back to the root key, and pairs it with the caller's category key.
		/// The expenditures applet opens only when an allocation is found.
		/// </summary>
		public Result OnShowExpenditures(object CatKey)
		{
			Result result = Result.Success;

			int iKey = m_RootOrgKey;
			TreeSelectionState oVal = GetControlValueContaining("trOrganization") as TreeSelectionState;
			if (oVal != null)
			{
				string sKey = oVal.ActionNodeId;
				if (sKey == "Root" || sKey == "")
					iKey = m_RootOrgKey;
				else
					iKey = Converter.CastToInt(sKey);
			}
			// load the allocation
			IAllocation oAlloc = ((IAllocation)NewComponent("Welririx.Budgeting.Allocation"));
			oAlloc.BudgetCategory.CategoryKey = Converter.CastToInt(CatKey);
			oAlloc.OrganizationHeirarchy.OrganizationHeirarchyKey = iKey;
			result += oAlloc.LoadByID();
			if (result.IsSuccess && ! result.IsNoDataFound)
			{
					result += CallChildApplet("Welririx.Budgeting.ShowExpendituresApplet", null, new object[]{oAlloc.AllocationKey});                    
			}
			return result;
		}

		/// <summary>
		/// The node key is converted to int before being handed to the access applet;
		/// ReturnFromChangeAccess runs when that applet returns.
		/// </summary>
		public Result OnChangeAccessOrgNode(object NodeKey)
		{
			Result result = Result.Success;
			// show the access window
			result += CallChildApplet("Welririx.Budgeting.ChangeAccessLevelApplet", new EventDelegate(ReturnFromChangeAccess), new object[]{Converter.CastToInt(NodeKey)});
			return result;
		}

		public Result ReturnFromChangeAccess(params object[] args)
		{
			Result result = Result.Success;

			return result;
		}

		#endregion

		#region Helpers
		/// <summary>
		/// Users with Budgeting access always pass. Otherwise the organization authorizations of the
		/// current user's employee for the selected organization or one of its parents decide;
		/// when CheckChange is set the authorization must grant change access.
		/// </summary>
		private bool UserHasViewAccess()
		{
			return UserHasBudgetingAccess(false);
		}
		/// <summary>
		/// Same check as UserHasViewAccess, except the authorization load is filtered to change
		/// access.
		/// </summary>
		private bool UserHasChangeAccess()
		{
			return UserHasBudgetingAccess(true);
		}

		/// <summary>
		/// Without Budgeting access, a blank employee ID yields false. Otherwise the loop starts at
		/// the selected organization (or the root), looks for an authorization on that key, and if
		/// none is found loads the organization and moves to its parent, stopping once the key
		/// drops to 1 or below. Example: selected 12, parent 7, parent 5 with parent 1, and an
		/// authorization on 7: key 12 fails, 7 matches, and the result is true.
		/// </summary>
		private bool UserHasBudgetingAccess(bool CheckChange)
		{
			Result result = Result.Success;
			bool bOK = false;
			if (CurrentUser.HasAccess(ProductAccess.Budgeting))
			{
				bOK = true;
			}
			else
			{
				// get the employee id for the current user
				string sEmpID = CurrentUser.Employee.EmployeeID;
				if (sEmpID != null && sEmpID.Trim().Length > 0)
				{
					IBudget oB = ((IBudget)CompList.GetByID(m_BDGT));
					IOrganizationAuthorizationCollection oOAC = ((IOrganizationAuthorizationCollection)NewComponent("Welririx.Budgeting.OrganizationAuthorizationCollection"));
					IBudgetOrganization oBO = ((IBudgetOrganization)NewComponent("Welririx.Budgeting.BudgetOrganization"));
					if (oB != null && oOAC != null && oBO != null)
					{
						int iOrgKey = m_RootOrgKey;
						// if no node is selected then start at the root node to determine access

						TreeSelectionState oVal = GetControlValueContaining("trOrganization") as TreeSelectionState;
						if (oVal != null)
						{
							string sKey = oVal.ActionNodeId;
							if (sKey == "Root" || sKey == "")
								iOrgKey = m_RootOrgKey;
							else
								iOrgKey = Converter.CastToInt(sKey);
						}

						// set up the collection of org authorizations
						oOAC.Employee = CurrentUser.Employee.EmployeeID;
						oOAC.BudgetDefinition = oB.BudgetDefinitionKey;
						if (CheckChange)
							oOAC.Access = "C";			// User Must have change access for this operation
						result = oOAC.Load();
						if (result.IsSuccess && !result.IsNoDataFound)
						{
							// Each pass checks every loaded authorization against the current key
							// before moving one level up, so an authorization on any ancestor
							// grants access to its descendants.
							while (iOrgKey > 1)
							{
								foreach (IOrganizationAuthorization oOA in oOAC)
								{
									if (oOA.OrganizationHeirarchy.OrganizationHeirarchyKey == iOrgKey)
									{
										bOK = true;
										break;
									}
								}
								if (bOK) break;
								oBO.Clear();
								oBO.OrganizationHeirarchyKey = iOrgKey;
								oBO.LoadByKey();
								iOrgKey = oBO.ParentOrganization.OrganizationHeirarchyKey;
							}
						}
					}
				}
			}
			return bOK;
		}
		#endregion
	}
}
