/*
 * Shows a startup form whose status label can be updated from any thread. updateSplashText stores
 * the text in splashText and raises a private event. The constructor wires that event to
 * handleUpdatedSplashText, which moves itself onto the UI thread with Invoke before writing the
 * label, so the calling thread waits until the label shows the text. The version label is filled
 * from Application.ProductVersion during construction.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace adapter.UI
{
    /// <summary>
    /// Borderless, topmost startup form. Progress text may come from a thread other than the one
    /// that created it.
    /// </summary>
    internal sealed class SplashScreen : Form
    {
        private delegate void SplashScreenTextCallBack();
        /// <summary>
        /// Holds the last text passed to updateSplashText. The handler reads this field instead of
        /// taking a parameter, so neither delegate type needs arguments.
        /// </summary>
        public string splashText = "";
        private delegate void splashTextUpdatedEventHandler();
        private event splashTextUpdatedEventHandler splashTextUpdated;

        // Designer controls
        private System.ComponentModel.IContainer components;
        internal System.Windows.Forms.Label Version;
        internal System.Windows.Forms.Label Copyright;
        internal System.Windows.Forms.Label lbl_initializingText;

        // Constructor
        public SplashScreen()
        {
            InitializeComponent();

            // Display version
            this.Version.Text = "Version " + Application.ProductVersion;

            // Deal with splash screen event handling
            splashTextUpdated += new splashTextUpdatedEventHandler(handleUpdatedSplashText);
        }


        /// <summary>
        /// Safe to call from any thread. The text is stored first so that the UI-thread pass reads
        /// the latest value.
        /// </summary>
        internal void updateSplashText(string thisSplashText)
        {
            splashText = thisSplashText;

            // Raising an event with no subscribers would throw, hence the check. The constructor
            // subscribes, so it is normally set.
            if (splashTextUpdated != null)
                splashTextUpdated();
        }

        private void handleUpdatedSplashText()
        {
            if (this.lbl_initializingText.InvokeRequired)
            {
                // Invoke blocks the caller until this method runs again on the UI thread and takes
                // the else branch.
                Invoke((SplashScreenTextCallBack)(handleUpdatedSplashText));
            }
            else
            {
                lbl_initializingText.Text = splashText;
                // Repaints at once, because the UI thread may be busy loading and not processing
                // paint messages.
                lbl_initializingText.Refresh();
            }
        }


        [System.Diagnostics.DebuggerNonUserCode]
        protected override void Dispose(bool disposing)
        {
            try
            {
                // InitializeComponent never assigns components, so it stays null here and nothing
                // is disposed.
                if (disposing && components != null)
                {
                    components.Dispose();
                }
            }
            finally
            {
                // Being in finally, the base form still releases its resources if disposing
                // components throws.
                base.Dispose(disposing);
            }
        }

        [System.Diagnostics.DebuggerStepThrough]
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SplashScreen));
            this.Version = new System.Windows.Forms.Label();
            this.Copyright = new System.Windows.Forms.Label();
            this.lbl_initializingText = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // Version
            // 
            this.Version.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.Version.AutoSize = true;
            this.Version.BackColor = System.Drawing.Color.Transparent;
            this.Version.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Version.ForeColor = System.Drawing.Color.Black;
            this.Version.Location = new System.Drawing.Point(269, 129);
            this.Version.Name = "Version";
            this.Version.Size = new System.Drawing.Size(96, 17);
            this.Version.TabIndex = 3;
            this.Version.Text = "Version #.###";
            this.Version.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // Copyright
            // 
            this.Copyright.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.Copyright.BackColor = System.Drawing.Color.Transparent;
            this.Copyright.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Copyright.ForeColor = System.Drawing.Color.Black;
            this.Copyright.Location = new System.Drawing.Point(202, 154);
            this.Copyright.Name = "Copyright";
            this.Copyright.Size = new System.Drawing.Size(237, 30);
            this.Copyright.TabIndex = 4;
            this.Copyright.Text = "E-mail us at support@vendor.example\r\nCopyright © 2011 by Selmelin.";
            this.Copyright.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lbl_initializingText
            // 
            this.lbl_initializingText.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lbl_initializingText.AutoSize = true;
            this.lbl_initializingText.BackColor = System.Drawing.Color.Transparent;
            this.lbl_initializingText.ForeColor = System.Drawing.Color.Black;
            this.lbl_initializingText.Location = new System.Drawing.Point(2, 196);
            this.lbl_initializingText.Name = "lbl_initializingText";
            this.lbl_initializingText.Size = new System.Drawing.Size(54, 13);
            this.lbl_initializingText.TabIndex = 5;
            this.lbl_initializingText.Text = "Loading...";
            // 
            // SplashScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.LightGray;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ClientSize = new System.Drawing.Size(453, 210);
            this.ControlBox = false;
            this.Controls.Add(this.lbl_initializingText);
            this.Controls.Add(this.Copyright);
            this.Controls.Add(this.Version);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SplashScreen";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.TopMost = true;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
