// Small replacement for the outside ObjectListView library, written for this project.
// Only the members that Adapter uses are provided.

using System.Reflection;
using System.Windows.Forms;

namespace BrightIdeasSoftware
{
    /// <summary>
    /// A column whose cells show one property (the aspect) of each row object.
    /// </summary>
    public class OLVColumn : ColumnHeader
    {
        public OLVColumn()
        {
            MaximumWidth = -1;
        }

        /// <summary>
        /// Name of a property of the row object, public or not. A column without one shows
        /// nothing but the check box.
        /// </summary>
        public string AspectName { get; set; }

        public int MinimumWidth { get; set; }

        /// <summary>
        /// -1 means no limit.
        /// </summary>
        public int MaximumWidth { get; set; }

        /// <summary>
        /// Draws the cells of this column; null means plain text.
        /// </summary>
        public BaseRenderer Renderer { get; set; }

        internal object GetAspect(object rowObject)
        {
            if (rowObject == null || string.IsNullOrEmpty(AspectName))
            {
                return null;
            }

            PropertyInfo property = rowObject.GetType().GetProperty(AspectName,
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (property == null)
            {
                return null;
            }
            return property.GetValue(rowObject, null);
        }

        internal string GetAspectText(object rowObject)
        {
            object value = GetAspect(rowObject);
            return value == null ? "" : value.ToString();
        }
    }
}
