// Small replacement for the outside ImageComboBox library, written for this project.
// Only the members that Adapter uses are provided.

namespace ImageComboBox
{
    /// <summary>
    /// One entry of an ImageComboBox: a text with an optional image from the box's ImageList.
    /// </summary>
    public class ImageComboBoxItem
    {
        public ImageComboBoxItem()
        {
            Text = "";
            ImageIndex = -1;
        }

        public string Text { get; set; }

        public object Tag { get; set; }

        /// <summary>
        /// Index into the ImageList of the box; -1 means no image.
        /// </summary>
        public int ImageIndex { get; set; }

        public override string ToString()
        {
            return Text;
        }
    }
}
