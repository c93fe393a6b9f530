// Stand-in for the maker's framework (Welririx.UI.Web.Controls): commands that a page carries out
// when it renders.
using System.Linq;
using Welririx.UI.Web.Events;

namespace Welririx.UI.Web.Controls
{
    public interface ICommand
    {
        void CarryOut(Page page);
    }

    /// <summary>Makes a tab page (by ID or text) the current one of its pane.</summary>
    public class CmdSetCurrentTab : ICommand
    {
        private readonly string m_Pane, m_Tab;

        public CmdSetCurrentTab(string paneID, string tab) { m_Pane = paneID; m_Tab = tab; }

        public void CarryOut(Page page)
        {
            var pane = page.FindControl(m_Pane) as TabPane;
            if (pane != null) pane.Current = m_Tab;
        }
    }

    /// <summary>Shows the notice that the record was saved.</summary>
    public class CmdUpdateRecordSuccess : ICommand
    {
        public void CarryOut(Page page) { page.Notice = "Record updated."; }
    }

    public abstract class TreeCommand : ICommand
    {
        private readonly string m_Tree;

        protected TreeCommand(string treeClientID) { m_Tree = treeClientID; }

        public void CarryOut(Page page)
        {
            var tree = Page.All(page).OfType<Tree>().FirstOrDefault(t => t.ClientID == m_Tree || t.ID == m_Tree);
            if (tree != null) CarryOut(tree);
        }

        protected abstract void CarryOut(Tree tree);
    }

    /// <summary>Removes the children of a tree node.</summary>
    public class CmdResetNode : TreeCommand
    {
        private readonly string m_Node;

        public CmdResetNode(string treeClientID, string nodeID) : base(treeClientID) { m_Node = nodeID; }

        protected override void CarryOut(Tree tree)
        {
            TreeNodeWeb node = tree.Find(m_Node);
            if (node != null) node.Children.Clear();
        }
    }

    /// <summary>Adds a node under a tree node.</summary>
    public class CmdAddTreeNode : TreeCommand
    {
        private readonly string m_Parent;
        private readonly TreeNodeWeb m_Node;

        public CmdAddTreeNode(string treeClientID, string parentID, TreeNodeWeb node) : base(treeClientID) { m_Parent = parentID; m_Node = node; }

        protected override void CarryOut(Tree tree)
        {
            TreeNodeWeb parent = tree.Find(m_Parent);
            if (parent != null) parent.Children.Add(m_Node);
        }
    }

    /// <summary>Forgets the tree's selection.</summary>
    public class CmdTreeResetStateChangeList : TreeCommand
    {
        public CmdTreeResetStateChangeList(string treeClientID) : base(treeClientID) { }

        protected override void CarryOut(Tree tree) { tree.Value = new TreeSelectionState(); }
    }

    /// <summary>A message box; its buttons post "__msgbox|button" and the reply delegate gets the
    /// button's name.</summary>
    public class CmdShowMessageBox
    {
        public enum MessageBoxType { OK, OKCancel, YesCancel }
        public enum MessageBoxButton { OK, Cancel, Yes, No }

        public CmdShowMessageBox(string message, MessageBoxType type, EventDelegate reply)
        {
            Message = message;
            Reply = reply;
            Buttons = type == MessageBoxType.OKCancel ? new[] { "OK", "Cancel" } : type == MessageBoxType.YesCancel ? new[] { "Yes", "Cancel" } : new[] { "OK" };
        }

        public string Message { get; private set; }
        public EventDelegate Reply { get; private set; }
        public string[] Buttons { get; private set; }
    }
}
