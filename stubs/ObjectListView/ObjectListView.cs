// Small replacement for the outside ObjectListView library, written for this project.
// Only the members that Adapter uses are provided.

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BrightIdeasSoftware
{
    /// <summary>
    /// A details list view whose rows are objects. Each row is an OLVListItem and each cell
    /// shows the aspect named by its OLVColumn. The rows are drawn here (OwnerDraw).
    /// </summary>
    public class ObjectListView : ListView, ISupportInitialize
    {
        private const int CheckBoxSize = 13;

        private readonly BaseRenderer plainRenderer = new BaseRenderer();
        private readonly Label emptyLabel = new Label();
        private string emptyListMsg = "";
        private bool selectionChangePending;

        public ObjectListView()
        {
            AllColumns = new List<OLVColumn>();
            OverlayText = new TextOverlay();

            // The empty list message is a label over the list, because the item area draws
            // nothing while there are no items.
            emptyLabel.AutoSize = false;
            emptyLabel.UseMnemonic = false;
            emptyLabel.ForeColor = SystemColors.GrayText;
            emptyLabel.Visible = false;
            emptyLabel.DragEnter += (sender, e) => OnDragEnter(e);
            emptyLabel.DragDrop += (sender, e) => OnDragDrop(e);
            Controls.Add(emptyLabel);
        }

        /// <summary>
        /// Raised once after the selection has changed.
        /// </summary>
        public event EventHandler SelectionChanged;

        /// <summary>
        /// Raised when the right mouse button is released over the list.
        /// </summary>
        public event EventHandler<CellRightClickEventArgs> CellRightClick;

        public List<OLVColumn> AllColumns { get; private set; }

        public TextOverlay OverlayText { get; private set; }

        public bool HasCollapsibleGroups { get; set; }

        /// <summary>
        /// Text shown in the middle of the list while it has no rows.
        /// </summary>
        public string EmptyListMsg
        {
            get { return emptyListMsg; }
            set
            {
                emptyListMsg = value ?? "";
                UpdateEmptyMessage();
            }
        }

        public object SelectedObject
        {
            get
            {
                if (SelectedItems.Count == 0)
                {
                    return null;
                }
                return RowObjectOf(SelectedItems[0]);
            }
        }

        public IList SelectedObjects
        {
            get
            {
                ArrayList result = new ArrayList();
                foreach (ListViewItem item in SelectedItems)
                {
                    result.Add(RowObjectOf(item));
                }
                return result;
            }
        }

        public IList CheckedObjects
        {
            get
            {
                ArrayList result = new ArrayList();
                foreach (ListViewItem item in Items)
                {
                    if (item.Checked)
                    {
                        result.Add(RowObjectOf(item));
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// All row objects, in list order. This is a copy, so the list may change while it is
        /// being enumerated.
        /// </summary>
        public IEnumerable Objects
        {
            get
            {
                ArrayList result = new ArrayList();
                foreach (ListViewItem item in Items)
                {
                    result.Add(RowObjectOf(item));
                }
                return result;
            }
        }

        public void AddObject(object rowObject)
        {
            OLVListItem item = new OLVListItem(rowObject);
            FillItem(item);
            Items.Add(item);
            UpdateEmptyMessage();
        }

        public void RemoveObject(object rowObject)
        {
            OLVListItem item = FindItem(rowObject);
            if (item != null)
            {
                Items.Remove(item);
            }
            UpdateEmptyMessage();
        }

        /// <summary>
        /// Makes the row of this object the only selected row.
        /// </summary>
        public void SelectObject(object rowObject)
        {
            OLVListItem item = FindItem(rowObject);
            if (item == null)
            {
                return;
            }

            foreach (ListViewItem selected in SelectedItems)
            {
                if (selected != item)
                {
                    selected.Selected = false;
                }
            }
            item.Selected = true;
            item.Focused = true;
            item.EnsureVisible();
        }

        public void ToggleCheckObject(object rowObject)
        {
            OLVListItem item = FindItem(rowObject);
            if (item != null)
            {
                item.Checked = !item.Checked;
            }
        }

        public void UncheckObject(object rowObject)
        {
            // Conversion events may arrive on another thread.
            if (InvokeRequired)
            {
                BeginInvoke(new Action<object>(UncheckObject), rowObject);
                return;
            }

            OLVListItem item = FindItem(rowObject);
            if (item != null)
            {
                item.Checked = false;
            }
        }

        /// <summary>
        /// Reads the cell texts of this object's row again and redraws it.
        /// </summary>
        public void RefreshObject(object rowObject)
        {
            RefreshItem(FindItem(rowObject));
        }

        public void RefreshItem(OLVListItem item)
        {
            // Items that were removed from the list are ignored.
            if (item == null || item.ListView != this)
            {
                return;
            }
            FillItem(item);
            Invalidate(item.Bounds, true);
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
            UpdateEmptyMessage();
        }

        protected virtual void OnSelectionChanged(EventArgs e)
        {
            EventHandler handler = SelectionChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        protected virtual void OnCellRightClick(CellRightClickEventArgs e)
        {
            EventHandler<CellRightClickEventArgs> handler = CellRightClick;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);

            // One change of selection can raise SelectedIndexChanged several times, so
            // SelectionChanged is raised later, once.
            if (!IsHandleCreated)
            {
                OnSelectionChanged(EventArgs.Empty);
            }
            else if (!selectionChangePending)
            {
                selectionChangePending = true;
                BeginInvoke(new MethodInvoker(RaisePendingSelectionChanged));
            }
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            selectionChangePending = false;
            base.OnHandleDestroyed(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (e.Button == MouseButtons.Right)
            {
                ListViewItem item = GetItemAt(e.X, e.Y);
                object model = item == null ? null : RowObjectOf(item);
                OnCellRightClick(new CellRightClickEventArgs(model));
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            PositionEmptyMessage();
        }

        protected override void OnColumnWidthChanged(ColumnWidthChangedEventArgs e)
        {
            // Mono raises only ColumnWidthChanged, so the limits are applied afterwards.
            OLVColumn column = Columns[e.ColumnIndex] as OLVColumn;
            if (column != null)
            {
                int width = Math.Max(column.Width, column.MinimumWidth);
                if (column.MaximumWidth >= 0)
                {
                    width = Math.Min(width, column.MaximumWidth);
                }
                if (width != column.Width)
                {
                    column.Width = width;
                    return;
                }
            }
            base.OnColumnWidthChanged(e);
        }

        protected override void OnDrawColumnHeader(DrawListViewColumnHeaderEventArgs e)
        {
            e.DrawDefault = true;
            base.OnDrawColumnHeader(e);
        }

        protected override void OnDrawItem(DrawListViewItemEventArgs e)
        {
            // In Details view the cells are drawn in OnDrawSubItem.
            if (View != View.Details)
            {
                e.DrawDefault = true;
            }
            base.OnDrawItem(e);
        }

        protected override void OnDrawSubItem(DrawListViewSubItemEventArgs e)
        {
            base.OnDrawSubItem(e);

            Rectangle bounds = e.Bounds;
            if (e.ColumnIndex == 0)
            {
                // Windows gives the whole row as the bounds of the first cell.
                bounds.Width = Columns[0].Width;
            }

            bool selected = e.Item.Selected && (ContainsFocus || !HideSelection);
            Color backColor = selected ? SystemColors.Highlight : e.Item.BackColor;
            Color foreColor = selected ? SystemColors.HighlightText : e.Item.ForeColor;
            using (Brush back = new SolidBrush(backColor))
            {
                e.Graphics.FillRectangle(back, bounds);
            }

            Rectangle cell = bounds;
            if (e.ColumnIndex == 0 && CheckBoxes)
            {
                // The check box sits at the left of the row, where a click toggles it.
                Rectangle box = new Rectangle(bounds.X + 3, bounds.Y + (bounds.Height - CheckBoxSize) / 2,
                    CheckBoxSize, CheckBoxSize);
                ButtonState state = e.Item.Checked ? ButtonState.Checked : ButtonState.Normal;
                ControlPaint.DrawCheckBox(e.Graphics, box, state | ButtonState.Flat);
                cell.X += CheckBoxSize + 5;
                cell.Width -= CheckBoxSize + 5;
            }

            ColumnHeader header = Columns[e.ColumnIndex];
            OLVColumn column = header as OLVColumn;
            if (column != null && string.IsNullOrEmpty(column.AspectName))
            {
                return;
            }

            object aspect = column == null ? null : column.GetAspect(RowObjectOf(e.Item));
            BaseRenderer renderer = column != null && column.Renderer != null ? column.Renderer : plainRenderer;
            renderer.Render(e.Graphics, cell, aspect, e.SubItem.Text, header.TextAlign, e.Item.Font, foreColor);
        }

        private void RaisePendingSelectionChanged()
        {
            selectionChangePending = false;
            OnSelectionChanged(EventArgs.Empty);
        }

        private static object RowObjectOf(ListViewItem item)
        {
            OLVListItem olvItem = item as OLVListItem;
            return olvItem == null ? null : olvItem.RowObject;
        }

        private OLVListItem FindItem(object rowObject)
        {
            foreach (ListViewItem item in Items)
            {
                OLVListItem olvItem = item as OLVListItem;
                if (olvItem != null && Equals(olvItem.RowObject, rowObject))
                {
                    return olvItem;
                }
            }
            return null;
        }

        private void FillItem(OLVListItem item)
        {
            for (int i = 0; i < Columns.Count; i++)
            {
                OLVColumn column = Columns[i] as OLVColumn;
                string text = column == null ? "" : column.GetAspectText(item.RowObject);
                if (i == 0)
                {
                    item.Text = text;
                }
                else if (i < item.SubItems.Count)
                {
                    item.SubItems[i].Text = text;
                }
                else
                {
                    item.SubItems.Add(text);
                }
            }
        }

        private void UpdateEmptyMessage()
        {
            emptyLabel.Text = emptyListMsg;
            emptyLabel.BackColor = BackColor;
            emptyLabel.AllowDrop = AllowDrop;
            PositionEmptyMessage();

            bool show = Items.Count == 0 && emptyListMsg.Length > 0;
            emptyLabel.Visible = show;
            if (show)
            {
                // Under Mono the item area can be raised over the label, and BringToFront
                // does not help. Adding the shown label again puts it on top.
                Controls.Remove(emptyLabel);
                Controls.Add(emptyLabel);
            }
        }

        private void PositionEmptyMessage()
        {
            emptyLabel.Size = emptyLabel.PreferredSize;
            emptyLabel.Location = new Point(Math.Max(0, (ClientSize.Width - emptyLabel.Width) / 2),
                Math.Max(0, (ClientSize.Height - emptyLabel.Height) / 2));
        }
    }
}
