// Stand-in for DevComponents AdvTree (the tree control of the DotNetBar library): a TreeView under a row of column headers.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevComponents.DotNetBar;

namespace DevComponents.AdvTree
{
    public delegate void AdvTreeNodeEventHandler(object sender, AdvTreeNodeEventArgs e);

    public class AdvTreeNodeEventArgs : EventArgs
    {
        public AdvTreeNodeEventArgs(Node node)
        {
            Node = node;
        }

        public Node Node { get; private set; }
    }

    public delegate void TreeNodeMouseEventHandler(object sender, TreeNodeMouseEventArgs e);

    public class TreeNodeMouseEventArgs : MouseEventArgs
    {
        public TreeNodeMouseEventArgs(Node node, MouseEventArgs e) : base(e.Button, e.Clicks, e.X, e.Y, e.Delta)
        {
            Node = node;
        }

        public Node Node { get; private set; }
    }

    /// <summary>A node, shown by a TreeNode of its own.</summary>
    public class Node
    {
        internal readonly TreeNode View = new TreeNode();
        private bool _expanded;
        private bool _checkBoxVisible;

        public Node()
        {
            View.Tag = this;
            Nodes = new NodeCollection(View.Nodes, () => Tree);
        }

        public Node(string text) : this()
        {
            Text = text;
        }

        internal AdvTree Tree { get { return View.TreeView == null ? null : View.TreeView.Parent as AdvTree; } }

        public string Text { get { return View.Text; } set { View.Text = value; } }
        public string Name { get { return View.Name; } set { View.Name = value; } }
        public object Tag { get; set; }
        public NodeCollection Nodes { get; private set; }
        public bool Checked { get { return View.Checked; } set { View.Checked = value; } }
        public eCheckBoxStyle CheckBoxStyle { get; set; }

        /// <summary>Only nodes with a visible box can be checked by the user.</summary>
        public bool CheckBoxVisible
        {
            get { return _checkBoxVisible; }
            set
            {
                _checkBoxVisible = value;
                if (Tree != null) Tree.NodesChanged();
            }
        }

        public bool Expanded
        {
            get { return _expanded; }
            set
            {
                _expanded = value;
                if (value) View.Expand();
                else View.Collapse();
            }
        }

        internal void ExpandedByUser(bool expanded)
        {
            _expanded = expanded;
        }

        internal IEnumerable<Node> WithDescendants()
        {
            yield return this;
            foreach (Node child in Nodes)
                foreach (Node n in child.WithDescendants()) yield return n;
        }
    }

    /// <summary>Nodes of a tree or of a node, kept in step with the TreeNodes that show them.</summary>
    public class NodeCollection : Collection<Node>
    {
        private readonly TreeNodeCollection _views;
        private readonly Func<AdvTree> _tree;

        internal NodeCollection(TreeNodeCollection views, Func<AdvTree> tree)
        {
            _views = views;
            _tree = tree;
        }

        public void AddRange(Node[] nodes)
        {
            foreach (Node node in nodes) Add(node);
        }

        private void Changed()
        {
            AdvTree tree = _tree();
            if (tree != null) tree.NodesChanged();
        }

        protected override void InsertItem(int index, Node item)
        {
            base.InsertItem(index, item);
            _views.Insert(index, item.View);
            Changed();
        }

        /// <summary>
        /// Unlike inserting and replacing, removing and clearing don't call NodesChanged. So the
        /// TreeView keeps its boxes after the last node with CheckBoxVisible is gone, whereas in
        /// the real AdvTree the boxes go with their nodes.
        /// </summary>
        protected override void RemoveItem(int index)
        {
            _views.Remove(this[index].View);
            base.RemoveItem(index);
        }

        protected override void SetItem(int index, Node item)
        {
            _views.Remove(this[index].View);
            base.SetItem(index, item);
            _views.Insert(index, item.View);
            Changed();
        }

        protected override void ClearItems()
        {
            _views.Clear();
            base.ClearItems();
        }
    }

    public class ColumnHeader
    {
        public string Name { get; set; }
        public string Text { get; set; }
        public ColumnWidth Width { get; } = new ColumnWidth();
    }

    public class ColumnWidth
    {
        public int Absolute { get; set; } = 100;
    }

    public class NodeConnector
    {
        public Color LineColor { get; set; }
    }

    /// <summary>
    /// A tree of Nodes shown in a TreeView, under a header row when it has Columns (node text
    /// shows in the first). Boxes: the user can check only nodes with CheckBoxVisible; checking
    /// a RadioButton-style node unchecks its RadioButton-style siblings.
    /// </summary>
    public class AdvTree : Control, ISupportInitialize
    {
        private readonly TreeView _view;
        private readonly Panel _header;

