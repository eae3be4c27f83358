using System;
using System.Drawing;
using System.Windows.Forms;

namespace ListViewCust
{
	public delegate void SubItemEventHandler(object sender, SubItemEventArgs e);
	public delegate void SubItemEndEditingEventHandler(object sender, SubItemEndEditingEventArgs e);
	public delegate void EndEditCustActionhandler(ListViewItem item, int index, object ctrl);

	public class SubItemEventArgs : EventArgs
	{
		private ListViewItem item;
		private int subItem;

		public SubItemEventArgs(ListViewItem item, int subItem)
		{
			this.item = item;
			this.subItem = subItem;
		}

		public ListViewItem Item
		{
			get
			{
				return item;
			}
		}

		public int SubItem
		{
			get
			{
				return subItem;
			}
		}
	}

	public class SubItemEndEditingEventArgs : SubItemEventArgs
	{
		private string displayText;

		public SubItemEndEditingEventArgs(ListViewItem item, int subItem, string displayText) : base(item, subItem)
		{
			this.displayText = displayText;
		}

		/// <summary>
		/// The text the cell gets; a handler may change it.
		/// </summary>
		public string DisplayText
		{
			get
			{
				return displayText;
			}
			set
			{
				displayText = value;
			}
		}
	}

	/// <summary>
	/// A list view whose cells can be edited in place. A click on a cell (a double click when
	/// DoubleClickActivation is set) raises SubItemClicked; its handler may lay an editor control
	/// of the same parent over the cell with StartEditing. EndEditing(true), Enter or leaving the
	/// editor puts the editor's text into the cell through SubItemEndEditing and then raises
	/// EndEditCustAction; Escape or EndEditing(false) drops the edit. The editor gets its own
	/// place, and its place in the z-order, back afterwards.
	/// </summary>
	public class ListViewCust : ListView
	{
		private bool doubleClickActivation = false;
		private Control editor = null;
		private ListViewItem editItem = null;
		private int editSubItem = -1;
		private Rectangle editorBounds;
		private bool editorVisible;
		private int editorIndex;

		public event SubItemEventHandler SubItemClicked;
		public event SubItemEndEditingEventHandler SubItemEndEditing;
		public event EndEditCustActionhandler EndEditCustAction;

		public bool DoubleClickActivation
		{
			get
			{
				return doubleClickActivation;
			}
			set
			{
				doubleClickActivation = value;
			}
		}

		/// <summary>
		/// Mono leaves the column headers blank when their texts change while the list is hidden,
		/// as on another tab page when the language is switched; the list is laid out again when
		/// it is shown.
		/// </summary>
		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);
			if(Visible)
			{
				BeginUpdate();
				EndUpdate();
			}
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			if(!doubleClickActivation && e.Button == MouseButtons.Left)
				subItemClicked(e.X, e.Y);
		}

		protected override void OnDoubleClick(EventArgs e)
		{
			base.OnDoubleClick(e);
			if(doubleClickActivation)
			{
				Point p = PointToClient(Cursor.Position);
				subItemClicked(p.X, p.Y);
			}
		}

		private void subItemClicked(int x, int y)
		{
			ListViewItem item = GetItemAt(x, y);
			if(item == null || SubItemClicked == null)
				return;
			for(int i = 0; i < item.SubItems.Count; i++)
			{
				Rectangle r = item.SubItems[i].Bounds;
				// The first sub-item's bounds span the whole row, so it only takes what lies left
				// of the second column.
				if(i == 0 && item.SubItems.Count > 1)
					r.Width = item.SubItems[1].Bounds.Left - r.Left;
				if(x >= r.Left && x < r.Right)
				{
					SubItemClicked(this, new SubItemEventArgs(item, i));
					return;
				}
			}
		}

		public void StartEditing(Control c, ListViewItem item, int subItem)
		{
			EndEditing(true);
			if(c == null)
				return;
			Rectangle r = item.SubItems[subItem].Bounds;
			r.Offset(Left, Top);
			// The editor's own value is set before the edit counts as begun, so the change events
			// it raises do not end it at once.
			ComboBox combo = c as ComboBox;
			if(combo != null)
			{
				combo.SelectedIndex = -1;
				for(int i = 0; i < combo.Items.Count; i++)
					if(combo.Items[i].ToString() == item.SubItems[subItem].Text)
						combo.SelectedIndex = i;
			}
			else if(!(c is CheckBox))
				c.Text = item.SubItems[subItem].Text;
			editorBounds = c.Bounds;
			editorVisible = c.Visible;
			editorIndex = c.Parent.Controls.GetChildIndex(c);
			c.Bounds = new Rectangle(r.Left, r.Top, r.Width, Math.Max(r.Height, c.Height));
			c.Visible = true;
			c.BringToFront();
			c.Focus();
			c.Leave += new EventHandler(editorLeave);
			c.KeyPress += new KeyPressEventHandler(editorKeyPress);
			editor = c;
			editItem = item;
			editSubItem = subItem;
		}

		public void EndEditing(bool accept)
		{
			if(editor == null)
				return;
			Control c = editor;
			editor = null;
			c.Leave -= new EventHandler(editorLeave);
			c.KeyPress -= new KeyPressEventHandler(editorKeyPress);
			if(accept)
			{
				SubItemEndEditingEventArgs e = new SubItemEndEditingEventArgs(editItem, editSubItem, c.Text);
				if(SubItemEndEditing != null)
					SubItemEndEditing(this, e);
				editItem.SubItems[editSubItem].Text = e.DisplayText;
				if(EndEditCustAction != null)
					EndEditCustAction(editItem, editSubItem, c);
			}
			c.Bounds = editorBounds;
			c.Visible = editorVisible;
			c.Parent.Controls.SetChildIndex(c, editorIndex);
			editItem = null;
			editSubItem = -1;
		}

		private void editorLeave(object sender, EventArgs e)
		{
			EndEditing(true);
		}

		private void editorKeyPress(object sender, KeyPressEventArgs e)
		{
			if(e.KeyChar == (char)Keys.Enter)
				EndEditing(true);
			else if(e.KeyChar == (char)Keys.Escape)
				EndEditing(false);
		}
	}
}
