/*
 * A panel that downloads one file from a URL to a local path and shows its progress. The caller
 * sets URL and PATH after construction, because the Load handler starts the asynchronous WebClient
 * download with them. ProgressChanged moves the progress bar and, once the download passes 2
 * percent, tries once to take a frame from the partly written file as a thumbnail. Completed hides
 * the bar, allows adding the file to the source list only after a clean finish, lowers the main
 * window's downloading count and turns the stop button into a close button.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Net;
using System.Diagnostics;
using adapter.Properties;

namespace adapter.UI.Web_Downloader
{
    internal class DownloadStatusPanel : UserControl
    {
        // ==================================================
        // UI Elements
        // ==================================================
        private System.ComponentModel.IContainer components;
        internal ProgressBar progressBar;
        private Button btn_CancelOrClose;
        private Button btn_ShowFileInExplorer;
        private Button btn_AddToSourceList;
        private Label lbl_DownloadName;
        private PictureBox picbox_VideoThumbnail;
        private ToolTip tt_AddToSourceList;
        private ToolTip tt_ShowFileInExplorer;
        private ToolTip tt_CancelOrClose;

        // ==================================================
        // Private variables
        // ==================================================
        WebClient webClient = new WebClient();
        string strurl;
        string strpath;
        string strheader;
        /// <summary>
        /// Set after the first thumbnail attempt even when no frame came back, so frame extraction
        /// runs at most once per panel.
        /// </summary>
        bool gotThumbnail;

        /// <summary>
        /// Disposes of associated UI elements.
        /// </summary>
        /// <param name="disposing">If this is an explicit call to DISPOSE</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Initializes all UI elements.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.btn_CancelOrClose = new System.Windows.Forms.Button();
            this.btn_ShowFileInExplorer = new System.Windows.Forms.Button();
            this.btn_AddToSourceList = new System.Windows.Forms.Button();
            this.lbl_DownloadName = new System.Windows.Forms.Label();
            this.picbox_VideoThumbnail = new System.Windows.Forms.PictureBox();
            this.tt_AddToSourceList = new System.Windows.Forms.ToolTip(this.components);
            this.tt_ShowFileInExplorer = new System.Windows.Forms.ToolTip(this.components);
            this.tt_CancelOrClose = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.picbox_VideoThumbnail)).BeginInit();
            this.SuspendLayout();
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(11, 67);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(149, 16);
            this.progressBar.TabIndex = 10;
            // 
            // btn_CancelOrClose
            // 
            this.btn_CancelOrClose.FlatAppearance.BorderSize = 0;
            this.btn_CancelOrClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_CancelOrClose.Image = global::adapter.Properties.Resources.downloader__stop;
            this.btn_CancelOrClose.Location = new System.Drawing.Point(124, 89);
            this.btn_CancelOrClose.Name = "btn_CancelOrClose";
            this.btn_CancelOrClose.Size = new System.Drawing.Size(26, 26);
            this.btn_CancelOrClose.TabIndex = 12;
            this.btn_CancelOrClose.UseVisualStyleBackColor = true;
            this.tt_CancelOrClose.SetToolTip(this.btn_CancelOrClose, "Cancel Download");
            this.btn_CancelOrClose.Click += new System.EventHandler(this.btn_CancelOrClose_Click);
            // 
            // btn_ShowFileInExplorer
            // 
            this.btn_ShowFileInExplorer.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btn_ShowFileInExplorer.FlatAppearance.BorderSize = 0;
            this.btn_ShowFileInExplorer.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_ShowFileInExplorer.Image = global::adapter.Properties.Resources.downloader__explore;
            this.btn_ShowFileInExplorer.Location = new System.Drawing.Point(71, 89);
            this.btn_ShowFileInExplorer.Name = "btn_ShowFileInExplorer";
            this.btn_ShowFileInExplorer.Size = new System.Drawing.Size(26, 26);
            this.btn_ShowFileInExplorer.TabIndex = 15;
            this.btn_ShowFileInExplorer.UseVisualStyleBackColor = true;
            this.tt_ShowFileInExplorer.SetToolTip(this.btn_ShowFileInExplorer, "Show in Windows Explorer");
            this.btn_ShowFileInExplorer.Click += new System.EventHandler(this.btn_ShowFileInExplorer_Click);
            // 
            // btn_AddToSourceList
            // 
            this.btn_AddToSourceList.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btn_AddToSourceList.Enabled = false;
            this.btn_AddToSourceList.FlatAppearance.BorderSize = 0;
            this.btn_AddToSourceList.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_AddToSourceList.Image = global::adapter.Properties.Resources.downloader__add;
            this.btn_AddToSourceList.Location = new System.Drawing.Point(19, 89);
            this.btn_AddToSourceList.Margin = new System.Windows.Forms.Padding(0);
            this.btn_AddToSourceList.Name = "btn_AddToSourceList";
            this.btn_AddToSourceList.Size = new System.Drawing.Size(26, 26);
            this.btn_AddToSourceList.TabIndex = 16;
            this.btn_AddToSourceList.UseVisualStyleBackColor = true;
            this.tt_AddToSourceList.SetToolTip(this.btn_AddToSourceList, "Add to Source List");
            this.btn_AddToSourceList.Click += new System.EventHandler(this.btn_AddToSourceList_Click);
            // 
            // lbl_DownloadName
            // 
            this.lbl_DownloadName.AutoSize = true;
            this.lbl_DownloadName.Location = new System.Drawing.Point(4, 2);
            this.lbl_DownloadName.Name = "lbl_DownloadName";
            this.lbl_DownloadName.Size = new System.Drawing.Size(124, 13);
            this.lbl_DownloadName.TabIndex = 17;
            this.lbl_DownloadName.Text = ">>> download name <<<";
            // 
            // picbox_VideoThumbnail
            // 
            this.picbox_VideoThumbnail.Location = new System.Drawing.Point(4, 17);
            this.picbox_VideoThumbnail.Name = "picbox_VideoThumbnail";
            this.picbox_VideoThumbnail.Size = new System.Drawing.Size(162, 72);
            this.picbox_VideoThumbnail.TabIndex = 18;
            this.picbox_VideoThumbnail.TabStop = false;
            // 
            // DownloadStatusPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.lbl_DownloadName);
            this.Controls.Add(this.btn_AddToSourceList);
            this.Controls.Add(this.btn_ShowFileInExplorer);
            this.Controls.Add(this.btn_CancelOrClose);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.picbox_VideoThumbnail);
            this.Name = "DownloadStatusPanel";
            this.Size = new System.Drawing.Size(172, 118);
            this.Load += new System.EventHandler(this.DownloadStatusPanel_Load);
            ((System.ComponentModel.ISupportInitialize)(this.picbox_VideoThumbnail)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Public Download URL as string.
        /// </summary>
        internal String URL
        {
            get { return strurl; }
            set { strurl = value; }
        }

        /// <summary>
        /// Public path to the file to save as string.
        /// </summary>
        internal String PATH
        {
            get { return strpath; }
            set { strpath = value; }
        }

        /// <summary>
        /// Private header as string
        /// </summary>
        private String HEADER
        {
            get { return strheader; }
            set { strheader = value; }
        }

        /// <summary>
        /// Only the title is set here; URL and PATH must be assigned before the control loads, or
        /// the Load handler has no address or target path.
        /// </summary>
        internal DownloadStatusPanel(String title)
        {
            InitializeComponent();
            this.lbl_DownloadName.Text = title;
        }

        /// <summary>
        /// Waits for the given interval while still processing UI events instead of just sleeping.
        /// </summary>
        /// <param name="interval">Interval in milliseconds to pause for.</param>
        private void wait(int interval)
        {
            Stopwatch timer = new Stopwatch();
            timer.Start();
            // Spins while pumping the message queue, so other UI handlers can run during the wait;
            // for example, wait(500) returns after about 500 ms of elapsed time.
            while(timer.ElapsedMilliseconds < interval) {
                Application.DoEvents();
            }
            timer.Stop();
        }

        /// <summary>
        /// Cancels the web download and removes the panel from the holding panel if still downloading.
        /// Closes the panel completely if download has completed.
        /// </summary>
        private void btn_CancelOrClose_Click(object sender, EventArgs e)
        {
            // The same handler serves both states: while downloading it cancels the download and
            // removes the panel, and after completion CancelAsync has nothing to stop and the
            // panel is just removed.
            this.webClient.CancelAsync();
            this.Parent.Controls.Remove(this);
        }

        /// <summary>
        /// Adds the downloaded media to the adapter media list.
        /// </summary>
        private void btn_AddToSourceList_Click(object sender, EventArgs e)
        {
            // Disabled first, so a second click cannot add the same file to the list twice.
            this.btn_AddToSourceList.Enabled = false;
            MainWindow.mainWindowCommonInstance.mediaViewController1.sourceFileController1.AddWebVideoToSourceList(this.PATH);
        }

        /// <summary>
        /// Opens Windows Explorer and shows the downloaded file selected.
        /// </summary>
        private void btn_ShowFileInExplorer_Click(object sender, EventArgs e)
        {
            FileInfo tempFile = new FileInfo(this.PATH);
            // If the file has been moved or deleted, the click does nothing.
            if(tempFile.Exists) {
                Process tempProcess = new Process();
                tempProcess.StartInfo.FileName = "explorer.exe";
                // Quotes in the path are stripped before it is wrapped in quotes, so the whole
                // path stays one argument after /select.
                tempProcess.StartInfo.Arguments = "/select,\"" + this.PATH.Replace("\"", "") + "\"";
                tempProcess.Start();
            }
        }

        /// <summary>
        /// Event handler for when the panel is done loading. Start the web download.
        /// </summary>
        private void DownloadStatusPanel_Load(object sender, EventArgs e)
        {
            this.webClient.DownloadFileCompleted   += new System.ComponentModel.AsyncCompletedEventHandler(Completed);
            this.webClient.DownloadProgressChanged += new System.Net.DownloadProgressChangedEventHandler(ProgressChanged);
            // The handlers are attached before the download starts so no event is missed; new Uri
            // throws if URL is null or malformed.
            this.webClient.DownloadFileAsync(new Uri(strurl), strpath);
        }

        /// <summary>
        /// Event handler for when web download progress changes. Updates UI.
        /// </summary>
        private void ProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            this.progressBar.Value = e.ProgressPercentage;

            // The 2 percent threshold waits until some data is on disk before decoding a frame at
            // time 1; for example, the first report of 3 percent triggers the single attempt.
            if (this.progressBar.Value > 2 && !this.gotThumbnail) {
                SourceItem tempSource = new SourceItem(this.PATH);
                System.Drawing.Image tempFrame = FFmpegOutputDecoder.getFrameFromVideoAtTime(tempSource, 1, true);
                if(tempFrame != null) {
                    this.picbox_VideoThumbnail.Image = tempFrame;
                }
                this.gotThumbnail = true;
            }
        }

        /// <summary>
        /// Event handler for when web download is completed. Updates UI and decrements total downloading media count.
        /// </summary>
        private void Completed(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            // Filled to 100 even after a failure or cancellation, just before the bar is hidden.
            this.progressBar.Value = 100;
            this.progressBar.Visible = false;
            // Only a download that finished can be added; a failed or cancelled one left a broken
            // or partial file.
            this.btn_AddToSourceList.Enabled = e.Error == null && !e.Cancelled;
            // Decremented on every completion, whether the download finished, failed or was
            // cancelled.
            MainWindow.mainWindowCommonInstance.downloadingMedia--;
            // Only the icon and tooltip change; the click handler stays the same, and from now on
            // it simply closes the panel.
            this.btn_CancelOrClose.Image = global::adapter.Properties.Resources.downloader__close;
            this.tt_CancelOrClose.SetToolTip(this.btn_CancelOrClose, "Close Panel");
        }
    }
}
