// Stand-in for the DevExpress XtraTreeList controls TreeList, TreeListColumn and TreeListNode,
// built on plain System.Windows.Forms for this project, with only the members the project calls.
// The TreeList shows its DataSource's rows as a tree in a TreeView.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
    /// <summary>Stand-in for the DevExpress TreeList: shows the rows of DataSource as a tree. A row
    /// whose ParentFieldName value equals another row's KeyFieldName value is that row's child; the
    /// others are roots. A node's text is its row's value of the first visible column's field.
    /// </summary>
    public class TreeList : Control, ISupportInitialize
    {
        private readonly TreeView tree;
        private readonly Label header;
        private readonly TreeListColumnCollection columns = new TreeListColumnCollection();
        private readonly TreeListOptionsBehavior optionsBehavior = new TreeListOptionsBehavior();
        private readonly TreeListOptionsMenu optionsMenu = new TreeListOptionsMenu();
        private readonly TreeListOptionsView optionsView = new TreeListOptionsView();
        private object dataSource;
        private bool initializing;

        public TreeList()
        {
            // Focus goes to the inner tree, as it does into a Panel's controls.
            SetStyle(ControlStyles.Selectable, false);
            tree = new TreeView();
            tree.Dock = DockStyle.Fill;
            tree.HideSelection = false;
            tree.DoubleClick += (sender, e) => OnDoubleClick(e);

            // Column header, showing the caption of the node text's column.
            header = new Label();
            header.Dock = DockStyle.Top;
            header.Height = 20;
            header.BorderStyle = BorderStyle.FixedSingle;
            header.TextAlign = ContentAlignment.MiddleLeft;

            Controls.Add(tree);
            Controls.Add(header);
        }

        public TreeListColumnCollection Columns
        {
            get { return columns; }
        }

        public string KeyFieldName { get; set; }

        public string ParentFieldName { get; set; }

        public TreeListOptionsBehavior OptionsBehavior
        {
            get { return optionsBehavior; }
        }

        public TreeListOptionsMenu OptionsMenu
        {
            get { return optionsMenu; }
        }

        public TreeListOptionsView OptionsView
        {
            get { return optionsView; }
        }

        /// <summary>Kept only; the project's image art is not available.</summary>
        public object SelectImageList { get; set; }

        /// <summary>The rows shown (a DataTable here). Setting it rebuilds the tree, all nodes
        /// expanded and the first focused.</summary>
        public object DataSource
        {
            get { return dataSource; }
            set
            {
                dataSource = value;
                Bind();
            }
        }

        /// <summary>The selected node, or null when none is.</summary>
        public TreeListNode FocusedNode
        {
            get { return tree.SelectedNode == null ? null : (TreeListNode)tree.SelectedNode.Tag; }
        }

        void ISupportInitialize.BeginInit()
        {
            initializing = true;
        }

        void ISupportInitialize.EndInit()
        {
            initializing = false;
            Bind();
        }

        private void Bind()
        {
            if (initializing)
                return;

            TreeListColumn textColumn = columns.Items.Where(c => c.Visible).OrderBy(c => c.VisibleIndex)
                .FirstOrDefault();
            header.Text = textColumn == null ? string.Empty : textColumn.Caption;

            tree.BeginUpdate();
            try
            {
                tree.Nodes.Clear();

                List<TreeListNode> nodes = new List<TreeListNode>();
                Dictionary<string, TreeListNode> byKey = new Dictionary<string, TreeListNode>();
                foreach (object item in DataItems.GetList(dataSource))
                {
                    TreeListNode node = new TreeListNode(this, item);
                    node.TreeNode.Text = textColumn == null ? string.Empty : node.TextOf(textColumn);
                    nodes.Add(node);
                    string key = KeyText(DataItems.GetValue(item, KeyFieldName));
                    if (key != null && !byKey.ContainsKey(key))
                        byKey.Add(key, node);
                }

                foreach (TreeListNode node in nodes)
                {
                    TreeListNode parent;
                    string parentKey = KeyText(DataItems.GetValue(node.Item, ParentFieldName));
                    if (parentKey != null && byKey.TryGetValue(parentKey, out parent))
                        parent.TreeNode.Nodes.Add(node.TreeNode);
                    else
                        tree.Nodes.Add(node.TreeNode);
                }

                tree.ExpandAll();
                if (tree.Nodes.Count > 0)
                    tree.SelectedNode = tree.Nodes[0];
            }
            finally
            {
                tree.EndUpdate();
            }
        }

        internal TreeListColumn ColumnAt(int index)
        {
            return columns.Items[index];
        }

        /// <summary>A key value as text, so that keys of different number types still match; null
        /// for no value.</summary>
        private static string KeyText(object value)
        {
            if (value == null || value is DBNull)
                return null;
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }
    }

    public class TreeListOptionsBehavior
    {
        /// <summary>Kept only.</summary>
        public bool PopulateServiceColumns { get; set; }
    }

    public class TreeListOptionsMenu
    {
        public TreeListOptionsMenu()
        {
            EnableColumnMenu = true;
            EnableFooterMenu = true;
        }

        /// <summary>Kept only; this stand-in has no column menu.</summary>
        public bool EnableColumnMenu { get; set; }

        /// <summary>Kept only; this stand-in has no footer menu.</summary>
        public bool EnableFooterMenu { get; set; }
    }

    public class TreeListOptionsView
    {
        /// <summary>Kept only; this stand-in has no summary footer.</summary>
        public bool ShowSummaryFooter { get; set; }
    }
}

