// Stand-in for Lyquidity.Controls.ExtendedListViews.TreeListView, a third-party
// tree-with-columns control that no package registry serves. Only the members
// BspShoe's views call; the tree is drawn as indented rows of a details ListView.
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;

namespace Lyquidity.Controls.ExtendedListViews
{
	public class TreeListView : ListView
	{
		private TreeListNodeCollection _Nodes;
		private Color _ColumnSortColor;
		private Color _ColumnTrackColor;
		private Color _GridLineColor;
		private Color _RowSelectColor;
		private Color _RowTrackColor;
		private ContextMenu _HeaderMenu;
		private ContextMenu _ItemMenu;
		private int _ItemHeight;
		private bool _ShowLines;
		private bool _ShowRootLines;

		public event EventHandler SelectedItemChanged;

		public TreeListView()
		{
			_Nodes = new TreeListNodeCollection(this);
			this.View = View.Details;
			this.FullRowSelect = true;
			this.HideSelection = false;
			this.MultiSelect = false;
		}

		public TreeListNodeCollection Nodes { get { return _Nodes; } }
		public Color ColumnSortColor { get { return _ColumnSortColor; } set { _ColumnSortColor = value; } }
		public Color ColumnTrackColor { get { return _ColumnTrackColor; } set { _ColumnTrackColor = value; } }
		public Color GridLineColor { get { return _GridLineColor; } set { _GridLineColor = value; } }
		public Color RowSelectColor { get { return _RowSelectColor; } set { _RowSelectColor = value; } }
		public Color RowTrackColor { get { return _RowTrackColor; } set { _RowTrackColor = value; } }
		public ContextMenu HeaderMenu { get { return _HeaderMenu; } set { _HeaderMenu = value; } }
		public ContextMenu ItemMenu { get { return _ItemMenu; } set { _ItemMenu = value; } }
		public int ItemHeight { get { return _ItemHeight; } set { _ItemHeight = value; } }
		public bool ShowLines { get { return _ShowLines; } set { _ShowLines = value; } }
		public bool ShowRootLines { get { return _ShowRootLines; } set { _ShowRootLines = value; } }

		public TreeListNodeCollection SelectedNodes
		{
			get
			{
				TreeListNodeCollection selected = new TreeListNodeCollection(null);
				foreach (ListViewItem item in this.SelectedItems)
				{
					selected.Add((TreeListNode)item.Tag);
				}
				return selected;
			}
		}

		public override void Refresh()
		{
			RebuildRows();
			base.Refresh();
		}

		internal void RebuildRows()
		{
			this.BeginUpdate();
			this.Items.Clear();
			AddRows(_Nodes, 0);
			this.EndUpdate();
		}

		private void AddRows(TreeListNodeCollection nodes, int depth)
		{
			foreach (TreeListNode node in nodes)
			{
				string mark = node.Nodes.Count == 0 ? "   " : (node.IsExpanded ? "[-] " : "[+] ");
				ListViewItem item = new ListViewItem(new string(' ', depth * 4) + mark + node.Text);
				item.Tag = node;
				item.UseItemStyleForSubItems = node.UseItemStyleForSubItems;
				if (!node.ForeColor.IsEmpty)
				{
					item.ForeColor = node.ForeColor;
				}
				foreach (ContainerSubListViewItem subItem in node.SubItems)
				{
					item.SubItems.Add(subItem.Text);
				}
				this.Items.Add(item);
				if (node.IsExpanded)
				{
					AddRows(node.Nodes, depth + 1);
				}
			}
		}

		protected override void OnDoubleClick(EventArgs e)
		{
			if (this.SelectedItems.Count > 0)
			{
				int index = this.SelectedIndices[0];
				TreeListNode node = (TreeListNode)this.Items[index].Tag;
				node.IsExpanded = !node.IsExpanded;
				RebuildRows();
				this.Items[index].Selected = true;
			}
			base.OnDoubleClick(e);
		}

		protected override void OnSelectedIndexChanged(EventArgs e)
		{
			base.OnSelectedIndexChanged(e);
			if (SelectedItemChanged != null)
			{
				SelectedItemChanged(this, e);
			}
		}
	}

	public class TreeListNode
	{
		private string _Text = string.Empty;
		private Color _ForeColor = Color.Empty;
		private object _Tag;
		private bool _IsExpanded;
		private bool _UseItemStyleForSubItems = true;
		private TreeListNodeCollection _Nodes = new TreeListNodeCollection(null);
		private ContainerSubListViewItemCollection _SubItems = new ContainerSubListViewItemCollection();

		public string Text { get { return _Text; } set { _Text = value; } }
		public Color ForeColor { get { return _ForeColor; } set { _ForeColor = value; } }
		public object Tag { get { return _Tag; } set { _Tag = value; } }
		public bool IsExpanded { get { return _IsExpanded; } set { _IsExpanded = value; } }
		public bool UseItemStyleForSubItems { get { return _UseItemStyleForSubItems; } set { _UseItemStyleForSubItems = value; } }
		public TreeListNodeCollection Nodes { get { return _Nodes; } }
		public ContainerSubListViewItemCollection SubItems { get { return _SubItems; } }

		public void Expand()
		{
			_IsExpanded = true;
		}
	}

	public class TreeListNodeCollection : CollectionBase
	{
		private TreeListView _Owner;

		internal TreeListNodeCollection(TreeListView owner)
		{
			_Owner = owner;
		}

		public TreeListNode this[int index]
		{
			get { return (TreeListNode)List[index]; }
		}

		public void Add(TreeListNode node)
		{
			List.Add(node);
		}

		protected override void OnClearComplete()
		{
			if (_Owner != null)
			{
				_Owner.RebuildRows();
			}
		}

		protected override void OnRemoveComplete(int index, object value)
		{
			OnClearComplete();
		}
	}

	public class ContainerSubListViewItem
	{
		private string _Text;

		public ContainerSubListViewItem(string text)
		{
			_Text = text;
		}

		public string Text { get { return _Text; } }
	}

	public class ContainerSubListViewItemCollection : CollectionBase
	{
		public void Add(string text)
		{
			List.Add(new ContainerSubListViewItem(text));
		}
	}
}
