using System;
using System.Windows.Forms;
using adapter.Properties;

namespace adapter.UI
{
    /// <summary>
    /// Shown at start while the setting welcomeScreenShown is true, and from the File menu.
    /// </summary>
    internal class Welcome : Form
    {
        private System.ComponentModel.IContainer components = null;
        private Label lblWelcome;
        internal CheckBox cbShowAtStartup;
        private Button btnClose;

        internal Welcome()
        {
            InitializeComponent();
            cbShowAtStartup.Checked = Settings.Default.welcomeScreenShown;
            cbShowAtStartup.CheckedChanged += new EventHandler(cbShowAtStartup_CheckedChanged);
        }

        private void cbShowAtStartup_CheckedChanged(object sender, EventArgs e)
        {
            Settings.Default.welcomeScreenShown = cbShowAtStartup.Checked;
            Settings.Default.Save();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblWelcome = new System.Windows.Forms.Label();
            this.cbShowAtStartup = new System.Windows.Forms.CheckBox();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblWelcome
            // 
            this.lblWelcome.Location = new System.Drawing.Point(12, 12);
            this.lblWelcome.Name = "lblWelcome";
            this.lblWelcome.Size = new System.Drawing.Size(376, 110);
            this.lblWelcome.TabIndex = 0;
            this.lblWelcome.Text = "Welcome to Adapter!\r\n\r\nChoose Video, Audio or Image, add your files with Add or by dragging them onto the list, pick an output format and press Start.\r\n\r\nThe Download tab catches videos you watch while browsing.";
            // 
            // cbShowAtStartup
            // 
            this.cbShowAtStartup.AutoSize = true;
            this.cbShowAtStartup.Location = new System.Drawing.Point(15, 132);
            this.cbShowAtStartup.Name = "cbShowAtStartup";
            this.cbShowAtStartup.Size = new System.Drawing.Size(180, 17);
            this.cbShowAtStartup.TabIndex = 1;
            this.cbShowAtStartup.Text = "Show this screen at startup";
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(313, 128);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 2;
            this.btnClose.Text = "Close";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // Welcome
            // 
            this.AcceptButton = this.btnClose;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(400, 163);
            this.Controls.Add(this.lblWelcome);
            this.Controls.Add(this.cbShowAtStartup);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Welcome";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Welcome to Adapter";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
