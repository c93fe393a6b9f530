/*
 * Shows the history of one allocation in a window. InitView stores the allocation key and opens
 * ShowAllocationHistory.aspx, and the key carries over to the next request through the state
 * methods. InitialLoad filters the history collection registered in SetDefaultValues by that key
 * and loads it before the base load.
 */
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data.ComponentClient;
using Welririx.Data;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;

namespace Welririx.Budgeting
{
    public class ShowAllocationHistoryApplet : ChildVisualApplet
    {
        #region Member Variables
        /// <summary>
        /// Starts at 1, and InitialLoad loads history only for keys greater than 1, so without
        /// InitView the collection stays unloaded.
        /// </summary>
        private int m_AllocKey = 1;
        protected const string m_HISTS = "Histories";
        #endregion

        #region State Saving
        protected override void SaveStateSettings(bool final)
        {
            this.SaveStateValue("_AllocKey", this.m_AllocKey);
            base.SaveStateSettings(final);
        }

        protected override Result RetrieveStateSettings()
        {
            // Unboxing assumes that SaveStateSettings stored the key on an earlier request.
            this.m_AllocKey = (int)this.GetStateValue("_AllocKey");
            return base.RetrieveStateSettings();
        }

        protected override void CleanUpStateSettings()
        {
            this.ClearStateValue("_AllocKey");
            base.CleanUpStateSettings();
        }
        #endregion

        #region Defaults
        
        protected override Result SetDefaultValues()
        {
            Result result = base.SetDefaultValues();
            if (this.CompList != null)
            {
                IAllocationHistoryCollection histColl = (IAllocationHistoryCollection)this.NewComponent("Welririx.Budgeting.AllocationHistoryCollection");
                // The collection is registered as "Histories", the ID that InitialLoad looks it up
                // by.
                if (histColl != null)
                    this.CompList.Add(histColl, m_HISTS);
            }
            return result;
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Starts the applet and opens its window.
        /// </summary>
        /// <returns>Success or Failure</returns>
        public Result InitView(int AllocKey)
        {
            Result result = Result.Success;
            this.m_AllocKey = AllocKey;
            result = this.OpenWindow(this.PagePath + "/ShowAllocationHistory.aspx", 600, 336);
            return result;
        }

        protected override Result InitialLoad()
        {
            Result result = Result.Success;
            IAllocationHistoryCollection histColl = (IAllocationHistoryCollection)this.CompList.GetByID(m_HISTS);
            // A key of 1 or less skips loading, but the base load still runs.
            if (histColl != null && m_AllocKey > 1)
            {
                histColl.Allocation = this.m_AllocKey;
                result = histColl.Load();
            }
            result += base.InitialLoad();
            return result;
        }

        #endregion

    }
}
