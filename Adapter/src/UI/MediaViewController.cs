/*
 * Creates its three child panels once and exposes them as internal fields, so other code reaches
 * the source list, the preview and the settings through this control's instance.
 */
using System.Windows.Forms;
using adapter.UI.Input_Controls;
using adapter.UI.Output_Controls;
using adapter.UI.Preview_Controls;

namespace adapter.UI
{
    /// <summary>
    /// The view of the Video, Audio and Image tabs: the source list above the preview on the left,
    /// the output settings on the right.
    /// </summary>
    internal class MediaViewController : UserControl
    {
        private System.ComponentModel.IContainer components = null;
        internal SourceFileController sourceFileController1;
        internal OutputPreviewPanel outputPreviewPanel1;
        internal OutputControllerPanel outputControllerPanel1;

        internal MediaViewController()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The anchors keep the preview at a fixed size pinned to the bottom left, let the source
        /// list grow vertically, and give the settings panel the rest of the width and height.
        /// </summary>
        private void InitializeComponent()
        {
            this.sourceFileController1 = new SourceFileController();
            this.outputPreviewPanel1 = new OutputPreviewPanel();
            this.outputControllerPanel1 = new OutputControllerPanel();
            this.SuspendLayout();
            // 
            // sourceFileController1
            // 
            this.sourceFileController1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
            this.sourceFileController1.Location = new System.Drawing.Point(3, 3);
            this.sourceFileController1.Name = "sourceFileController1";
            this.sourceFileController1.Size = new System.Drawing.Size(444, 300);
            this.sourceFileController1.TabIndex = 0;
            // 
            // outputPreviewPanel1
            // 
            this.outputPreviewPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.outputPreviewPanel1.Location = new System.Drawing.Point(3, 309);
            this.outputPreviewPanel1.Name = "outputPreviewPanel1";
            this.outputPreviewPanel1.Size = new System.Drawing.Size(444, 268);
            this.outputPreviewPanel1.TabIndex = 1;
            // 
            // outputControllerPanel1
            // 
            this.outputControllerPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.outputControllerPanel1.Location = new System.Drawing.Point(453, 3);
            this.outputControllerPanel1.Name = "outputControllerPanel1";
            this.outputControllerPanel1.Size = new System.Drawing.Size(544, 574);
            this.outputControllerPanel1.TabIndex = 2;
            // 
            // MediaViewController
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.sourceFileController1);
            this.Controls.Add(this.outputPreviewPanel1);
            this.Controls.Add(this.outputControllerPanel1);
            this.Name = "MediaViewController";
            this.Size = new System.Drawing.Size(1000, 580);
            this.ResumeLayout(false);
        }
    }
}
