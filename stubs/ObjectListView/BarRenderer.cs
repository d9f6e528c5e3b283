// Small replacement for the outside ObjectListView library, written for this project.
// Only the members that Adapter uses are provided.

using System;
using System.Drawing;
using System.Windows.Forms;

namespace BrightIdeasSoftware
{
    /// <summary>
    /// Draws one cell. The base version draws the cell text.
    /// </summary>
    public class BaseRenderer
    {
        public virtual void Render(Graphics g, Rectangle bounds, object aspect, string text,
            HorizontalAlignment alignment, Font font, Color foreColor)
        {
            TextFormatFlags flags = TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine |
                TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix;
            if (alignment == HorizontalAlignment.Center)
            {
                flags |= TextFormatFlags.HorizontalCenter;
            }
            else if (alignment == HorizontalAlignment.Right)
            {
                flags |= TextFormatFlags.Right;
            }

            Rectangle textBounds = Rectangle.Inflate(bounds, -3, 0);
            TextRenderer.DrawText(g, text, font, textBounds, foreColor, flags);
        }
    }

    /// <summary>
    /// Draws an int aspect from 0 to 100 as a bar filling that share of the cell.
    /// </summary>
    public class BarRenderer : BaseRenderer
    {
        public BarRenderer()
        {
            BackgroundColor = Color.Green;
        }

        public Color BackgroundColor { get; set; }

        public override void Render(Graphics g, Rectangle bounds, object aspect, string text,
            HorizontalAlignment alignment, Font font, Color foreColor)
        {
            int percent = 0;
            if (aspect is int)
            {
                percent = Math.Max(0, Math.Min(100, (int)aspect));
            }

            Rectangle frame = Rectangle.Inflate(bounds, -3, -3);
            if (frame.Width <= 0 || frame.Height <= 0)
            {
                return;
            }

            using (Brush back = new SolidBrush(SystemColors.Window))
            {
                g.FillRectangle(back, frame);
            }
            int filled = frame.Width * percent / 100;
            if (filled > 0)
            {
                using (Brush bar = new SolidBrush(BackgroundColor))
                {
                    g.FillRectangle(bar, frame.X, frame.Y, filled, frame.Height);
                }
            }
            g.DrawRectangle(SystemPens.ControlDark, frame.X, frame.Y, frame.Width - 1, frame.Height - 1);
        }
    }
}
