// Stand-in for the maker's framework (Welririx.UI.Web.Controls): the page that ties a view to its
// applet. It rebuilds the user controls loaded into it, passes posted values to the controls and
// the bound components, runs the rule that the form posted (field __rule: "rule|argument|source
// control"), carries out the commands and renders the window around its controls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Web;
using System.Web.UI;
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.UI.Web.Controls
{
    public class Page : System.Web.UI.Page
    {
        private readonly List<ICommand> m_Commands = new List<ICommand>();
        private readonly Dictionary<string, string> m_Messages = new Dictionary<string, string>();
        private bool m_Redirected, m_Retrieved;

        internal AppletSession AppletSession { get; private set; }
        internal ViewEntry View { get; private set; }
        internal VisualApplet Applet { get { return View.Applet; } }
        internal string Notice { get; set; }

        /// <summary>The file name of the view.</summary>
        public string ViewPage { get { return View.Url.Substring(View.Url.LastIndexOf('/') + 1); } }

        public Result AddCommand(ICommand command)
        {
            m_Commands.Add(command);
            return Result.Success;
        }

        #region Control tree
        /// <summary>The control and all below it, depth first.</summary>
        public static IEnumerable<Control> All(Control root)
        {
            if (root == null) yield break;
            yield return root;
            foreach (Control c in root.Controls)
                foreach (Control d in All(c)) yield return d;
        }

        /// <summary>Finds a control by unique ID, or by ID anywhere in the tree.</summary>
        public override Control FindControl(string id)
        {
            return base.FindControl(id) ?? All(this).FirstOrDefault(c => c.ID == id);
        }

        internal Control FindContaining(string part)
        {
            return All(this).FirstOrDefault(c => c.ID != null && c.ID.Contains(part) && c is IValueControl);
        }

        /// <summary>Loads a user control (or a control class named in full) into a container; what
        /// was loaded where is kept for the next request and the old contents' state dropped.</summary>
        internal void LoadInto(Control container, string url)
        {
            Place(container, url);
            string prefix = container.Controls[0].UniqueID + "$";
            View.Loaded.RemoveAll(r => r.Key.StartsWith(prefix));
            foreach (string key in View.ControlState.Keys.Where(k => k.StartsWith(prefix)).ToList())
                View.ControlState.Remove(key);
            var record = new KeyValuePair<string, string>(container.UniqueID, url);
            int i = View.Loaded.FindIndex(r => r.Key == container.UniqueID);
            if (i >= 0) View.Loaded[i] = record; else View.Loaded.Add(record);
        }

        private void Place(Control container, string url)
        {
            Control uc = url.EndsWith(".ascx", StringComparison.OrdinalIgnoreCase) ? LoadControl(url) : (Control)VisualApplet.Create(url);
            uc.ID = (container.ID ?? "view") + "_uc";
            container.Controls.Clear();
            container.Controls.Add(uc);
        }

        /// <summary>The state object of a control in this view, made on first use.</summary>
        internal T StateOf<T>(Control c) where T : class, new()
        {
            object s;
            if (!View.ControlState.TryGetValue(c.UniqueID, out s) || !(s is T))
                View.ControlState[c.UniqueID] = s = new T();
            return (T)s;
        }
        #endregion

        #region Request
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            AppletSession = AppletSession.Get(Context);
            View = AppletSession.Views.FirstOrDefault(v => v.Id == Converter.CastToInt(Request.QueryString["v"]));
            if (View == null)
            {
                Redirect();
                return;
            }
            AppletSession.RetrieveAll();
            m_Retrieved = true;
            Applet.Page = this;
            if (!View.Url.EndsWith(".aspx", StringComparison.OrdinalIgnoreCase)) Place(this, View.Url);
            foreach (var r in View.Loaded.ToList())
            {
                Control container = FindControl(r.Key);
                if (container != null) Place(container, r.Value);
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (View == null) return;
            try
            {
                if (Request.HttpMethod == "POST")
                {
                    foreach (IPostedControl c in All(this).OfType<IPostedControl>().ToList()) c.ReadPosted(Request.Form);
                    string rule = Request.Form["__rule"];
                    if (BindToComponents() && rule != null) Show(Dispatch(rule));
                }
                else
                {
                    if (!View.Shown)
                    {
                        View.Shown = true;
                        Show(Applet.InitialLoad());
                    }
                    BindToControls(this);
                }
                foreach (Func<Result> call in View.Pending.ToList())
                {
                    View.Pending.Remove(call);
                    Show(call());
                }
                if (Applet.PerformToWindow)
                {
                    Applet.PerformToWindow = false;
                    BindToControls(this);
                }
            }
            catch (Exception ex)
            {
                while (ex is TargetInvocationException && ex.InnerException != null) ex = ex.InnerException;
                AppletSession.Box = new CmdShowMessageBox(ex.Message, CmdShowMessageBox.MessageBoxType.OK, null);
            }
            if (AppletSession.Top != View) Redirect();
        }

        private void Redirect()
        {
            m_Redirected = true;
            ViewEntry top = AppletSession.Top;
            Response.Redirect(top == null ? VirtualPathUtility.ToAbsolute("~/Applet.axd") : top.Address, false);
            Context.ApplicationInstance.CompleteRequest();
        }

        private void Show(Result result)
        {
            if (result != null && !result.IsSuccess && result.Message != null)
                AppletSession.Box = new CmdShowMessageBox(result.Message, CmdShowMessageBox.MessageBoxType.OK, null);
        }

        private Result Dispatch(string rule)
        {
            string[] p = rule.Split('|');
            string name = p[0], arg = p.Length > 1 && p[1] != "" ? p[1] : null;
            var source = p.Length > 2 ? FindControl(p[2]) as IRuleSource : null;
            if (source != null) source.OnRule(name, arg, Applet);
            switch (name)
            {
                case "__close":
                    return Applet.CloseModalView();
                case "__msgbox":
                    CmdShowMessageBox box = AppletSession.OpenBox;
                    AppletSession.OpenBox = null;
                    if (box == null || box.Reply == null) return Result.Success;
                    ((VisualApplet)box.Reply.Target).Page = this;
                    return box.Reply(arg);
                case "__save":
                    Result result = Result.Success;
                    foreach (Grid g in All(this).OfType<Grid>().Where(g => g.Editable).ToList())
                        result += g.SaveItems(Component(g.Bind) as IComponentCollection);
                    BindToControls(this);
                    return result;
                case "__tab":
                    return Result.Success;
            }
            return Applet.RunRule(name, arg);
        }
        #endregion

        #region Binding and validation
        internal object Component(string id)
        {
            return string.IsNullOrEmpty(id) ? Applet.CompList.First : Applet.CompList.GetByID(id);
        }

        /// <summary>Values go from the components to the bound controls under <c>root</c>.</summary>
        internal void BindToControls(Control root)
        {
            foreach (IBoundControl c in All(root).OfType<IBoundControl>().Where(b => !string.IsNullOrEmpty(b.Bind)).ToList())
            {
                if (c is Grid) ((Grid)c).ShowItems(Component(c.Bind) as IComponentCollection);
                else c.Value = Converter.Format(PropertyPath.Get(Component(c.CompListID), c.Bind));
            }
        }

        /// <summary>Posted values go from the bound controls to the components; false when one
        /// can't be read as its property's type.</summary>
        private bool BindToComponents()
        {
            bool ok = true;
            foreach (IBoundControl c in All(this).OfType<IBoundControl>().Where(b => !string.IsNullOrEmpty(b.Bind) && b.Posted && !(b is Grid)))
            {
                try { PropertyPath.Set(Component(c.CompListID), c.Bind, c.Value); }
                catch (FormatException) { SetValidationMessage(((Control)c).ID, "Invalid value"); ok = false; }
            }
            return ok;
        }

        public void SetValidationMessage(string controlID, string message) { m_Messages[controlID] = message; }

        internal string ValidationMessage(string controlID)
        {
            string m;
            return m_Messages.TryGetValue(controlID, out m) ? m : null;
        }

        /// <summary>Checks what the markup declares of each edit box: required, date, number.</summary>
        internal bool ValidateControls()
        {
            bool ok = true;
            foreach (EditBox eb in All(this).OfType<EditBox>())
            {
                string message = eb.Validate();
                if (message != null) { SetValidationMessage(eb.ID, message); ok = false; }
            }
            return ok;
        }
        #endregion

        #region Rendering
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            foreach (ICommand c in m_Commands) c.CarryOut(this);
        }

        protected override void Render(HtmlTextWriter w)
        {
            if (m_Redirected) return;
            string title = HttpUtility.HtmlEncode(View.Title ?? ViewPage);
            w.Write("<!DOCTYPE html><html><head><meta charset=\"utf-8\"><title>" + title + "</title><style>"
                + "body{font-family:sans-serif;font-size:14px} fieldset{margin:6px 0} table{border-collapse:collapse} td,th{border:1px solid #bbb;padding:2px 6px}"
                + " .msg{color:#b00} .box{border:2px solid #447;padding:8px;margin:6px 0;background:#eef} .sel{font-weight:bold} .tabs button.cur{font-weight:bold}"
                + " ul.tree{list-style:none;padding-left:14px} .menu button{font-size:11px} label{display:inline-block;margin:2px 8px 2px 0}</style></head><body>");
            w.Write("<form method=\"post\" action=\"" + HttpUtility.HtmlAttributeEncode(View.Address) + "\"><h3>" + title + "</h3>");
            CmdShowMessageBox box = AppletSession.Box;
            if (box != null)
            {
                AppletSession.Box = null;
                AppletSession.OpenBox = box;
                w.Write("<div class=\"box\" id=\"msgbox\">" + HttpUtility.HtmlEncode(box.Message) + " ");
                foreach (string b in box.Buttons) w.Write(Html.RuleButton(b, "__msgbox|" + b));
                w.Write("</div>");
            }
            if (Notice != null) w.Write("<div class=\"box\" id=\"notice\">" + HttpUtility.HtmlEncode(Notice) + "</div>");
            base.Render(w);
            w.Write("<p>" + Html.RuleButton("Close", "__close") + "</p></form></body></html>");
        }

        protected override void OnUnload(EventArgs e)
        {
            if (m_Retrieved) AppletSession.SaveAll();
            base.OnUnload(e);
        }
        #endregion
    }

    /// <summary>The page of a budget's (or other record's) info viewer.</summary>
    public class InfoViewerPage : Page { }

    /// <summary>Reads and writes property paths such as "BudgetNumber.Code".</summary>
    internal static class PropertyPath
    {
        public static object Get(object target, string path)
        {
            foreach (string name in path.Split('.'))
            {
                if (target == null) return null;
                target = target.GetType().GetProperty(name).GetValue(target, null);
            }
            return target;
        }

        public static void Set(object target, string path, object value)
        {
            int dot = path.LastIndexOf('.');
            if (dot > 0) target = Get(target, path.Substring(0, dot));
            PropertyInfo p = target.GetType().GetProperty(path.Substring(dot + 1));
            try { p.SetValue(target, Converter.ChangeType(value, p.PropertyType), null); }
            catch (InvalidCastException) { throw new FormatException(); }
            catch (OverflowException) { throw new FormatException(); }
        }
    }
}
