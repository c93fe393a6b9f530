// Stand-in for the maker's framework: the lookup (Welririx.Search) and info viewer
// (Welririx.UI.Web) applet bases.
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;

namespace Welririx.Search
{
    /// <summary>A lookup: edit boxes with a CommonID are its criteria, the grid whose columns bind
    /// common IDs ("Budget.BudgetID") lists the matches of the applet's module.</summary>
    public abstract class SearchApplet : VisualApplet
    {
        /// <summary>The keys of the last search's rows, in order; an info viewer steps through them.</summary>
        public List<object> ResultKeys { get; private set; }

        protected SearchApplet() { ResultKeys = new List<object>(); }

        public Result InitView(bool popup, string url)
        {
            return popup ? OpenModalWindow(url, 500, 400, null) : SetViewPage(url);
        }

        private string Module { get { return GetType().Namespace.Substring(GetType().Namespace.LastIndexOf('.') + 1); } }

        private Grid ResultGrid { get { return Welririx.UI.Web.Controls.Page.All(Page).OfType<Grid>().FirstOrDefault(); } }

        public Result OnSearch() { return PerformSearch(); }

        /// <summary>Searches again with the criteria now in the view.</summary>
        protected Result PerformSearch()
        {
            var wheres = new DBOperativeCollection();
            foreach (EditBox eb in Welririx.UI.Web.Controls.Page.All(Page).OfType<EditBox>().Where(e => e.CommonID != null && e.Text.Trim() != ""))
                wheres.Add(new IDOperativeByCommonID(Module, eb.CommonID, ComparisonOperator.Like, "%" + eb.Text.Trim() + "%"));
            return PerformSearch(wheres, false);
        }

        protected virtual Result PerformSearch(DBOperativeCollection wheres, bool substitute)
        {
            Grid grid = ResultGrid;
            if (grid == null) return Result.Failure("No result grid");
            string bind = grid.Columns.First(c => c.Bind != null).Bind;
            string typeName = GetType().Namespace + "." + bind.Substring(0, bind.IndexOf('.'));
            List<Component> found = Component.Find(((IComponent)NewComponent(typeName)).GetType(), wheres, ServerApplication.SysConfig.MaximumUnPagedLookups);
            var table = new DataTable();
            foreach (GridColumn c in grid.Columns) table.Columns.Add(c.ID, typeof(object));
            foreach (Component comp in found)
                table.Rows.Add(grid.Columns.Select(c => c.Bind == null ? null : PropertyPath.Get(comp, c.Bind.Substring(c.Bind.IndexOf('.') + 1))).ToArray());
            grid.AddData(table);
            ResultKeys = grid.Keys;
            return found.Count == 0 ? Result.NoDataFound : Result.Success;
        }

        /// <summary>Opens a row's record in the grid's info viewer.</summary>
        public Result OnOpenRecord(object key)
        {
            return CallChildApplet(ResultGrid.InfoViewer, null, Converter.CastToInt(key));
        }
    }
}

namespace Welririx.UI.Web
{
    /// <summary>Shows one record of a lookup's results, in tabs; Next and Previous step through
    /// the results.</summary>
    public abstract class InfoViewerApplet : VisualApplet
    {
        private List<object> m_Keys = new List<object>();
        private int m_Index;
        private string m_CompID;

        protected abstract string PageUrl { get; }

        protected Result InitInfoViewer(object key, string compID)
        {
            m_CompID = compID;
            var lookup = Parent as Search.SearchApplet;
            m_Keys = lookup != null && lookup.ResultKeys.Any(k => Converter.CastToInt(k) == Converter.CastToInt(key)) ? lookup.ResultKeys.ToList() : new List<object> { key };
            m_Index = m_Keys.FindIndex(k => Converter.CastToInt(k) == Converter.CastToInt(key));
            return Result.Success;
        }

        /// <summary>Shows the first tab of the view's tab pane.</summary>
        protected internal override Result InitialLoad()
        {
            TabPane pane = Welririx.UI.Web.Controls.Page.All(Page).OfType<TabPane>().FirstOrDefault();
            if (pane == null || pane.Pages.Length == 0) return Result.Success;
            TabPage first = pane.Pages[0];
            pane.OnRule(first.SwapRule, first.ID, this);
            return first.SwapRule == null ? Result.Success : RunRule(first.SwapRule, first.ID);
        }

        /// <summary>Puts the components' values into the controls of a tab page just filled.</summary>
        protected internal virtual Result InitialLoad(string id)
        {
            Page.BindToControls(FindControl(id));
            return Result.Success;
        }

        internal override Result RunInitialLoad(string id) { return InitialLoad(id); }

        /// <summary>Loads the record of key <c>val</c>; nothing when it is null.</summary>
        public virtual Result InfoNextButtonClicked(object val, bool windowClosed) { return Move(val, 1); }

        public virtual Result InfoPreviousButtonClicked(object val, bool windowClosed) { return Move(val, -1); }

        private Result Move(object val, int step)
        {
            if (val == null) return Result.Success;
            m_Index += step;
            var comp = (Component)CompList.GetByID(m_CompID);
            comp.Key = Converter.CastToInt(val);
            return comp.LoadByKey();
        }

        public Result OnNextRecord()
        {
            return InfoNextButtonClicked(m_Index + 1 < m_Keys.Count ? m_Keys[m_Index + 1] : null, false);
        }

        public Result OnPreviousRecord()
        {
            return InfoPreviousButtonClicked(m_Index > 0 ? m_Keys[m_Index - 1] : null, false);
        }
    }
}
