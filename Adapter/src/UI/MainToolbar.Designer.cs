using System.Drawing;
using System.Windows.Forms;

namespace adapter.UI
{
    partial class MainToolbar
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainToolbar));
            this.btn_Add = new System.Windows.Forms.Button();
            this.btn_Remove = new System.Windows.Forms.Button();
            this.btn_Audio = new System.Windows.Forms.Button();
            this.btn_Video = new System.Windows.Forms.Button();
            this.btn_Download = new System.Windows.Forms.Button();
            this.btn_Image = new System.Windows.Forms.Button();
            this.btn_StartStop = new System.Windows.Forms.Button();
            this.btn_Pause = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.il_VideoOutputFormats = new System.Windows.Forms.ImageList(this.components);
            this.icbOutputFormat = new ImageComboBox.ImageComboBox();
            this.il_AudioOutputFormats = new System.Windows.Forms.ImageList(this.components);
            this.il_ImageOutputFormats = new System.Windows.Forms.ImageList(this.components);
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.SuspendLayout();
            // 
            // btn_Add
            // 
            this.btn_Add.BackgroundImageLayout = ImageLayout.None;
            this.btn_Add.Dock = System.Windows.Forms.DockStyle.Left;
            this.btn_Add.FlatAppearance.BorderSize = 0;
            this.btn_Add.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_Add.Image = ((System.Drawing.Image)(resources.GetObject("btn_Add.Image")));
            this.btn_Add.ImageAlign = ContentAlignment.TopCenter;
            this.btn_Add.Location = new System.Drawing.Point(0, 0);
            this.btn_Add.Name = "btn_Add";
            this.btn_Add.RightToLeft = RightToLeft.No;
            this.btn_Add.Size = new System.Drawing.Size(56, 64);
            this.btn_Add.TabIndex = 0;
            this.btn_Add.Text = "Add";
            this.btn_Add.TextAlign = ContentAlignment.BottomCenter;
            this.btn_Add.TextImageRelation = TextImageRelation.ImageAboveText;
            this.btn_Add.UseVisualStyleBackColor = true;
            this.btn_Add.Click += new System.EventHandler(this.btn_Add_Click);
            // 
            // btn_Remove
            // 
            this.btn_Remove.BackgroundImageLayout = ImageLayout.None;
            this.btn_Remove.Dock = System.Windows.Forms.DockStyle.Left;
            this.btn_Remove.Enabled = false;
            this.btn_Remove.FlatAppearance.BorderSize = 0;
            this.btn_Remove.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_Remove.Font = new System.Drawing.Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.btn_Remove.Image = ((System.Drawing.Image)(resources.GetObject("btn_Remove.Image")));
            this.btn_Remove.ImageAlign = ContentAlignment.TopCenter;
            this.btn_Remove.Location = new System.Drawing.Point(56, 0);
            this.btn_Remove.Name = "btn_Remove";
            this.btn_Remove.Size = new System.Drawing.Size(56, 64);
            this.btn_Remove.TabIndex = 1;
            this.btn_Remove.Text = "Remove";
            this.btn_Remove.TextAlign = ContentAlignment.BottomCenter;
            this.btn_Remove.UseVisualStyleBackColor = true;
            this.btn_Remove.Click += new System.EventHandler(this.btn_Remove_Click);
            // 
            // btn_Audio
            // 
            this.btn_Audio.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.btn_Audio.BackgroundImageLayout = ImageLayout.Zoom;
            this.btn_Audio.FlatAppearance.BorderSize = 0;
            this.btn_Audio.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_Audio.Font = new System.Drawing.Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.btn_Audio.Image = ((System.Drawing.Image)(resources.GetObject("btn_Audio.Image")));
            this.btn_Audio.ImageAlign = ContentAlignment.TopCenter;
            this.btn_Audio.Location = new System.Drawing.Point(283, 0);
            this.btn_Audio.Name = "btn_Audio";
            this.btn_Audio.Size = new System.Drawing.Size(56, 64);
            this.btn_Audio.TabIndex = 3;
            this.btn_Audio.Text = "Audio";
            this.btn_Audio.TextAlign = ContentAlignment.BottomCenter;
            this.btn_Audio.TextImageRelation = TextImageRelation.ImageAboveText;
            this.btn_Audio.UseVisualStyleBackColor = true;
            this.btn_Audio.Click += new System.EventHandler(this.btn_Audio_Click);
            // 
            // btn_Video
            // 
            this.btn_Video.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.btn_Video.BackgroundImageLayout = ImageLayout.Zoom;
            this.btn_Video.FlatAppearance.BorderSize = 0;
            this.btn_Video.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_Video.Font = new System.Drawing.Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.btn_Video.Image = ((System.Drawing.Image)(resources.GetObject("btn_Video.Image")));
            this.btn_Video.ImageAlign = ContentAlignment.TopCenter;
            this.btn_Video.Location = new System.Drawing.Point(219, 0);
            this.btn_Video.Name = "btn_Video";
            this.btn_Video.Size = new System.Drawing.Size(56, 64);
            this.btn_Video.TabIndex = 2;
            this.btn_Video.Text = "Video";
            this.btn_Video.TextAlign = ContentAlignment.BottomCenter;
            this.btn_Video.TextImageRelation = TextImageRelation.ImageAboveText;
            this.btn_Video.UseVisualStyleBackColor = true;
            this.btn_Video.Click += new System.EventHandler(this.btn_Video_Click);
            // 
            // btn_Download
            // 
            this.btn_Download.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.btn_Download.BackgroundImageLayout = ImageLayout.Zoom;
            this.btn_Download.FlatAppearance.BorderSize = 0;
            this.btn_Download.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_Download.Font = new System.Drawing.Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.btn_Download.Image = ((System.Drawing.Image)(resources.GetObject("btn_Download.Image")));
            this.btn_Download.ImageAlign = ContentAlignment.TopCenter;
            this.btn_Download.Location = new System.Drawing.Point(410, 0);
            this.btn_Download.Name = "btn_Download";
            this.btn_Download.Size = new System.Drawing.Size(56, 64);
            this.btn_Download.TabIndex = 5;
            this.btn_Download.Text = "Web";
            this.btn_Download.TextAlign = ContentAlignment.BottomCenter;
            this.btn_Download.TextImageRelation = TextImageRelation.ImageAboveText;
            this.btn_Download.UseVisualStyleBackColor = true;
            this.btn_Download.Click += new System.EventHandler(this.btn_Download_Click);
            // 
            // btn_Image
            // 
            this.btn_Image.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.btn_Image.BackgroundImageLayout = ImageLayout.Zoom;
            this.btn_Image.FlatAppearance.BorderSize = 0;
            this.btn_Image.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_Image.Font = new System.Drawing.Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.btn_Image.Image = ((System.Drawing.Image)(resources.GetObject("btn_Image.Image")));
            this.btn_Image.ImageAlign = ContentAlignment.TopCenter;
            this.btn_Image.Location = new System.Drawing.Point(346, 0);
            this.btn_Image.Name = "btn_Image";
            this.btn_Image.Size = new System.Drawing.Size(56, 64);
            this.btn_Image.TabIndex = 4;
            this.btn_Image.Text = "Image";
            this.btn_Image.TextAlign = ContentAlignment.BottomCenter;
            this.btn_Image.TextImageRelation = TextImageRelation.ImageAboveText;
            this.btn_Image.UseVisualStyleBackColor = true;
            this.btn_Image.Click += new System.EventHandler(this.btn_Image_Click);
            // 
            // btn_StartStop
            // 
            this.btn_StartStop.BackgroundImageLayout = ImageLayout.Zoom;
            this.btn_StartStop.Dock = System.Windows.Forms.DockStyle.Right;
            this.btn_StartStop.Enabled = false;
            this.btn_StartStop.FlatAppearance.BorderSize = 0;
            this.btn_StartStop.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_StartStop.Font = new System.Drawing.Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.btn_StartStop.Image = ((System.Drawing.Image)(resources.GetObject("btn_StartStop.Image")));
            this.btn_StartStop.ImageAlign = ContentAlignment.TopCenter;
            this.btn_StartStop.Location = new System.Drawing.Point(588, 0);
            this.btn_StartStop.Name = "btn_StartStop";
            this.btn_StartStop.Size = new System.Drawing.Size(56, 64);
            this.btn_StartStop.TabIndex = 7;
            this.btn_StartStop.Text = "Start";
            this.btn_StartStop.TextAlign = ContentAlignment.BottomCenter;
            this.btn_StartStop.UseVisualStyleBackColor = true;
            this.btn_StartStop.Click += new System.EventHandler(this.btn_StartStop_Click);
            // 
            // btn_Pause
            // 
            this.btn_Pause.BackgroundImageLayout = ImageLayout.Zoom;
            this.btn_Pause.Dock = System.Windows.Forms.DockStyle.Right;
            this.btn_Pause.Enabled = false;
            this.btn_Pause.FlatAppearance.BorderSize = 0;
            this.btn_Pause.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_Pause.Font = new System.Drawing.Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.btn_Pause.Image = ((System.Drawing.Image)(resources.GetObject("btn_Pause.Image")));
            this.btn_Pause.ImageAlign = ContentAlignment.TopCenter;
            this.btn_Pause.Location = new System.Drawing.Point(644, 0);
            this.btn_Pause.Name = "btn_Pause";
            this.btn_Pause.Size = new System.Drawing.Size(56, 64);
            this.btn_Pause.TabIndex = 6;
            this.btn_Pause.Text = "Pause";
            this.btn_Pause.TextAlign = ContentAlignment.BottomCenter;
            this.btn_Pause.UseVisualStyleBackColor = true;
            this.btn_Pause.Click += new System.EventHandler(this.btn_Pause_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(600, 37);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(74, 13);
            this.label1.TabIndex = 62;
            this.label1.Text = "Output Format";
            // 
            // il_VideoOutputFormats
            // 
            this.il_VideoOutputFormats.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("il_VideoOutputFormats.ImageStream")));
            this.il_VideoOutputFormats.TransparentColor = System.Drawing.Color.Transparent;
            this.il_VideoOutputFormats.Images.SetKeyName(0, "outputIcon_aac.png");
            this.il_VideoOutputFormats.Images.SetKeyName(1, "outputIcon_apple.png");
            this.il_VideoOutputFormats.Images.SetKeyName(2, "outputIcon_appleTV.png");
            this.il_VideoOutputFormats.Images.SetKeyName(3, "outputIcon_appleTVHD.png");
            this.il_VideoOutputFormats.Images.SetKeyName(4, "outputIcon_archos.png");
            this.il_VideoOutputFormats.Images.SetKeyName(5, "outputIcon_audioOnly.png");
            this.il_VideoOutputFormats.Images.SetKeyName(6, "outputIcon_avi.png");
            this.il_VideoOutputFormats.Images.SetKeyName(7, "outputIcon_blackBerry.png");
            this.il_VideoOutputFormats.Images.SetKeyName(8, "outputIcon_cellPhone.png");
            this.il_VideoOutputFormats.Images.SetKeyName(9, "outputIcon_dvd.png");
            this.il_VideoOutputFormats.Images.SetKeyName(10, "outputIcon_film.png");
            this.il_VideoOutputFormats.Images.SetKeyName(11, "outputIcon_flash.png");
            this.il_VideoOutputFormats.Images.SetKeyName(12, "outputIcon_google.png");
            this.il_VideoOutputFormats.Images.SetKeyName(13, "outputIcon_googlePhone.png");
            this.il_VideoOutputFormats.Images.SetKeyName(14, "outputIcon_ipad.png");
            this.il_VideoOutputFormats.Images.SetKeyName(15, "outputIcon_iphone.png");
            this.il_VideoOutputFormats.Images.SetKeyName(16, "outputIcon_iphoneTVOut.png");
            this.il_VideoOutputFormats.Images.SetKeyName(17, "outputIcon_ipodClassic.png");
            this.il_VideoOutputFormats.Images.SetKeyName(18, "outputIcon_ipodNano.png");
            this.il_VideoOutputFormats.Images.SetKeyName(19, "outputIcon_ipodTVOut.png");
            this.il_VideoOutputFormats.Images.SetKeyName(20, "outputIcon_kindlefire.png");
            this.il_VideoOutputFormats.Images.SetKeyName(21, "outputIcon_microsoft.png");
            this.il_VideoOutputFormats.Images.SetKeyName(22, "outputIcon_mkv.png");
            this.il_VideoOutputFormats.Images.SetKeyName(23, "outputIcon_mp3.png");
            this.il_VideoOutputFormats.Images.SetKeyName(24, "outputIcon_nintendo.png");
            this.il_VideoOutputFormats.Images.SetKeyName(25, "outputIcon_nokiaN.png");
            this.il_VideoOutputFormats.Images.SetKeyName(26, "outputIcon_ogg.png");
            this.il_VideoOutputFormats.Images.SetKeyName(27, "outputIcon_ps3.png");
            this.il_VideoOutputFormats.Images.SetKeyName(28, "outputIcon_psp.png");
            this.il_VideoOutputFormats.Images.SetKeyName(29, "outputIcon_sony.png");
            this.il_VideoOutputFormats.Images.SetKeyName(30, "outputIcon_sonyWalkman.png");
            this.il_VideoOutputFormats.Images.SetKeyName(31, "outputIcon_wii.png");
            this.il_VideoOutputFormats.Images.SetKeyName(32, "outputIcon_wmv.png");
            this.il_VideoOutputFormats.Images.SetKeyName(33, "outputIcon_xbox.png");
            this.il_VideoOutputFormats.Images.SetKeyName(34, "outputIcon_xFi.png");
            this.il_VideoOutputFormats.Images.SetKeyName(35, "outputIcon_zenVision.png");
            this.il_VideoOutputFormats.Images.SetKeyName(36, "outputIcon_zune.png");
            // 
            // icbOutputFormat
            // 
            this.icbOutputFormat.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.icbOutputFormat.DropDownHeight = 1;
            this.icbOutputFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.icbOutputFormat.DropDownWidth = 173;
            this.icbOutputFormat.ImageList = this.il_VideoOutputFormats;
            this.icbOutputFormat.Indent = 0;
            this.icbOutputFormat.IntegralHeight = false;
            this.icbOutputFormat.ItemHeight = 24;
            this.icbOutputFormat.Location = new System.Drawing.Point(556, 6);
            this.icbOutputFormat.Name = "icbOutputFormat";
            this.icbOutputFormat.Size = new System.Drawing.Size(171, 30);
            this.icbOutputFormat.TabIndex = 63;
            this.icbOutputFormat.DropDown += new System.EventHandler(this.icbOutputFormat_DropDown);
            // 
            // il_AudioOutputFormats
            // 
            this.il_AudioOutputFormats.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("il_AudioOutputFormats.ImageStream")));
            this.il_AudioOutputFormats.TransparentColor = System.Drawing.Color.Transparent;
            this.il_AudioOutputFormats.Images.SetKeyName(0, "aac.ico");
            this.il_AudioOutputFormats.Images.SetKeyName(1, "ac3.ico");
            this.il_AudioOutputFormats.Images.SetKeyName(2, "m4a.ico");
            this.il_AudioOutputFormats.Images.SetKeyName(3, "mka.ico");
            this.il_AudioOutputFormats.Images.SetKeyName(4, "mp3.ico");
            this.il_AudioOutputFormats.Images.SetKeyName(5, "ogg.ico");
            this.il_AudioOutputFormats.Images.SetKeyName(6, "wav.ico");
            this.il_AudioOutputFormats.Images.SetKeyName(7, "iphone_40.png");
            // 
            // il_ImageOutputFormats
            // 
            this.il_ImageOutputFormats.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("il_ImageOutputFormats.ImageStream")));
            this.il_ImageOutputFormats.TransparentColor = System.Drawing.Color.Transparent;
            this.il_ImageOutputFormats.Images.SetKeyName(0, "BMPicon.png");
            this.il_ImageOutputFormats.Images.SetKeyName(1, "GIFicon.png");
            this.il_ImageOutputFormats.Images.SetKeyName(2, "JPGicon.png");
            this.il_ImageOutputFormats.Images.SetKeyName(3, "PNGicon.png");
            this.il_ImageOutputFormats.Images.SetKeyName(4, "TIFicon.png");
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // MainToolbar
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.icbOutputFormat);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btn_StartStop);
            this.Controls.Add(this.btn_Pause);
            this.Controls.Add(this.btn_Download);
            this.Controls.Add(this.btn_Image);
            this.Controls.Add(this.btn_Audio);
            this.Controls.Add(this.btn_Video);
            this.Controls.Add(this.btn_Remove);
            this.Controls.Add(this.btn_Add);
            this.MaximumSize = new System.Drawing.Size(0, 64);
            this.MinimumSize = new System.Drawing.Size(700, 64);
            this.Name = "MainToolbar";
            this.Size = new System.Drawing.Size(700, 64);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btn_Add;
        private System.Windows.Forms.Button btn_Remove;
        private System.Windows.Forms.Button btn_Audio;
        private System.Windows.Forms.Button btn_Video;
        private System.Windows.Forms.Button btn_Download;
        private System.Windows.Forms.Button btn_Image;
        private System.Windows.Forms.Button btn_StartStop;
        private System.Windows.Forms.Button btn_Pause;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ImageList il_VideoOutputFormats;
        private ImageComboBox.ImageComboBox icbOutputFormat;
        private System.Windows.Forms.ImageList il_AudioOutputFormats;
        private System.Windows.Forms.ImageList il_ImageOutputFormats;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
    }
}
