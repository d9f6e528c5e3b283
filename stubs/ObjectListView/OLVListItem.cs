// Small replacement for the outside ObjectListView library, written for this project.
// Only the members that Adapter uses are provided.

using System.Windows.Forms;

namespace BrightIdeasSoftware
{
    /// <summary>
    /// A list row that remembers the object it shows.
    /// </summary>
    public class OLVListItem : ListViewItem
    {
        public OLVListItem(object rowObject)
        {
            RowObject = rowObject;
        }

        public object RowObject { get; set; }
    }
}
