// Stand-in for the maker's framework (Welririx.UI.Web): the applet base. An applet owns its
// components (CompList) and views; it lives in the ASP.NET session (see AppletSession), and each
// request restores its state first (RetrieveStateSettings) and saves it last.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Web.Hosting;
using System.Web.UI;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Security;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;

namespace Welririx.UI.Web.Events
{
    public delegate Result EventDelegate(params object[] args);
}

namespace Welririx.UI.Web
{
    /// <summary>What started the rule being run: the ID of the control.</summary>
    public class ViewContext
    {
        public string SourceID { get; set; }
    }

    public class AppletContext
    {
        public User CurrentUser { get { return User.Current; } }
    }

    public abstract class VisualApplet
    {
        private readonly Dictionary<string, object> m_State = new Dictionary<string, object>();
        private static readonly Dictionary<string, Dictionary<string, string>> s_Strings = new Dictionary<string, Dictionary<string, string>>();

        public ComponentList CompList { get; private set; }
        public Controls.Page Page { get; internal set; }
        public AppletContext Context { get; private set; }
        public ViewContext VContext { get; private set; }
        public User CurrentUser { get { return User.Current; } }
        public string PagePath { get { return "~"; } }

        /// <summary>Set by a rule that changed the components: their values go to the controls.</summary>
        public bool PerformToWindow { get; set; }

        internal AppletSession Session { get; set; }
        internal VisualApplet Parent { get; set; }
        internal EventDelegate ReturnDelegate { get; set; }

        protected VisualApplet()
        {
            CompList = new ComponentList();
            Context = new AppletContext();
            VContext = new ViewContext();
        }

        #region Overridables
        protected internal virtual Result SetDefaultValues() { return Result.Success; }
        public virtual Result InitView() { return Result.Success; }
        public virtual Result InitView(object key) { return Result.Success; }
        /// <summary>Runs on the first showing of a view, before the components go to its controls.</summary>
        protected internal virtual Result InitialLoad() { return Result.Success; }
        protected internal virtual void SaveStateSettings(bool final) { }
        protected internal virtual Result RetrieveStateSettings() { return Result.Success; }
        protected internal virtual void CleanUpStateSettings() { }
        #endregion

        #region State and components
        public void SaveStateValue(string key, object value) { m_State[key] = value; }

        public object GetStateValue(string key)
        {
            object value;
            return m_State.TryGetValue(key, out value) ? value : null;
        }

        public void ClearStateValue(string key) { m_State.Remove(key); }

        /// <summary>Makes a component or applet of a type named in full, from any loaded assembly.</summary>
        internal static object Create(string typeName)
        {
            Type type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(typeName)).FirstOrDefault(t => t != null);
            if (type == null) throw new TypeLoadException(typeName);
            return Activator.CreateInstance(type);
        }

        public object NewComponent(string typeName) { return Create(typeName); }

        public object NewComponent(string typeName, User user) { return Create(typeName); }
        #endregion

        #region Views
        public Result SetViewPage(string url) { return Session.Push(this, url, null); }

        public Result OpenWindow(string url, int width, int height) { return Session.Push(this, url, null); }

        public Result OpenModalWindow(string url, int width, int height, string title) { return Session.Push(this, url, title); }

        /// <summary>Starts an applet of the named type: its defaults, then the InitView that takes
        /// the arguments. <c>returnTo</c> runs on this applet when the child closes.</summary>
        public Result CallChildApplet(string typeName, EventDelegate returnTo, params object[] args)
        {
            var child = (VisualApplet)Create(typeName);
            child.Parent = this;
            child.ReturnDelegate = returnTo;
            return Session.Start(child, args ?? new object[0]);
        }

        public Result ReturnToHomePage() { Session.CloseAll(); return Result.Success; }

        public Result CloseModalView() { return ReturnFromView(); }

        public Result CloseModalView(bool refresh) { return ReturnFromView(); }

        /// <summary>Takes this view off and runs the named rule on the applet of the view below.</summary>
        public Result CloseModalView(string rule)
        {
            VisualApplet below = Session.Pop(this);
            if (below != null) Session.Defer(below, () => below.RunRule(rule, null));
            return Result.Success;
        }

        /// <summary>Takes this view off; when the applet has no view left it closes and the delegate
        /// that its caller gave gets <c>args</c>.</summary>
        protected Result ReturnFromView(params object[] args)
        {
            VisualApplet below = Session.Pop(this);
            if (below != null && ReturnDelegate != null && !Session.Applets.Contains(this))
            {
                EventDelegate d = ReturnDelegate;
                Session.Defer((VisualApplet)d.Target, () => d(args));
            }
            return Result.Success;
        }
        #endregion

        #region Messages
        public Result OpenMessageBox(string message)
        {
            return OpenMessageBox(message, CmdShowMessageBox.MessageBoxType.OK, null, CmdShowMessageBox.MessageBoxButton.OK);
        }

