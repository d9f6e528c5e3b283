/*
 * Shows a fixed-size dialog centred on its parent with the product name, the running application's
 * version and an OK button that closes it; OK is also the accept button, so Enter closes it too.
 */
using System;
using System.Windows.Forms;

namespace adapter.UI
{
    internal class AboutDialog : Form
    {
        private System.ComponentModel.IContainer components = null;
        private Label lblProductName;
        internal Label lblVersion;
        private Label lblCopyright;
        private Button btnOK;

        internal AboutDialog()
        {
            InitializeComponent();
            // This replaces the designer's placeholder text, so it has to run after
            // InitializeComponent has created the label.
            this.lblVersion.Text = "Version " + Application.ProductVersion;
        }

        private void btnOK_Click(object sender, EventArgs e)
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
            this.lblProductName = new System.Windows.Forms.Label();
            this.lblVersion = new System.Windows.Forms.Label();
            this.lblCopyright = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblProductName
            // 
            this.lblProductName.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Bold);
            this.lblProductName.Location = new System.Drawing.Point(12, 12);
            this.lblProductName.Name = "lblProductName";
            this.lblProductName.Size = new System.Drawing.Size(296, 26);
            this.lblProductName.TabIndex = 0;
            this.lblProductName.Text = "Adapter";
            // 
            // lblVersion
            // 
            this.lblVersion.Location = new System.Drawing.Point(12, 44);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new System.Drawing.Size(296, 16);
            this.lblVersion.TabIndex = 1;
            this.lblVersion.Text = "Version #.###";
            // 
            // lblCopyright
            // 
            this.lblCopyright.Location = new System.Drawing.Point(12, 66);
            this.lblCopyright.Name = "lblCopyright";
            this.lblCopyright.Size = new System.Drawing.Size(296, 32);
            this.lblCopyright.TabIndex = 2;
            this.lblCopyright.Text = "E-mail us at support@vendor.example\r\nCopyright © 2011 by Selmelin.";
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(233, 104);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 3;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // AboutDialog
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(320, 139);
            this.Controls.Add(this.lblProductName);
            this.Controls.Add(this.lblVersion);
            this.Controls.Add(this.lblCopyright);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "About Adapter";
            this.ResumeLayout(false);
        }
    }
}
