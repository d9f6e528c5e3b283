// Small replacement for the outside ObjectListView library, written for this project.
// Only the members that Adapter uses are provided.

using System.Drawing;

namespace BrightIdeasSoftware
{
    /// <summary>
    /// Settings for a text shown over the list. They are stored only; nothing draws them.
    /// </summary>
    public class TextOverlay
    {
        public TextOverlay()
        {
            Alignment = ContentAlignment.MiddleCenter;
            Text = "";
        }

        public ContentAlignment Alignment { get; set; }

        public string Text { get; set; }
    }
}
