/*
 * Shows a small dialog that stays on top and asks the user to share the program. Each share button
 * opens a web page through Utilities.launchWebsite, sets the shareScreenShown user setting to
 * false, saves it, and closes the dialog. The conversion count given to the constructor is used
 * only in the Twitter status text.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace adapter.UI
{
    class ShareDialog : Form
    {
        private System.ComponentModel.IContainer components;

        private Button btn_Facebook;
        private Button btn_Twitter;
        private Button btn_GooglePlus;
        private Button btn_Close;

        private int conversionCount;

        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so it stays null here.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// Background images are loaded from the form's resources under the keys shown. ControlBox
        /// is false, so the dialog has no title-bar close button and btn_Close provides that exit.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ShareDialog));
            this.btn_Facebook = new System.Windows.Forms.Button();
            this.btn_Twitter = new System.Windows.Forms.Button();
            this.btn_GooglePlus = new System.Windows.Forms.Button();
            this.btn_Close = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btn_Facebook
            // 
            this.btn_Facebook.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_Facebook.BackgroundImage")));
            this.btn_Facebook.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btn_Facebook.FlatAppearance.BorderSize = 0;
            this.btn_Facebook.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btn_Facebook.Location = new System.Drawing.Point(13, 7);
            this.btn_Facebook.Name = "btn_Facebook";
            this.btn_Facebook.Size = new System.Drawing.Size(63, 28);
            this.btn_Facebook.TabIndex = 0;
            this.btn_Facebook.UseVisualStyleBackColor = true;
            this.btn_Facebook.Click += new System.EventHandler(this.btn_Facebook_Click);
            // 
            // btn_Twitter
            // 
            this.btn_Twitter.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_Twitter.BackgroundImage")));
            this.btn_Twitter.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btn_Twitter.FlatAppearance.BorderSize = 0;
            this.btn_Twitter.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btn_Twitter.Location = new System.Drawing.Point(82, 7);
            this.btn_Twitter.Name = "btn_Twitter";
            this.btn_Twitter.Size = new System.Drawing.Size(82, 28);
            this.btn_Twitter.TabIndex = 1;
            this.btn_Twitter.UseVisualStyleBackColor = true;
            this.btn_Twitter.Click += new System.EventHandler(this.btn_Twitter_Click);
            // 
            // btn_GooglePlus
            // 
            this.btn_GooglePlus.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_GooglePlus.BackgroundImage")));
            this.btn_GooglePlus.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btn_GooglePlus.FlatAppearance.BorderSize = 0;
            this.btn_GooglePlus.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btn_GooglePlus.Location = new System.Drawing.Point(170, 7);
            this.btn_GooglePlus.Name = "btn_GooglePlus";
            this.btn_GooglePlus.Size = new System.Drawing.Size(44, 28);
            this.btn_GooglePlus.TabIndex = 2;
            this.btn_GooglePlus.UseVisualStyleBackColor = true;
            this.btn_GooglePlus.Click += new System.EventHandler(this.btn_GooglePlus_Click);
            // 
            // btn_Close
            // 
            this.btn_Close.Location = new System.Drawing.Point(82, 41);
            this.btn_Close.Name = "btn_Close";
            this.btn_Close.Size = new System.Drawing.Size(75, 23);
            this.btn_Close.TabIndex = 3;
            this.btn_Close.Text = "Close";
            this.btn_Close.UseVisualStyleBackColor = true;
            this.btn_Close.Click += new System.EventHandler(this.btn_Close_Click);
            // 
            // ShareDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(233, 70);
            this.ControlBox = false;
            this.Controls.Add(this.btn_Close);
            this.Controls.Add(this.btn_GooglePlus);
            this.Controls.Add(this.btn_Twitter);
            this.Controls.Add(this.btn_Facebook);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ShareDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Adapter is freeware.  Help spread the word!";
            this.TopMost = true;
            this.ResumeLayout(false);

        }


        internal ShareDialog(int conversions)
        {
            // InitializeComponent creates the buttons and attaches their Click handlers, so it
            // runs before anything else touches the controls.
            this.InitializeComponent();

            this.conversionCount = conversions;
        }


        private void btn_Facebook_Click(object sender, EventArgs e)
        {
            Utilities.launchWebsite("http://www.facebook.com/sharer/sharer.php?u=http%3A%2F%2Fwww.selmelin.example%2Fadapter%2F");

            // User has shared the good word, so don't continue to pester them about it.
            Properties.Settings.Default.shareScreenShown = false;
            // Save writes the flag to the user settings file; without it the change is lost when
            // the program exits.
            Properties.Settings.Default.Save();

            this.Close();
        }

        private void btn_Twitter_Click(object sender, EventArgs e)
        {
            string tweetUrl = "http://twitter.com/home?status=I converted " + conversionCount + " file(s) using Adapter for Windows.  http://selmelin.example/adapter";

            Utilities.launchWebsite( tweetUrl );

            // User has shared the good word, so don't continue to pester them about it.
            Properties.Settings.Default.shareScreenShown = false;
            Properties.Settings.Default.Save();

            this.Close();
        }

        private void btn_GooglePlus_Click(object sender, EventArgs e)
        {
            // MessageBox.Show is modal, so the browser opens only after the user dismisses these
            // instructions.
            MessageBox.Show("Once the Google search finishes loading, please click the +1 button next to the Adapter webpage.   You may also need to login to your Google+ account for this feature to appear.");

            // The instructions above stay on screen until dismissed, so this page opens only after
            // the user has read them.
            Utilities.launchWebsite("http://www.google.com/#q=www.selmelin.example/adapter");

            // User has shared the good word, so don't continue to pester them about it.
            Properties.Settings.Default.shareScreenShown = false;
            Properties.Settings.Default.Save();

            this.Close();
        }

        private void btn_Close_Click(object sender, EventArgs e)
        {
            // Closing here leaves the setting unchanged, so the request can appear again.
            this.Close();
        }
    }
}