namespace DevExpress.XtraTreeList.Columns
{
    /// <summary>Stand-in for the DevExpress TreeListColumn: a column bound to a field by
    /// FieldName.</summary>
    public class TreeListColumn
    {
        private readonly TreeListOptionsColumn optionsColumn = new TreeListOptionsColumn();

        public TreeListColumn()
        {
            Caption = string.Empty;
            FieldName = string.Empty;
            Name = string.Empty;
            VisibleIndex = -1;
        }

        public string Caption { get; set; }

        public string FieldName { get; set; }

        public string Name { get; set; }

        public TreeListOptionsColumn OptionsColumn
        {
            get { return optionsColumn; }
        }

        public bool Visible { get; set; }

        public int VisibleIndex { get; set; }
    }

    public class TreeListOptionsColumn
    {
        public TreeListOptionsColumn()
        {
            AllowEdit = true;
            AllowFocus = true;
        }

        /// <summary>Kept only; nodes are never edited in this stand-in.</summary>
        public bool AllowEdit { get; set; }

        /// <summary>Kept only.</summary>
        public bool AllowFocus { get; set; }
    }

    public class TreeListColumnCollection
    {
        private readonly List<TreeListColumn> items = new List<TreeListColumn>();

        public void AddRange(TreeListColumn[] columns)
        {
            items.AddRange(columns);
        }

        internal List<TreeListColumn> Items
        {
            get { return items; }
        }
    }
}

namespace DevExpress.XtraTreeList.Nodes
{
    /// <summary>Stand-in for the DevExpress TreeListNode: one row of a TreeList.</summary>
    public class TreeListNode
    {
        private readonly TreeList owner;
        private readonly object item;
        private readonly TreeNode treeNode;

        internal TreeListNode(TreeList owner, object item)
        {
            this.owner = owner;
            this.item = item;
            treeNode = new TreeNode();
            treeNode.Tag = this;
        }

        public bool HasChildren
        {
            get { return treeNode.Nodes.Count > 0; }
        }

        /// <summary>The parent node, or null for a root.</summary>
        public TreeListNode ParentNode
        {
            get { return treeNode.Parent == null ? null : (TreeListNode)treeNode.Parent.Tag; }
        }

        internal object Item
        {
            get { return item; }
        }

        internal TreeNode TreeNode
        {
            get { return treeNode; }
        }

        /// <summary>The text of this node's row's value of the field of the column at
        /// columnIndex in the tree list's Columns.</summary>
        public string GetDisplayText(int columnIndex)
        {
            return TextOf(owner.ColumnAt(columnIndex));
        }

        internal string TextOf(TreeListColumn column)
        {
            object value = DataItems.GetValue(item, column.FieldName);
            return value == null || value is DBNull ? string.Empty : Convert.ToString(value, CultureInfo.CurrentCulture);
        }
    }
}