        public AdvTree()
        {
            _view = new TreeView { Dock = DockStyle.Fill, HideSelection = false };
            _header = new Panel { Dock = DockStyle.Top, Height = 20, Visible = false, BackColor = SystemColors.Control };
            Controls.Add(_view);
            Controls.Add(_header);
            Nodes = new NodeCollection(_view.Nodes, () => this);
            Columns = new ColumnCollection(ShowColumns);
            _header.Paint += PaintColumns;
            _view.BeforeCheck += OnBeforeCheck;
            _view.AfterCheck += OnAfterCheck;
            _view.BeforeSelect += delegate
            {
                if (SelectedNode != null && AfterNodeDeselect != null) AfterNodeDeselect(this, new AdvTreeNodeEventArgs(SelectedNode));
            };
            _view.AfterSelect += delegate
            {
                if (AfterNodeSelect != null) AfterNodeSelect(this, new AdvTreeNodeEventArgs(SelectedNode));
                if (SelectedIndexChanged != null) SelectedIndexChanged(this, EventArgs.Empty);
            };
            _view.NodeMouseClick += (s, e) =>
            {
                if (NodeClick != null) NodeClick(this, new TreeNodeMouseEventArgs(e.Node.Tag as Node, e));
            };
            _view.AfterExpand += (s, e) => SetExpanded(e.Node, true);
            _view.AfterCollapse += (s, e) => SetExpanded(e.Node, false);
        }

        public NodeCollection Nodes { get; private set; }
        public ColumnCollection Columns { get; private set; }
        public List<ElementStyle> Styles { get; } = new List<ElementStyle>();
        public ElementStyle NodeStyle { get; set; }
        public ElementStyle BackgroundStyle { get; } = new ElementStyle();
        public NodeConnector NodesConnector { get; set; }
        public string LicenseKey { get; set; }

        public string PathSeparator
        {
            get { return _view.PathSeparator; }
            set { _view.PathSeparator = value; }
        }

        public ImageList ImageList
        {
            get { return _view.ImageList; }
            set { _view.ImageList = value; }
        }

        public event AdvTreeNodeEventHandler AfterNodeSelect;
        public event AdvTreeNodeEventHandler AfterNodeDeselect;
        public event TreeNodeMouseEventHandler NodeClick;
        public event EventHandler SelectedIndexChanged;

        public Node SelectedNode
        {
            get { return _view.SelectedNode == null ? null : _view.SelectedNode.Tag as Node; }
            set { _view.SelectedNode = value == null ? null : value.View; }
        }

        /// <summary>The selected node's index among its siblings, or -1.</summary>
        public int SelectedIndex
        {
            get { return _view.SelectedNode == null ? -1 : _view.SelectedNode.Index; }
        }

        public void ExpandAll()
        {
            _view.ExpandAll();
        }

        void ISupportInitialize.BeginInit() { _view.BeginUpdate(); }
        void ISupportInitialize.EndInit() { _view.EndUpdate(); }

        private IEnumerable<Node> AllNodes { get { return Nodes.SelectMany(n => n.WithDescendants()); } }

        /// <summary>After nodes come or change: boxes show if any node wants one; expanded nodes open.</summary>
        internal void NodesChanged()
        {
            Node[] all = AllNodes.ToArray();
            // A TreeView shows boxes on all nodes or on none, so once any node has CheckBoxVisible
            // every node shows a box here. The real AdvTree draws a box only on nodes with
            // CheckBoxVisible. OnBeforeCheck makes up for this in part by refusing user clicks on
            // the other nodes.
            bool boxes = all.Any(n => n.CheckBoxVisible);
            if (_view.CheckBoxes != boxes) _view.CheckBoxes = boxes;
            foreach (Node n in all)
                if (n.Expanded && !n.View.IsExpanded) n.View.Expand();
        }

        private static void SetExpanded(TreeNode view, bool expanded)
        {
            Node node = view.Tag as Node;
            if (node != null) node.ExpandedByUser(expanded);
        }

        private void OnBeforeCheck(object sender, TreeViewCancelEventArgs e)
        {
            Node node = e.Node.Tag as Node;
            if (e.Action != TreeViewAction.Unknown && node != null && !node.CheckBoxVisible) e.Cancel = true;
        }

        private void OnAfterCheck(object sender, TreeViewEventArgs e)
        {
            Node node = e.Node.Tag as Node;
            if (node == null || !node.Checked || node.CheckBoxStyle != eCheckBoxStyle.RadioButton) return;
            NodeCollection siblings = e.Node.Parent == null ? Nodes : ((Node)e.Node.Parent.Tag).Nodes;
            foreach (Node other in siblings)
                if (other != node && other.CheckBoxStyle == eCheckBoxStyle.RadioButton && other.Checked) other.Checked = false;
        }

        private void ShowColumns()
        {
            _header.Visible = Columns.Count > 0;
            _header.Invalidate();
        }

        /// <summary>
        /// The header is only painted: it has no mouse handling, so the user can't resize or click
        /// its columns as in the real AdvTree.
        /// </summary>
        private void PaintColumns(object sender, PaintEventArgs e)
        {
            int x = 0;
            foreach (ColumnHeader column in Columns)
            {
                Rectangle r = new Rectangle(x, 0, column.Width.Absolute - 1, _header.Height - 1);
                e.Graphics.DrawRectangle(SystemPens.ControlDark, r);
                TextRenderer.DrawText(e.Graphics, column.Text, Font, r, ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
                x += column.Width.Absolute;
            }
        }
    }

    public class ColumnCollection : Collection<ColumnHeader>
    {
        private readonly Action _changed;

        internal ColumnCollection(Action changed)
        {
            _changed = changed;
        }

        protected override void InsertItem(int index, ColumnHeader item) { base.InsertItem(index, item); _changed(); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); _changed(); }
        protected override void ClearItems() { base.ClearItems(); _changed(); }
    }
}
