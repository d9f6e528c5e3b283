using System;

namespace adapter {
    /// <summary>
    /// A data receive event argumnet
    /// </summary>
    public class DataReceivedEventArgs : EventArgs {

        /// <summary>
        /// text
        /// </summary>
        public string Text;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="text">text</param>
        public DataReceivedEventArgs(string text) {
            // Stored as passed, with no copying or trimming; a null text stays null.
            this.Text = text;
        }
    }
}
