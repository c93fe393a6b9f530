// Stand-in for the maker's framework (Welririx.UI.Web.Controls): the controls of the views. They
// render plain HTML; every action is a submit button whose value names the rule to run. What a
// control shows between requests is kept in its view's control state.
using System;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using System.Web;
using System.Web.UI;
using Welririx.Core;

namespace Welririx.UI.Web.Controls
{
    /// <summary>A control with a value that GetControlValue reads.</summary>
    public interface IValueControl
    {
        object Value { get; set; }
    }

    /// <summary>A control bound to a property path of a component of the applet's CompList.</summary>
    public interface IBoundControl : IValueControl
    {
        string Bind { get; }
        string CompListID { get; }
        bool Posted { get; }
    }

    public interface IPostedControl
    {
        void ReadPosted(NameValueCollection form);
    }

    /// <summary>A control that a posted rule names as its source.</summary>
    public interface IRuleSource
    {
        void OnRule(string rule, string argument, VisualApplet applet);
    }

    internal static class Html
    {
        public static string Encode(object value) { return HttpUtility.HtmlEncode(Converter.Format(value)); }

        public static string RuleButton(string text, string rule)
        {
            return "<button type=\"submit\" name=\"__rule\" value=\"" + HttpUtility.HtmlAttributeEncode(rule) + "\">" + Encode(text) + "</button>";
        }

        public static string Message(Control c, string key)
        {
            var page = c.Page as Page;
            string m = page == null ? null : page.ValidationMessage(key);
            return m == null ? "" : " <span class=\"msg\">" + Encode(m) + "</span>";
        }
    }

    /// <summary>A control whose runtime values live in the view's control state.</summary>
    public abstract class StateControl<T> : Control where T : class, new()
    {
        private T m_Local;

        protected T State
        {
            get
            {
                var page = Page as Page;
                if (page != null && page.View != null) return page.StateOf<T>(this);
                return m_Local ?? (m_Local = new T());
            }
        }
    }

    public class EditBoxState { public string Text; }

    public class EditBox : StateControl<EditBoxState>, IBoundControl, IPostedControl
    {
        private string m_Text = "";

        public string Label { get; set; }
        public string Bind { get; set; }
        public string CompListID { get; set; }
        /// <summary>For a lookup's criteria: the common ID "Object.Property" searched.</summary>
        public string CommonID { get; set; }
        public bool Required { get; set; }
        /// <summary>Text, Date or Number.</summary>
        public string Type { get; set; }
        public bool ReadOnly { get; set; }
        public int Rows { get; set; }
        public bool Posted { get; private set; }

        public string Text
        {
            get { return State.Text ?? m_Text; }
            set { if (Page == null) m_Text = value ?? ""; else State.Text = value ?? ""; }
        }

        public object Value { get { return Text; } set { Text = Converter.Format(value); } }

        public void ReadPosted(NameValueCollection form)
        {
            if (ReadOnly || form[UniqueID] == null) return;
            Text = form[UniqueID];
            Posted = true;
        }

        internal string Validate()
        {
            string t = Text.Trim();
            DateTime d;
            decimal n;
            if (Required && t == "") return "Required";
            if (t != "" && Type == "Date" && !DateTime.TryParse(t, CultureInfo.InvariantCulture, DateTimeStyles.None, out d)) return "Invalid date";
            if (t != "" && Type == "Number" && !decimal.TryParse(t, NumberStyles.Number, CultureInfo.InvariantCulture, out n)) return "Invalid number";
            return null;
        }

        protected override void Render(HtmlTextWriter w)
        {
            string name = HttpUtility.HtmlAttributeEncode(UniqueID), ro = ReadOnly ? " readonly" : "";
            w.Write("<label>" + Html.Encode(Label) + (Required ? "*" : "") + " ");
            if (Rows > 1) w.Write("<textarea name=\"" + name + "\" id=\"" + ID + "\" rows=\"" + Rows + "\" cols=\"60\"" + ro + ">" + Html.Encode(Text) + "</textarea>");
            else w.Write("<input type=\"" + (Type == "Date" ? "date" : "text") + "\" name=\"" + name + "\" id=\"" + ID + "\" value=\"" + Html.Encode(Text) + "\"" + ro + ">");
            w.Write("</label>" + Html.Message(this, ID));
        }
    }

    /// <summary>The comments of a record: a text area.</summary>
    public class HTMLComments : EditBox
    {
        public HTMLComments() { Rows = 8; }
    }

    public class CheckBoxState { public bool? Checked; }

