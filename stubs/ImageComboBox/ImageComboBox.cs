// Small replacement for the outside ImageComboBox library, written for this project.
// Only the members that Adapter uses are provided.

using System;
using System.Drawing;
using System.Windows.Forms;

namespace ImageComboBox
{
    /// <summary>
    /// A combo box that draws each item's image and text.
    /// </summary>
    public class ImageComboBox : ComboBox
    {
        private readonly ImageComboBoxItemCollection items;
        private ImageList imageList;

        public ImageComboBox()
        {
            DrawMode = DrawMode.OwnerDrawFixed;
            DropDownStyle = ComboBoxStyle.DropDownList;
            items = new ImageComboBoxItemCollection(base.Items);
        }

        public ImageList ImageList
        {
            get { return imageList; }
            set
            {
                imageList = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Space in pixels left of each item.
        /// </summary>
        public int Indent { get; set; }

        /// <summary>
        /// The items of the box, typed as ImageComboBoxItem. They are kept in the normal
        /// combo box items, so SelectedIndex and SelectedItem work as usual.
        /// </summary>
        public new ImageComboBoxItemCollection Items
        {
            get { return items; }
        }

        /// <summary>
        /// Closes the list once an item is chosen: Mono does not pass on the CB_SHOWDROPDOWN
        /// message that the program sends for this.
        /// </summary>
        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            DroppedDown = false;
            base.OnSelectedIndexChanged(e);
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();

            if (e.Index >= 0 && e.Index < base.Items.Count)
            {
                object entry = base.Items[e.Index];
                ImageComboBoxItem item = entry as ImageComboBoxItem;
                int x = e.Bounds.X + Indent + 2;

                if (item != null && imageList != null && item.ImageIndex >= 0 &&
                    item.ImageIndex < imageList.Images.Count)
                {
                    Size imageSize = imageList.ImageSize;
                    int height = Math.Min(imageSize.Height, e.Bounds.Height - 2);
                    int width = imageSize.Width * height / Math.Max(1, imageSize.Height);
                    int y = e.Bounds.Y + (e.Bounds.Height - height) / 2;
                    imageList.Draw(e.Graphics, x, y, width, height, item.ImageIndex);
                    x += width + 4;
                }

                Rectangle textBounds = new Rectangle(x, e.Bounds.Y, Math.Max(0, e.Bounds.Right - x), e.Bounds.Height);
                TextRenderer.DrawText(e.Graphics, GetItemText(entry), e.Font, textBounds, e.ForeColor,
                    TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine |
                    TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
            }

            e.DrawFocusRectangle();
            base.OnDrawItem(e);
        }
    }

    /// <summary>
    /// Typed view of the items of an ImageComboBox.
    /// </summary>
    public class ImageComboBoxItemCollection
    {
        private readonly ComboBox.ObjectCollection items;

        internal ImageComboBoxItemCollection(ComboBox.ObjectCollection items)
        {
            this.items = items;
        }

        public ImageComboBoxItem this[int index]
        {
            get { return items[index] as ImageComboBoxItem; }
        }

        public int Count
        {
            get { return items.Count; }
        }

        public int Add(ImageComboBoxItem item)
        {
            return items.Add(item);
        }

        public void Clear()
        {
            items.Clear();
        }
    }
}
