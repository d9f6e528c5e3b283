namespace adapter.UI.Output_Controls
{
    partial class OutputResolutionSettingsPanel
    {
        private System.ComponentModel.IContainer components = null;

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
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cbOutputAsGrayscale = new System.Windows.Forms.CheckBox();
            this.cbMaintainAlpha = new System.Windows.Forms.CheckBox();
            this.nudHeight = new System.Windows.Forms.NumericUpDown();
            this.nudWidth = new System.Windows.Forms.NumericUpDown();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.cbLockAspectRatio = new System.Windows.Forms.CheckBox();
            this.lblQuality = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.tbQuality = new System.Windows.Forms.TrackBar();
            this.cbShrinkOnly = new System.Windows.Forms.CheckBox();
            this.cbSize = new System.Windows.Forms.ComboBox();
            this.rbResolutionCustom = new System.Windows.Forms.RadioButton();
            this.rbResolutionPreset = new System.Windows.Forms.RadioButton();
            this.rbResolutionSame = new System.Windows.Forms.RadioButton();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudHeight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudWidth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbQuality)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.cbOutputAsGrayscale);
            this.groupBox1.Controls.Add(this.cbMaintainAlpha);
            this.groupBox1.Controls.Add(this.nudHeight);
            this.groupBox1.Controls.Add(this.nudWidth);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.cbLockAspectRatio);
            this.groupBox1.Controls.Add(this.lblQuality);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.tbQuality);
            this.groupBox1.Controls.Add(this.cbShrinkOnly);
            this.groupBox1.Controls.Add(this.cbSize);
            this.groupBox1.Controls.Add(this.rbResolutionCustom);
            this.groupBox1.Controls.Add(this.rbResolutionPreset);
            this.groupBox1.Controls.Add(this.rbResolutionSame);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(425, 216);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Resolution Settings";
            // 
            // cbOutputAsGrayscale
            // 
            this.cbOutputAsGrayscale.AutoSize = true;
            this.cbOutputAsGrayscale.Enabled = false;
            this.cbOutputAsGrayscale.Location = new System.Drawing.Point(180, 180);
            this.cbOutputAsGrayscale.Name = "cbOutputAsGrayscale";
            this.cbOutputAsGrayscale.Size = new System.Drawing.Size(120, 17);
            this.cbOutputAsGrayscale.TabIndex = 30;
            this.cbOutputAsGrayscale.Text = "Output as grayscale";
            this.cbOutputAsGrayscale.UseVisualStyleBackColor = true;
            // 
            // cbMaintainAlpha
            // 
            this.cbMaintainAlpha.AutoSize = true;
            this.cbMaintainAlpha.Location = new System.Drawing.Point(36, 180);
            this.cbMaintainAlpha.Name = "cbMaintainAlpha";
            this.cbMaintainAlpha.Size = new System.Drawing.Size(96, 17);
            this.cbMaintainAlpha.TabIndex = 29;
            this.cbMaintainAlpha.Text = "Maintain Alpha";
            this.cbMaintainAlpha.UseVisualStyleBackColor = true;
            // 
            // nudHeight
            // 
            this.nudHeight.Enabled = false;
            this.nudHeight.Increment = new decimal(new int[] { 2, 0, 0, 0 });
            this.nudHeight.Location = new System.Drawing.Point(230, 108);
            this.nudHeight.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            this.nudHeight.Name = "nudHeight";
            this.nudHeight.Size = new System.Drawing.Size(78, 20);
            this.nudHeight.TabIndex = 28;
            // 
            // nudWidth
            // 
            this.nudWidth.Enabled = false;
            this.nudWidth.Increment = new decimal(new int[] { 2, 0, 0, 0 });
            this.nudWidth.Location = new System.Drawing.Point(79, 108);
            this.nudWidth.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            this.nudWidth.Name = "nudWidth";
            this.nudWidth.Size = new System.Drawing.Size(78, 20);
            this.nudWidth.TabIndex = 27;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(166, 110);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(58, 13);
            this.label4.TabIndex = 26;
            this.label4.Text = "Height(px):";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(20, 110);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(55, 13);
            this.label3.TabIndex = 25;
            this.label3.Text = "Width(px):";
            // 
            // cbLockAspectRatio
            // 
            this.cbLockAspectRatio.AutoSize = true;
            this.cbLockAspectRatio.Checked = true;
            this.cbLockAspectRatio.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbLockAspectRatio.Enabled = false;
            this.cbLockAspectRatio.Location = new System.Drawing.Point(29, 88);
            this.cbLockAspectRatio.Name = "cbLockAspectRatio";
            this.cbLockAspectRatio.Size = new System.Drawing.Size(114, 17);
            this.cbLockAspectRatio.TabIndex = 24;
            this.cbLockAspectRatio.Text = "Lock Aspect Ratio";
            this.cbLockAspectRatio.UseVisualStyleBackColor = true;
            this.cbLockAspectRatio.CheckedChanged += new System.EventHandler(this.cbLockAspectRatio_CheckedChanged);
            // 
            // lblQuality
            // 
            this.lblQuality.AutoSize = true;
            this.lblQuality.Location = new System.Drawing.Point(293, 146);
            this.lblQuality.Name = "lblQuality";
            this.lblQuality.Size = new System.Drawing.Size(27, 13);
            this.lblQuality.TabIndex = 21;
            this.lblQuality.Text = "80%";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(15, 146);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(39, 13);
            this.label1.TabIndex = 20;
            this.label1.Text = "Quality";
            // 
            // tbQuality
            // 
            this.tbQuality.LargeChange = 10;
            this.tbQuality.Location = new System.Drawing.Point(62, 146);
            this.tbQuality.Maximum = 100;
            this.tbQuality.Name = "tbQuality";
            this.tbQuality.Size = new System.Drawing.Size(225, 45);
            this.tbQuality.SmallChange = 10;
            this.tbQuality.TabIndex = 19;
            this.tbQuality.TickFrequency = 10;
            this.tbQuality.TickStyle = System.Windows.Forms.TickStyle.None;
            this.tbQuality.Value = 80;
            this.tbQuality.Scroll += new System.EventHandler(this.tbQuality_Scroll);
            // 
            // cbShrinkOnly
            // 
            this.cbShrinkOnly.AutoSize = true;
            this.cbShrinkOnly.Enabled = false;
            this.cbShrinkOnly.Location = new System.Drawing.Point(212, 43);
            this.cbShrinkOnly.Name = "cbShrinkOnly";
            this.cbShrinkOnly.Size = new System.Drawing.Size(80, 17);
            this.cbShrinkOnly.TabIndex = 18;
            this.cbShrinkOnly.Text = "Shrink Only";
            this.cbShrinkOnly.UseVisualStyleBackColor = true;
            // 
            // cbSize
            // 
            this.cbSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSize.Enabled = false;
            this.cbSize.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbSize.FormattingEnabled = true;
            this.cbSize.Location = new System.Drawing.Point(77, 41);
            this.cbSize.Name = "cbSize";
            this.cbSize.Size = new System.Drawing.Size(97, 20);
            this.cbSize.TabIndex = 17;
            // 
            // rbResolutionCustom
            // 
            this.rbResolutionCustom.AutoSize = true;
            this.rbResolutionCustom.Location = new System.Drawing.Point(7, 66);
            this.rbResolutionCustom.Name = "rbResolutionCustom";
            this.rbResolutionCustom.Size = new System.Drawing.Size(60, 17);
            this.rbResolutionCustom.TabIndex = 2;
            this.rbResolutionCustom.TabStop = true;
            this.rbResolutionCustom.Text = "Custom";
            this.rbResolutionCustom.UseVisualStyleBackColor = true;
            this.rbResolutionCustom.CheckedChanged += new System.EventHandler(this.rbResolutionCustom_CheckedChanged);
            // 
            // rbResolutionPreset
            // 
            this.rbResolutionPreset.AutoSize = true;
            this.rbResolutionPreset.Location = new System.Drawing.Point(7, 43);
            this.rbResolutionPreset.Name = "rbResolutionPreset";
            this.rbResolutionPreset.Size = new System.Drawing.Size(55, 17);
            this.rbResolutionPreset.TabIndex = 1;
            this.rbResolutionPreset.TabStop = true;
            this.rbResolutionPreset.Text = "Preset";
            this.rbResolutionPreset.UseVisualStyleBackColor = true;
            this.rbResolutionPreset.CheckedChanged += new System.EventHandler(this.rbResolutionPreset_CheckedChanged);
            // 
            // rbResolutionSame
            // 
            this.rbResolutionSame.AutoSize = true;
            this.rbResolutionSame.Checked = true;
            this.rbResolutionSame.Location = new System.Drawing.Point(7, 20);
            this.rbResolutionSame.Name = "rbResolutionSame";
            this.rbResolutionSame.Size = new System.Drawing.Size(117, 17);
            this.rbResolutionSame.TabIndex = 0;
            this.rbResolutionSame.TabStop = true;
            this.rbResolutionSame.Text = "Same as source file";
            this.rbResolutionSame.UseVisualStyleBackColor = true;
            // 
            // OutputResolutionSettingsPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Name = "OutputResolutionSettingsPanel";
            this.Size = new System.Drawing.Size(425, 216);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudHeight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudWidth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbQuality)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.GroupBox groupBox1;
        internal System.Windows.Forms.RadioButton rbResolutionCustom;
        internal System.Windows.Forms.RadioButton rbResolutionPreset;
        internal System.Windows.Forms.RadioButton rbResolutionSame;
        internal System.Windows.Forms.TrackBar tbQuality;
        internal System.Windows.Forms.CheckBox cbShrinkOnly;
        internal System.Windows.Forms.ComboBox cbSize;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lblQuality;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.CheckBox cbLockAspectRatio;
        internal System.Windows.Forms.CheckBox cbOutputAsGrayscale;
        internal System.Windows.Forms.CheckBox cbMaintainAlpha;
        internal System.Windows.Forms.NumericUpDown nudHeight;
        internal System.Windows.Forms.NumericUpDown nudWidth;
    }
}