    public class CheckBox : StateControl<CheckBoxState>, IValueControl, IPostedControl
    {
        public string Text { get; set; }
        public bool Checked { get { return State.Checked ?? false; } set { State.Checked = value; } }
        public object Value { get { return Checked; } set { Checked = Converter.StringToBoolean(Converter.CastToString(value)); } }

        public void ReadPosted(NameValueCollection form)
        {
            if (form[UniqueID + "$shown"] != null) Checked = form[UniqueID] != null;
        }

        protected override void Render(HtmlTextWriter w)
        {
            w.Write("<label><input type=\"hidden\" name=\"" + UniqueID + "$shown\" value=\"1\"><input type=\"checkbox\" name=\"" + UniqueID
                + "\" id=\"" + ID + "\" value=\"1\"" + (Checked ? " checked" : "") + "> " + Html.Encode(Text) + "</label>");
        }
    }

    /// <summary>A button that runs the rule <c>Rule</c> of the applet.</summary>
    public class Button : Control
    {
        public string Text { get; set; }
        public string Rule { get; set; }

        protected override void Render(HtmlTextWriter w) { w.Write(Html.RuleButton(Text, Rule)); }
    }

    public class LabelState { public bool? Enabled; }

    /// <summary>Text; with a Rule it is a link that runs the rule unless InfoViewerEnabled is off.</summary>
    public class Label : StateControl<LabelState>
    {
        public string Text { get; set; }
        public string Rule { get; set; }
        public bool InfoViewerEnabled { get { return State.Enabled ?? true; } set { State.Enabled = value; } }

        protected override void Render(HtmlTextWriter w)
        {
            w.Write(Rule != null && InfoViewerEnabled ? Html.RuleButton(Text, Rule) : "<span id=\"" + ID + "\">" + Html.Encode(Text) + "</span>");
        }
    }

    /// <summary>A box around other controls, with a title.</summary>
    public class GroupBox : Control
    {
        public string Title { get; set; }

        protected override void Render(HtmlTextWriter w)
        {
            w.Write("<fieldset id=\"" + ID + "\">" + (Title == null ? "" : "<legend>" + Html.Encode(Title) + "</legend>"));
            RenderChildren(w);
            w.Write("</fieldset>");
        }
    }

    public class GroupArea : GroupBox { }
    public class NavigationBar : GroupBox { }
    public class SearchGridLayout : GroupBox { }
    public class RadioButtonArray : GroupBox { }

    /// <summary>Holds the user control that SwapView loads into it.</summary>
    public class UserControlContainer : Control
    {
        protected override void Render(HtmlTextWriter w)
        {
            w.Write("<div id=\"" + ClientID + "\">");
            RenderChildren(w);
            w.Write("</div>");
        }
    }

    /// <summary>A command of a tree node's context menu.</summary>
    public class MenuCommand : Control
    {
        public MenuCommand() { }

        public MenuCommand(string text, string rule)
        {
            Text = text;
            Rule = rule;
        }

        public string Text { get; set; }
        public string Rule { get; set; }
        public string ServerRuleParameter { get; set; }
    }

    public class TabPaneState { public string Current; }

    /// <summary>Tab pages; choosing one runs its SwapRule with the page's ID, VContext.SourceID
    /// being the pane's ID.</summary>
    public class TabPane : StateControl<TabPaneState>, IRuleSource
    {
        public TabPage[] Pages { get { return Controls.OfType<TabPage>().ToArray(); } }

        /// <summary>The current tab page's ID; the first page when none was chosen.</summary>
        public string Current
        {
            get { return State.Current ?? Pages.Select(p => p.ID).FirstOrDefault(); }
            set
            {
                TabPage page = Pages.FirstOrDefault(p => p.ID == value || p.Text == value);
                if (page != null) State.Current = page.ID;
            }
        }

        public void OnRule(string rule, string argument, VisualApplet applet)
        {
            Current = argument;
            applet.VContext.SourceID = ID;
        }

        protected override void Render(HtmlTextWriter w)
        {
            w.Write("<div class=\"tabs\" id=\"" + ID + "\">");
            foreach (TabPage p in Pages)
                w.Write(Html.RuleButton(p.Text, (p.SwapRule ?? "__tab") + "|" + p.ID + "|" + UniqueID).Replace("<button", p.ID == Current ? "<button class=\"cur\"" : "<button"));
            foreach (TabPage p in Pages)
            {
                w.Write("<div id=\"" + p.ID + "\"" + (p.ID == Current ? "" : " style=\"display:none\"") + ">");
                p.RenderControl(w);
                w.Write("</div>");
            }
            w.Write("</div>");
        }
    }

    public class TabPage : Control
    {
        public string Text { get; set; }
        /// <summary>The rule that fills the page when it is chosen.</summary>
        public string SwapRule { get; set; }
    }
}
