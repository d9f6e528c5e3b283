// Small replacement for the outside ImageComboBox library, written for this project.
// Only the members that Adapter uses are provided.

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace ImageComboBox
{
    /// <summary>
    /// Gives owner-drawn menu items an image from an ImageList. It measures and draws each
    /// item passed to SetMenuImage: the image at IconSize, then the item text.
    /// </summary>
    public class MenuImage : Component
    {
        private const int Margin = 3;
        private const int TextGap = 6;

        private readonly Dictionary<MenuItem, int> imageIndexes = new Dictionary<MenuItem, int>();

        public MenuImage(IContainer container)
        {
            IconSize = new Size(16, 16);
            if (container != null)
            {
                container.Add(this);
            }
        }

        public Size IconSize { get; set; }

        public ImageList ImageList { get; set; }

        /// <summary>
        /// Sets the image of an item by its index in ImageList, given as text such as "6".
        /// "-1" or text that is not a number means no image. The item must have OwnerDraw set.
        /// </summary>
        public void SetMenuImage(MenuItem item, string imageIndex)
        {
            int index;
            if (!int.TryParse(imageIndex, NumberStyles.Integer, CultureInfo.InvariantCulture, out index))
            {
                index = -1;
            }

            if (!imageIndexes.ContainsKey(item))
            {
                item.MeasureItem += OnMeasureItem;
                item.DrawItem += OnDrawItem;
                item.Disposed += OnItemDisposed;
            }
            imageIndexes[item] = index;
        }

        private void OnMeasureItem(object sender, MeasureItemEventArgs e)
        {
            MenuItem item = (MenuItem)sender;
            Size textSize = TextRenderer.MeasureText(e.Graphics, item.Text, SystemInformation.MenuFont);
            e.ItemWidth = Margin + IconSize.Width + TextGap + textSize.Width + Margin;
            e.ItemHeight = Math.Max(IconSize.Height, textSize.Height) + 2 * Margin;
        }

        private void OnDrawItem(object sender, DrawItemEventArgs e)
        {
            MenuItem item = (MenuItem)sender;
            bool selected = (e.State & DrawItemState.Selected) != 0;

            Color backColor = selected ? SystemColors.Highlight : SystemColors.Menu;
            Color foreColor = selected ? SystemColors.HighlightText : SystemColors.MenuText;
            if (!item.Enabled)
            {
                foreColor = SystemColors.GrayText;
            }

            using (Brush back = new SolidBrush(backColor))
            {
                e.Graphics.FillRectangle(back, e.Bounds);
            }

            int index;
            if (ImageList != null && imageIndexes.TryGetValue(item, out index) &&
                index >= 0 && index < ImageList.Images.Count)
            {
                int y = e.Bounds.Y + (e.Bounds.Height - IconSize.Height) / 2;
                ImageList.Draw(e.Graphics, e.Bounds.X + Margin, y, IconSize.Width, IconSize.Height, index);
            }

            int textX = e.Bounds.X + Margin + IconSize.Width + TextGap;
            Rectangle textBounds = new Rectangle(textX, e.Bounds.Y, Math.Max(0, e.Bounds.Right - textX), e.Bounds.Height);
            TextRenderer.DrawText(e.Graphics, item.Text, SystemInformation.MenuFont, textBounds, foreColor,
                TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.Left);
        }

        private void OnItemDisposed(object sender, EventArgs e)
        {
            imageIndexes.Remove((MenuItem)sender);
        }
    }
}
