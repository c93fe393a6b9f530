// Stand-in for the maker's framework (Welririx.UI.Web.Controls): a grid. AddData fills rows whose
// column names are the GridColumn IDs; a grid whose Bind names a collection of the CompList shows
// its items through the columns' Bind and, when Editable, saves their changes on the window's
// Save. GridState tells the applet what the user did: selected rows, the entry row, deletes.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Linq;
using System.Web.UI;
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.UI.Web.Controls
{
    public class GridState
    {
        public class GridCell
        {
            public GridColumn Column;
            public object Value;
        }

        public class GridRow
        {
            public object Key;
            public List<GridCell> Cells = new List<GridCell>();
        }

        public List<GridRow> SelectedRows = new List<GridRow>();
        public object SelectedKey;
        public List<GridRow> AddedRows = new List<GridRow>();
        public List<object> DeletedKeys = new List<object>();
    }

    public class GridColumn : Control
    {
        public string Text { get; set; }
        /// <summary>The property path shown of a bound grid's items.</summary>
        public string Bind { get; set; }
        public bool IsKey { get; set; }
        public bool Hidden { get; set; }
        public bool ReadOnly { get; set; }
        /// <summary>Makes the cells links that run this rule with the row's key.</summary>
        public string LinkRule { get; set; }

        /// <summary>The value of this column in rows added through the grid.</summary>
        public string DefaultValue
        {
            get { string v; return Grid.Data.Defaults.TryGetValue(ID, out v) ? v : null; }
            set { Grid.Data.Defaults[ID] = value; }
        }

        private Grid Grid { get { return (Grid)Parent; } }
        internal bool Editable { get { return Bind != null && !IsKey && !Hidden && !ReadOnly; } }

        protected override void Render(HtmlTextWriter w) { }
    }

    public class GridData
    {
        public DataTable Table = new DataTable();
        public string Title;
        public string[] Selected = new string[0];
        public string SelectedKey;
        public List<object> Deleted = new List<object>();
        public List<int> DeletedRows = new List<int>();
        public Dictionary<string, object> Entry = new Dictionary<string, object>();
        public Dictionary<string, string> Defaults = new Dictionary<string, string>();
    }

    public class Grid : StateControl<GridData>, IBoundControl, IPostedControl, IRuleSource
    {
        private string m_Title;

        public string Bind { get; set; }
        public string CompListID { get { return Bind; } }
        public bool Posted { get { return false; } }
        /// <summary>Rows have a box that selects them.</summary>
        public bool SelectRows { get; set; }
        /// <summary>A bound grid whose cells and new rows the user edits.</summary>
        public bool Editable { get; set; }
        /// <summary>With an entry row: the rules of its Add and popup buttons; each row's Delete.</summary>
        public string AddRule { get; set; }
        public string PopupRule { get; set; }
        public string DeleteRule { get; set; }
        /// <summary>For a lookup's grid: the info viewer applet that opens a row.</summary>
        public string InfoViewer { get; set; }

        internal GridData Data { get { return State; } }
        public string Title { get { return Data.Title ?? m_Title; } set { if (Page == null) m_Title = value; else Data.Title = value; } }
        public GridColumn[] Columns { get { return Controls.OfType<GridColumn>().ToArray(); } }
        private GridColumn KeyColumn { get { return Columns.FirstOrDefault(c => c.IsKey) ?? Columns.First(); } }
        private bool HasEntry { get { return Editable || AddRule != null; } }

        public void AddData(DataTable table) { AddData(table, false); }

        public void AddData(DataTable table, bool append)
        {
            if (append) Data.Table.Merge(table); else Data.Table = table;
            Data.Selected = new string[0];
        }

        /// <summary>The keys of the rows shown.</summary>
        public List<object> Keys { get { return Data.Table.Rows.Cast<DataRow>().Select(KeyOf).ToList(); } }

        private object KeyOf(DataRow row) { return Data.Table.Columns.Contains(KeyColumn.ID) ? row[KeyColumn.ID] : null; }

        internal void ShowItems(IComponentCollection items)
        {
            var table = new DataTable();
            foreach (GridColumn c in Columns) table.Columns.Add(c.ID, typeof(object));
            foreach (object item in (System.Collections.IEnumerable)items ?? new object[0])
                table.Rows.Add(Columns.Select(c => c.Bind == null ? null : PropertyPath.Get(item, c.Bind)).ToArray());
            AddData(table);
            Data.DeletedRows.Clear();
        }

        internal Result SaveItems(IComponentCollection items)
        {
            if (items == null) return Result.Failure("No collection " + Bind);
            List<object> list = items.Cast<object>().ToList();
            for (int i = 0; i < list.Count && i < Data.Table.Rows.Count; i++)
            {
                if (Data.DeletedRows.Contains(i)) items.Remove(list[i]);
                else foreach (GridColumn c in Columns.Where(c => c.Editable)) PropertyPath.Set(list[i], c.Bind, Data.Table.Rows[i][c.ID]);
            }
            if (Columns.Any(c => c.Editable && Converter.CastToString(EntryValue(c)) != ""))
            {
                object item = items.AddNew();
                foreach (GridColumn c in Columns.Where(c => c.Bind != null && !c.IsKey && Converter.CastToString(EntryValue(c)) != ""))
                    PropertyPath.Set(item, c.Bind, EntryValue(c));
            }
            Result result = items.Save();
            result += items.Load();
            ResetEntry();
            ShowItems(items);
            return result;
        }

        private object EntryValue(GridColumn c)
        {
            object v;
            return Data.Entry.TryGetValue(c.ID, out v) ? v : c.DefaultValue;
        }

        internal void SetEntryValue(string columnID, object value) { Data.Entry[columnID] = value; }

        internal void ResetEntry()
        {
            Data.Entry.Clear();
            Data.Deleted.Clear();
            Data.DeletedRows.Clear();
        }

        public object Value
        {
            get
            {
                var state = new GridState { SelectedKey = Data.SelectedKey, DeletedKeys = Data.Deleted.ToList() };
                foreach (DataRow row in Data.Table.Rows)
                    if (Data.Selected.Contains(Converter.CastToString(KeyOf(row)))) state.SelectedRows.Add(Row(row));
                if (state.SelectedKey == null && state.SelectedRows.Count > 0) state.SelectedKey = state.SelectedRows[0].Key;
                if (HasEntry)
                {
                    var added = new GridState.GridRow();
                    foreach (GridColumn c in Columns) added.Cells.Add(new GridState.GridCell { Column = c, Value = EntryValue(c) ?? "" });
                    state.AddedRows.Add(added);
                }
                return state;
            }
            set { }
        }

        private GridState.GridRow Row(DataRow row)
        {
            var r = new GridState.GridRow { Key = KeyOf(row) };
            foreach (GridColumn c in Columns)
                r.Cells.Add(new GridState.GridCell { Column = c, Value = row.Table.Columns.Contains(c.ID) ? row[c.ID] : null });
            return r;
        }

        public void ReadPosted(NameValueCollection form)
        {
            if (form[UniqueID + "$shown"] == null) return;
            Data.Selected = form.GetValues(UniqueID + "$sel") ?? new string[0];
            Data.SelectedKey = null;
            foreach (GridColumn c in Columns)
                if (form[UniqueID + "$new$" + c.ID] != null) Data.Entry[c.ID] = form[UniqueID + "$new$" + c.ID];
            if (!Editable) return;
            for (int i = 0; i < Data.Table.Rows.Count; i++)
                foreach (GridColumn c in Columns.Where(c => c.Editable && form[UniqueID + "$r" + i + "$" + c.ID] != null))
                    Data.Table.Rows[i][c.ID] = form[UniqueID + "$r" + i + "$" + c.ID];
            Data.DeletedRows = (form.GetValues(UniqueID + "$del") ?? new string[0]).Select(Converter.CastToInt).ToList();
        }

        public void OnRule(string rule, string argument, VisualApplet applet)
        {
            if (rule == DeleteRule) Data.Deleted = new List<object> { argument };
            else Data.SelectedKey = argument;
        }

        protected override void Render(HtmlTextWriter w)
        {
            GridColumn[] cols = Columns.Where(c => !c.Hidden).ToArray();
            string u = UniqueID;
            w.Write("<div id=\"" + ID + "\"><b>" + Html.Encode(Title) + "</b><input type=\"hidden\" name=\"" + u + "$shown\" value=\"1\"><table><tr>");
            if (SelectRows) w.Write("<th></th>");
            foreach (GridColumn c in cols) w.Write("<th>" + Html.Encode(c.Text ?? c.ID) + "</th>");
            w.Write(Editable || DeleteRule != null ? "<th></th></tr>" : "</tr>");
            for (int i = 0; i < Data.Table.Rows.Count; i++)
            {
                DataRow row = Data.Table.Rows[i];
                string key = Converter.CastToString(KeyOf(row));
                w.Write("<tr>");
                if (SelectRows)
                    w.Write("<td><input type=\"checkbox\" name=\"" + u + "$sel\" value=\"" + Html.Encode(key) + "\"" + (Data.Selected.Contains(key) ? " checked" : "") + "></td>");
                foreach (GridColumn c in cols)
                {
                    object v = Data.Table.Columns.Contains(c.ID) ? row[c.ID] : null;
                    w.Write("<td>" + (Editable && c.Editable ? "<input name=\"" + u + "$r" + i + "$" + c.ID + "\" value=\"" + Html.Encode(v) + "\">"
                        : c.LinkRule != null ? Html.RuleButton(Converter.Format(v), c.LinkRule + "|" + key + "|" + u) : Html.Encode(v)) + "</td>");
                }
                if (Editable) w.Write("<td><label><input type=\"checkbox\" name=\"" + u + "$del\" value=\"" + i + "\"> Delete</label></td>");
                else if (DeleteRule != null) w.Write("<td>" + Html.RuleButton("Delete", DeleteRule + "|" + key + "|" + u) + "</td>");
                w.Write("</tr>");
            }
            if (HasEntry)
            {
                w.Write("<tr>" + (SelectRows ? "<td></td>" : ""));
                foreach (GridColumn c in cols)
                    w.Write("<td>" + (c.Editable ? "<input name=\"" + u + "$new$" + c.ID + "\" value=\"" + Html.Encode(Data.Entry.ContainsKey(c.ID) ? Data.Entry[c.ID] : "") + "\">" : "") + "</td>");
                w.Write("<td>" + (PopupRule != null ? Html.RuleButton("...", PopupRule + "||" + u) : "") + (AddRule != null ? Html.RuleButton("Add", AddRule + "||" + u) : "") + "</td></tr>");
            }
            w.Write("</table>");
            foreach (GridColumn c in Columns) w.Write(Html.Message(this, ID + "!" + c.ID));
            w.Write("</div>");
        }
    }
}
