// Stand-in for the maker's framework (Welririx.UI.Web.Controls): a tree of nodes rendered as
// nested lists. Clicking a node sets TreeSelectionState.ActionNodeId and runs the tree's Rule;
// each node's context menu commands show beside it.
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;

namespace Welririx.UI.Web.Controls
{
    public class TreeSelectionState
    {
        public string ActionNodeId = "";
    }

    public class TreeNodeWeb
    {
        public TreeNodeWeb() : this("Root", "") { }

        public TreeNodeWeb(string id, string displayText)
        {
            ID = id;
            DisplayText = displayText;
            Children = new List<TreeNodeWeb>();
            ContextMenu = new List<MenuCommand>();
        }

        public string ID { get; set; }
        public string DisplayText { get; set; }
        public bool IsSortedByText { get; set; }
        public string IconUrl { get; set; }
        public bool IsInitiallyExpanded { get; set; }
        public bool MightHaveChildren { get; set; }
        public List<TreeNodeWeb> Children { get; private set; }
        public List<MenuCommand> ContextMenu { get; private set; }

        internal TreeNodeWeb Find(string id)
        {
            return ID == id ? this : Children.Select(c => c.Find(id)).FirstOrDefault(n => n != null);
        }
    }

    public class TreeState
    {
        public TreeNodeWeb Root = new TreeNodeWeb();
        public TreeSelectionState Selection = new TreeSelectionState();
        public bool ShowRootNode = true;
    }

    public class Tree : StateControl<TreeState>, IValueControl, IRuleSource
    {
        /// <summary>The rule that a click on a node runs.</summary>
        public string Rule { get; set; }
        public TreeNodeWeb RootNode { get { return State.Root; } }
        public bool ShowRootNode { get { return State.ShowRootNode; } set { State.ShowRootNode = value; } }

        public object Value { get { return State.Selection; } set { State.Selection = (TreeSelectionState)value; } }

        public void OnRule(string rule, string argument, VisualApplet applet)
        {
            if (rule == Rule) State.Selection.ActionNodeId = argument ?? "";
        }

        internal TreeNodeWeb Find(string id) { return RootNode.Find(id); }

        protected override void Render(HtmlTextWriter w)
        {
            w.Write("<ul class=\"tree\" id=\"" + ID + "\">");
            if (ShowRootNode) RenderNode(w, RootNode);
            else foreach (TreeNodeWeb n in Sorted(RootNode)) RenderNode(w, n);
            w.Write("</ul>");
        }

        private static IEnumerable<TreeNodeWeb> Sorted(TreeNodeWeb node)
        {
            return node.IsSortedByText ? node.Children.OrderBy(c => c.DisplayText) : (IEnumerable<TreeNodeWeb>)node.Children;
        }

        private void RenderNode(HtmlTextWriter w, TreeNodeWeb node)
        {
            string button = Html.RuleButton(node.DisplayText, Rule + "|" + node.ID + "|" + UniqueID);
            w.Write("<li>" + (node.ID == State.Selection.ActionNodeId ? button.Replace("<button", "<button class=\"sel\"") : button));
            w.Write(" <span class=\"menu\">");
            foreach (MenuCommand m in node.ContextMenu) w.Write(Html.RuleButton(m.Text, m.Rule + "|" + m.ServerRuleParameter));
            w.Write("</span>");
            if (node.Children.Count > 0)
            {
                w.Write("<ul class=\"tree\">");
                foreach (TreeNodeWeb c in Sorted(node)) RenderNode(w, c);
                w.Write("</ul>");
            }
            w.Write("</li>");
        }
    }
}
