// Stand-in for the maker's framework (Welririx.UI.Web): the applets of one browser session and
// its stack of views. The browser shows the top view; closing one shows the one below.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Web;
using Welririx.Core;
using Welririx.UI.Web.Controls;

namespace Welririx.UI.Web
{
    /// <summary>A view on the stack: the page or user control of an applet, and what its page keeps
    /// between requests (the user controls loaded into it and the controls' state).</summary>
    public class ViewEntry
    {
        public int Id;
        public VisualApplet Applet;
        public string Url;
        public string Title;
        public bool Shown;
        public readonly List<KeyValuePair<string, string>> Loaded = new List<KeyValuePair<string, string>>();
        public readonly Dictionary<string, object> ControlState = new Dictionary<string, object>();
        /// <summary>Calls to make when the page of this view is next built.</summary>
        public readonly List<Func<Result>> Pending = new List<Func<Result>>();

        public string Address
        {
            get
            {
                string path = Url.EndsWith(".aspx", StringComparison.OrdinalIgnoreCase) ? Url : "~/Applet.axd";
                return VirtualPathUtility.ToAbsolute(path) + "?v=" + Id;
            }
        }
    }

    public class AppletSession
    {
        private int m_NextId = 1;

        public readonly List<ViewEntry> Views = new List<ViewEntry>();
        public readonly List<VisualApplet> Applets = new List<VisualApplet>();
        /// <summary>The message box to show next, and the one shown that waits for its answer.</summary>
        public CmdShowMessageBox Box, OpenBox;

        public static AppletSession Get(HttpContext context)
        {
            var s = context.Session["Welririx.Applets"] as AppletSession;
            if (s == null) context.Session["Welririx.Applets"] = s = new AppletSession();
            return s;
        }

        public ViewEntry Top { get { return Views.LastOrDefault(); } }

        /// <summary>Starts an applet: its defaults once, then the InitView whose parameters fit.</summary>
        public Result Start(VisualApplet applet, object[] args)
        {
            applet.Session = this;
            Applets.Add(applet);
            Result result = applet.SetDefaultValues();
            MethodInfo init = applet.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
                .Where(m => m.Name == "InitView" && m.GetParameters().Length == args.Length)
                .OrderByDescending(m => Depth(m.DeclaringType)).First();
            ParameterInfo[] ps = init.GetParameters();
            result += (Result)init.Invoke(applet, args.Select((a, i) => Converter.ChangeType(a, ps[i].ParameterType)).ToArray());
            return result;
        }

        private static int Depth(Type t) { return t == null ? 0 : 1 + Depth(t.BaseType); }

        public Result Push(VisualApplet applet, string url, string title)
        {
            Views.Add(new ViewEntry { Id = m_NextId++, Applet = applet, Url = url, Title = title });
            return Result.Success;
        }

        /// <summary>Takes the applet's top view off, closes the applet when it has no view left, and
        /// returns the applet of the view now on top.</summary>
        public VisualApplet Pop(VisualApplet applet)
        {
            ViewEntry view = Views.LastOrDefault(v => v.Applet == applet);
            if (view != null) Views.Remove(view);
            if (!Views.Any(v => v.Applet == applet)) Close(applet);
            return Top == null ? null : Top.Applet;
        }

        private void Close(VisualApplet applet)
        {
            if (Applets.Remove(applet)) applet.CleanUpStateSettings();
        }

        public void CloseAll()
        {
            foreach (VisualApplet a in Applets.ToList()) Close(a);
            Views.Clear();
        }

        /// <summary>Runs a call on the applet's top view when its page is next built.</summary>
        public void Defer(VisualApplet applet, Func<Result> call)
        {
            ViewEntry view = Views.LastOrDefault(v => v.Applet == applet);
            if (view != null) view.Pending.Add(call);
        }

        public void RetrieveAll()
        {
            foreach (VisualApplet a in Applets) a.RetrieveStateSettings();
        }

        public void SaveAll()
        {
            foreach (VisualApplet a in Applets) a.SaveStateSettings(false);
        }
    }
}