        public Result OpenMessageBox(string message, CmdShowMessageBox.MessageBoxType type, EventDelegate reply, CmdShowMessageBox.MessageBoxButton defaultButton)
        {
            Session.Box = new CmdShowMessageBox(message, type, reply);
            return Result.Success;
        }

        public Result OpenErrorBox(Exception e) { return OpenMessageBox(e.Message); }

        /// <summary>Sets <c>text</c> to the module's string of <c>key</c>; fails, leaving it, when there is none.</summary>
        public Result LoadLocalString(ref string text, string key)
        {
            string module = GetType().Namespace.Substring(GetType().Namespace.LastIndexOf('.') + 1);
            Dictionary<string, string> strings;
            lock (s_Strings)
            {
                if (!s_Strings.TryGetValue(module, out strings))
                {
                    string file = Path.Combine(HostingEnvironment.ApplicationPhysicalPath ?? AppDomain.CurrentDomain.BaseDirectory, module + ".strings");
                    strings = File.ReadAllLines(file).Where(l => l.Contains("=") && !l.StartsWith("#"))
                        .ToDictionary(l => l.Substring(0, l.IndexOf('=')).Trim(), l => l.Substring(l.IndexOf('=') + 1).Trim());
                    s_Strings[module] = strings;
                }
            }
            string value;
            if (!strings.TryGetValue(key, out value)) return Result.Failure("No string " + key);
            text = value;
            return Result.Success;
        }

        public string LoadLocalString(string key)
        {
            string text = key;
            LoadLocalString(ref text, key);
            return text;
        }

        public void SetValidationMessage(string controlID, string message) { Page.SetValidationMessage(controlID, message); }

        public bool ValidatePageControls() { return Page.ValidateControls(); }

        /// <summary>No applet here has child applets that validate.</summary>
        public Result ValidateChildApplets() { return Result.Success; }
        #endregion

        #region Controls
        public Control FindControl(string id) { return Page == null ? null : Page.FindControl(id); }

        public string GetDecoratedName(string id) { return id; }

        public object GetControlValue(string id)
        {
            var c = FindControl(id) as IValueControl;
            return c == null ? null : c.Value;
        }

        public object GetControlValueContaining(string part)
        {
            var c = Page == null ? null : Page.FindContaining(part) as IValueControl;
            return c == null ? null : c.Value;
        }

        /// <summary>Sets a control's value; "grid!column" names the entry row's cell of a grid.</summary>
        public Result SetControlValueContaining(string part, object value)
        {
            string[] names = part.Split('!');
            Control c = Page.FindContaining(names[0]);
            if (c is Grid && names.Length > 1) ((Grid)c).SetEntryValue(names[1], value);
            else if (c is IValueControl) ((IValueControl)c).Value = value;
            else return Result.Failure("No control " + part);
            return Result.Success;
        }

        /// <summary>Empties the entry rows and delete marks of the page's grids after a change.</summary>
        public void UpdateGridStates()
        {
            foreach (Grid g in Controls.Page.All(Page).OfType<Grid>()) g.ResetEntry();
        }

        /// <summary>Loads a user control into a tab page of a pane, then runs InitialLoad(pageID).</summary>
        public Result FillTab(string paneID, string pageID, string url)
        {
            Control pane = FindControl(paneID);
            Control tab = pane == null ? null : Controls.Page.All(pane).FirstOrDefault(c => c.ID == pageID || c.ClientID == pageID);
            if (tab == null) return Result.Failure("No tab " + pageID);
            Page.LoadInto(tab, url);
            return RunInitialLoad(tab.ID);
        }

        internal virtual Result RunInitialLoad(string id) { return Result.Success; }

        /// <summary>Loads a user control into a UserControlContainer (found by client ID or ID).</summary>
        public Result SwapView(string containerID, string url)
        {
            Control c = Controls.Page.All(Page).FirstOrDefault(x => x is UserControlContainer && (x.ClientID == containerID || x.ID == containerID));
            if (c == null) return Result.Failure("No container " + containerID);
            Page.LoadInto(c, url);
            return Result.Success;
        }
        #endregion

        /// <summary>Runs a public method by name: with the argument when it takes one.</summary>
        internal Result RunRule(string name, object arg)
        {
            MethodInfo m = GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
                .Where(x => x.Name == name && x.GetParameters().Length <= 1).OrderByDescending(x => x.GetParameters().Length).FirstOrDefault();
            if (m == null) return Result.Failure("No rule " + name);
            ParameterInfo[] ps = m.GetParameters();
            object[] args = ps.Length == 0 ? new object[0]
                : ps[0].ParameterType == typeof(object[]) ? new object[] { new[] { arg } }
                : new[] { Converter.ChangeType(arg, ps[0].ParameterType) };
            return (Result)m.Invoke(this, args) ?? Result.Success;
        }
    }

    public abstract class ChildVisualApplet : VisualApplet { }
}
