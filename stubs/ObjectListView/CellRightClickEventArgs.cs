// Small replacement for the outside ObjectListView library, written for this project.
// Only the members that Adapter uses are provided.

using System;

namespace BrightIdeasSoftware
{
    public class CellRightClickEventArgs : EventArgs
    {
        public CellRightClickEventArgs(object model)
        {
            Model = model;
        }

        /// <summary>
        /// The row object under the mouse, or null when the click was not over a row.
        /// </summary>
        public object Model { get; private set; }
    }
}
