/*
 * Previews the selected source item in a panel that shows either a still image in a picture box or
 * live playback in a VLC control, switching between the two through ScreenImage and the play and
 * seek paths. PrepareMediaPlayback stores the file path and enables the controls. Play then starts
 * the player and two worker threads: one copies the play position into the trackbar and time box,
 * and the other watches for the end of the media or the crop end and then calls PreviewStop. The
 * mediaPlaying flag is shared with those threads and ends their loops, and the trackbar Tag
 * separates user seeks from updates made by the code. Selection, media mode and the time cropping
 * panels are read from the shared MainWindow instance.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using adapter.Properties;
using EasyVLC;
using TorriVo;

namespace adapter.UI.Preview_Controls
{
	internal class OutputPreviewPanel : UserControl
	{
		/// <summary>
		/// Used with Invoke so that ResetControls can run itself again on the UI thread when
		/// PreviewStop is reached from the end-watching thread.
		/// </summary>
		private delegate void SetControlCallBack();

		/// <summary>
		/// Used with Invoke so that SetTrackValue, called from the tracking thread, updates the
		/// trackbar and time box on the UI thread.
		/// </summary>
		private delegate void SetTrackValueCallBack();

		private IContainer components;

		private Panel panel1;

		private VlcUserControl vlcUserControl1;

		private Button btnPreviewPlay;

		private Button btnPreviewStop;

		private Button btnPreviewExportFrame;

		private TextBox txtPlayPosition;

		private TrackBar trackbarPlayProgress;

		private PictureBox picboxPreviewImage;

		private CheckBox cbShowProgress;

		/// <summary>
		/// Mirrors the Show Progress toggle button and is set only in its CheckedChanged handler.
		/// </summary>
		internal bool showProgressFrames;

		/// <summary>
		/// True from the start of Play until PreviewStop, including time spent paused. The worker
		/// threads and the trackbar handler read it, and TrackingThread stops once it turns false.
		/// </summary>
		private bool mediaPlaying;

		/// <summary>
		/// Flips on each pause toggle and is cleared by PreviewStop. It only has meaning while
		/// mediaPlaying is true.
		/// </summary>
		private bool mediaPaused;

		/// <summary>
		/// Set once SeekToPosition has opened the file in the player and paused it.
		/// PrepareMediaPlayback clears it so that the next file is opened afresh.
		/// </summary>
		private bool croppedDisplayInitiated;

		/// <summary>
		/// Path handed to the player by both Play and SeekToPosition; it stays empty until
		/// PrepareMediaPlayback sets it.
		/// </summary>
		private string requestedFilePath = "";

		/// <summary>
		/// A new thread is created on each playback start, and PreviewStop aborts and joins both of
		/// them.
		/// </summary>
		private Thread trackThread;

		private Thread playEndThread;

		/// <summary>
		/// The picture box and the VLC surface fill the same panel, so setting an image also hides
		/// the VLC surface and shows the picture box.
		/// </summary>
		internal Image ScreenImage
		{
			get
			{
				return this.picboxPreviewImage.Image;
			}
			set
			{
				this.vlcUserControl1.Visible = false;
				this.picboxPreviewImage.Image = value;
				this.picboxPreviewImage.Visible = true;
				this.picboxPreviewImage.Refresh();
			}
		}

		internal OutputPreviewPanel()
		{
			this.InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Because both the picture box and the VLC control fill panel1, visibility alone decides
		/// which one shows. The trackbar runs from 0 to 1000, so its value is the play position in
		/// thousandths, and its Tag starts true so that user moves seek the player.
		/// </summary>
		private void InitializeComponent()
		{
			this.panel1 = new Panel();
			this.vlcUserControl1 = new VlcUserControl();
			this.picboxPreviewImage = new PictureBox();
			this.btnPreviewPlay = new Button();
			this.btnPreviewStop = new Button();
			this.btnPreviewExportFrame = new Button();
			this.txtPlayPosition = new TextBox();
			this.trackbarPlayProgress = new TrackBar();
			this.cbShowProgress = new CheckBox();
			this.panel1.SuspendLayout();
			((ISupportInitialize)this.picboxPreviewImage).BeginInit();
			((ISupportInitialize)this.trackbarPlayProgress).BeginInit();
			base.SuspendLayout();
			this.panel1.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
			this.panel1.AutoSize = true;
			this.panel1.BackColor = Color.Black;
			this.panel1.Controls.Add(this.vlcUserControl1);
			this.panel1.Controls.Add(this.picboxPreviewImage);
			this.panel1.Location = new Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new Size(441, 202);
			this.panel1.TabIndex = 0;
			this.vlcUserControl1.BackColor = Color.Black;
			this.vlcUserControl1.Dock = DockStyle.Fill;
			this.vlcUserControl1.Location = new Point(0, 0);
			this.vlcUserControl1.Name = "vlcUserControl1";
			this.vlcUserControl1.Size = new Size(441, 202);
			this.vlcUserControl1.TabIndex = 0;
			this.picboxPreviewImage.Dock = DockStyle.Fill;
			this.picboxPreviewImage.Location = new Point(0, 0);
			this.picboxPreviewImage.Name = "picboxPreviewImage";
			this.picboxPreviewImage.Size = new Size(441, 202);
			this.picboxPreviewImage.SizeMode = PictureBoxSizeMode.Zoom;
			this.picboxPreviewImage.TabIndex = 6;
			this.picboxPreviewImage.TabStop = false;
			this.picboxPreviewImage.Visible = false;
			this.btnPreviewPlay.Anchor = AnchorStyles.Bottom;
			this.btnPreviewPlay.Enabled = false;
			this.btnPreviewPlay.Image = Resources.playSmall;
			this.btnPreviewPlay.Location = new Point(147, 242);
			this.btnPreviewPlay.Name = "btnPreviewPlay";
			this.btnPreviewPlay.Size = new Size(75, 23);
			this.btnPreviewPlay.TabIndex = 1;
			this.btnPreviewPlay.UseVisualStyleBackColor = true;
			this.btnPreviewPlay.Click += new EventHandler(this.btnPreviewPlay_Click);
			this.btnPreviewStop.Anchor = AnchorStyles.Bottom;
			this.btnPreviewStop.Enabled = false;
			this.btnPreviewStop.Image = Resources.stopSmall;
			this.btnPreviewStop.Location = new Point(227, 242);
			this.btnPreviewStop.Name = "btnPreviewStop";
			this.btnPreviewStop.Size = new Size(75, 23);
			this.btnPreviewStop.TabIndex = 2;
			this.btnPreviewStop.UseVisualStyleBackColor = true;
			this.btnPreviewStop.Click += new EventHandler(this.btnPreviewStop_Click);
			this.btnPreviewExportFrame.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
			this.btnPreviewExportFrame.Enabled = false;
			this.btnPreviewExportFrame.Location = new Point(360, 242);
			this.btnPreviewExportFrame.Name = "btnPreviewExportFrame";
			this.btnPreviewExportFrame.Size = new Size(81, 23);
			this.btnPreviewExportFrame.TabIndex = 3;
			this.btnPreviewExportFrame.Text = "Export Frame";
			this.btnPreviewExportFrame.UseVisualStyleBackColor = true;
			this.btnPreviewExportFrame.Click += new EventHandler(this.btnPreviewExportFrame_Click);
			this.txtPlayPosition.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
			this.txtPlayPosition.Enabled = false;
			this.txtPlayPosition.Location = new Point(374, 211);
			this.txtPlayPosition.Name = "txtPlayPosition";
			this.txtPlayPosition.ReadOnly = true;
			this.txtPlayPosition.Size = new Size(66, 20);
			this.txtPlayPosition.TabIndex = 4;
			this.trackbarPlayProgress.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
			this.trackbarPlayProgress.Enabled = false;
			this.trackbarPlayProgress.Location = new Point(4, 210);
			this.trackbarPlayProgress.Maximum = 1000;
			this.trackbarPlayProgress.Name = "trackbarPlayProgress";
			this.trackbarPlayProgress.Size = new Size(350, 45);
			this.trackbarPlayProgress.TabIndex = 5;
			this.trackbarPlayProgress.Tag = true;
			this.trackbarPlayProgress.TickStyle = TickStyle.None;
			this.trackbarPlayProgress.ValueChanged += new EventHandler(this.trackbarPlayProgress_ValueChanged);
			this.cbShowProgress.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
			this.cbShowProgress.Appearance = Appearance.Button;
			this.cbShowProgress.Location = new Point(4, 242);
			this.cbShowProgress.Name = "cbShowProgress";
			this.cbShowProgress.Size = new Size(88, 23);
			this.cbShowProgress.TabIndex = 6;
			this.cbShowProgress.Text = "Show Progress";
			this.cbShowProgress.UseVisualStyleBackColor = true;
			this.cbShowProgress.CheckedChanged += new EventHandler(this.cbShowProgress_CheckedChanged);
			base.AutoScaleDimensions = new SizeF(6f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.Controls.Add(this.cbShowProgress);
			base.Controls.Add(this.btnPreviewStop);
			base.Controls.Add(this.btnPreviewPlay);
			base.Controls.Add(this.trackbarPlayProgress);
			base.Controls.Add(this.txtPlayPosition);
			base.Controls.Add(this.btnPreviewExportFrame);
			base.Controls.Add(this.panel1);
			base.Name = "OutputPreviewPanel";
			base.Size = new Size(444, 268);
			this.panel1.ResumeLayout(false);
			((ISupportInitialize)this.picboxPreviewImage).EndInit();
			((ISupportInitialize)this.trackbarPlayProgress).EndInit();
			base.ResumeLayout(false);
			base.PerformLayout();
		}

		/// <summary>
		/// Stops playback and shows the selected item's preview image. If the video list is empty
		/// or nothing is selected, it shows the video icon instead and disables Play and Export;
		/// either way all playback controls become visible.
		/// </summary>
		private void SwitchToVideoMode()
		{
			this.PreviewStop();
			if (MainWindow.mainWindowCommonInstance.mediaViewController1.sourceFileController1.currentlySelectedSourceItem != null)
			{
				this.ScreenImage = MainWindow.mainWindowCommonInstance.mediaViewController1.sourceFileController1.currentlySelectedSourceItem.advancedFileProperties.videoStreamProperties.previewImage;
			}
			if (MainWindow.mainWindowCommonInstance.mediaViewController1.sourceFileController1.video__olvSourceList.Items.Count == 0 || MainWindow.mainWindowCommonInstance.mediaViewController1.sourceFileController1.currentlySelectedSourceItem == null)
			{
				this.ScreenImage = Resources.videoIcon;
				this.btnPreviewPlay.Enabled = false;
				this.btnPreviewExportFrame.Enabled = false;
			}
			this.btnPreviewPlay.Visible = true;
			this.btnPreviewStop.Visible = true;
			this.cbShowProgress.Visible = true;
			this.btnPreviewExportFrame.Visible = true;
			this.trackbarPlayProgress.Visible = true;
			this.txtPlayPosition.Visible = true;
		}

		/// <summary>
		/// Stops playback and disables Play when the audio list is empty or nothing is selected. It
		/// hides the progress and export buttons and always ends on the audio icon.
		/// </summary>
		private void SwitchToAudioMode()
		{
			this.PreviewStop();
			if (MainWindow.mainWindowCommonInstance.mediaViewController1.sourceFileController1.audio__olvSourceList.Items.Count == 0 || MainWindow.mainWindowCommonInstance.mediaViewController1.sourceFileController1.currentlySelectedSourceItem == null)
			{
				this.btnPreviewPlay.Enabled = false;
			}
			this.btnPreviewPlay.Visible = true;
			this.btnPreviewStop.Visible = true;
			this.cbShowProgress.Visible = false;
			this.btnPreviewExportFrame.Visible = false;
			this.trackbarPlayProgress.Visible = true;
			this.txtPlayPosition.Visible = true;
			this.ScreenImage = Resources.audioIcon;
		}

		/// <summary>
		/// Image mode has no playback, so every playback control is hidden. The selected file
		/// itself becomes the preview, or the photo icon when nothing is selected.
		/// </summary>
		private void SwitchToImageMode()
		{
			this.PreviewStop();
			if (MainWindow.mainWindowCommonInstance.mediaViewController1.sourceFileController1.currentlySelectedSourceItem != null)
			{
				this.ScreenImage = Image.FromFile(MainWindow.mainWindowCommonInstance.mediaViewController1.sourceFileController1.currentlySelectedSourceItem.sourceFilePath);
			}
			else
			{
				this.ScreenImage = Resources.photoIcon;
			}
			this.btnPreviewPlay.Visible = false;
			this.btnPreviewStop.Visible = false;
			this.cbShowProgress.Visible = false;
			this.btnPreviewExportFrame.Visible = false;
			this.trackbarPlayProgress.Visible = false;
			this.txtPlayPosition.Visible = false;
		}

		private void btnPreviewPlay_Click(object sender, EventArgs e)
		{
			// In video mode the still preview must give way to the VLC surface before playback can
			// be seen; audio leaves the picture box showing.
			if (MainWindow.mainWindowCommonInstance.currentMediaMode == AdapterMediaMode.Video && this.picboxPreviewImage.Visible)
			{
				this.picboxPreviewImage.Visible = false;
				this.vlcUserControl1.Visible = true;
			}
			this.PreviewPlayOrContinue();
		}

		/// <summary>
		/// While media is playing, a click pauses or resumes it; otherwise the click starts
		/// playback of requestedFilePath and the worker threads. The button shows the play icon
		/// while paused and the pause icon while running.
		/// </summary>
		private void PreviewPlayOrContinue()
		{
			if (this.mediaPlaying)
			{
				// The flag flips before TogglePause, so the flag and the button icon change even
				// if the player throws.
				this.mediaPaused = !this.mediaPaused;
				try
				{
					this.vlcUserControl1.TogglePause();
				}
				catch (Exception ex)
				{
					MainWindow.crashReporterInstance.logEvent(LogVerbosity.Verbose, ex.TargetSite + " " + ex.Message);
					MessageBox.Show("Unable to pause or resume media.");
				}
				if (this.mediaPaused)
				{
					this.btnPreviewPlay.Image = Resources.playSmall;
					return;
				}
				this.btnPreviewPlay.Image = Resources.pauseSmall;
				return;
			}
			else
			{
				// The time cropping controls are locked before Play and unlocked in the catch if
				// it fails, so the crop cannot change under a running preview.
				this.mediaPlaying = true;
				this.LockTimeCrop(this.mediaPlaying);
				try
				{
					this.vlcUserControl1.Play(this.requestedFilePath, VlcMediaType.Other, MainWindow.mainWindowCommonInstance.currentMediaMode == AdapterMediaMode.Audio, 5);
					if (MainWindow.mainWindowCommonInstance.mediaViewController1.sourceFileController1.currentlySelectedSourceItem.isCropped)
					{
						// The crop start becomes a fraction of the duration for the player's
						// Position. For example, a start of 30 with a duration of 120 gives 0.25.
						double startFraction = MainWindow.mainWindowCommonInstance.mediaViewController1.sourceFileController1.currentlySelectedSourceItem.timeCropStart / MainWindow.mainWindowCommonInstance.mediaViewController1.sourceFileController1.currentlySelectedSourceItem.advancedFileProperties.duration;
						this.vlcUserControl1.Position = (float)startFraction;
					}
					// Both threads start only after Play and the seek succeed, so a failure before
					// this point leaves no thread running.
					this.trackThread = new Thread(new ThreadStart(this.TrackingThread));
					this.trackThread.Start();
					this.playEndThread = new Thread(new ThreadStart(this.PlayingEndedThread));
					this.playEndThread.Start();
				}
				catch (Exception ex)
				{
					MainWindow.crashReporterInstance.logEvent(LogVerbosity.Verbose, ex.TargetSite + " " + ex.Message);
					MessageBox.Show("Unable to preview media.");
					this.mediaPlaying = false;
					this.LockTimeCrop(this.mediaPlaying);
					return;
				}
				this.btnPreviewPlay.Image = Resources.pauseSmall;
				this.btnPreviewStop.Enabled = true;
				this.txtPlayPosition.Enabled = true;
				return;
			}
		}

		private void btnPreviewStop_Click(object sender, EventArgs e)
		{
			this.PreviewStop();
		}

		/// <summary>
		/// With nothing playing, only the reset steps after the branch run. When called from the
		/// end-watching thread, aborting playEndThread unwinds this very call, and the
		/// ThreadAbortException is logged without a message box.
		/// </summary>
		internal void PreviewStop()
		{
			if (this.mediaPlaying)
			{
				try
				{
					this.vlcUserControl1.Stop();
					this.mediaPlaying = false;
					// mediaPlaying is cleared first so that the tracking loop can end by itself;
					// the 550 ms wait covers one 500 ms sleep in TrackingThread.
					this.trackThread.Abort();
					this.trackThread.Join(550);
					this.playEndThread.Abort();
					this.playEndThread.Join(500);
				}
				catch (Exception ex)
				{
					MainWindow.crashReporterInstance.logEvent(LogVerbosity.Verbose, ex.TargetSite + " " + ex.Message);
					if (!(ex is ThreadAbortException))
					{
						MessageBox.Show("Unable to stop media.");
					}
				}
				finally
				{
					// Cleared here too, so that a Stop that throws does not bring this call back
					// into this branch.
					this.mediaPlaying = false;
					// The nested call finds mediaPlaying false, skips this branch and runs the
					// reset steps below, so the reset happens even when aborting the current
					// thread unwinds this call.
					this.PreviewStop();
				}
			}
			this.mediaPlaying = false;
			this.mediaPaused = false;
			this.LockTimeCrop(this.mediaPlaying);
			this.ResetControls();
		}

		/// <summary>
		/// Locks or unlocks the time cropping panel of the current mode. Image and Download modes
		/// have no such panel, so nothing happens there.
		/// </summary>
		private void LockTimeCrop(bool locked)
		{
			if (MainWindow.mainWindowCommonInstance.currentMediaMode == AdapterMediaMode.Video)
			{
				MainWindow.mainWindowCommonInstance.mediaViewController1.outputControllerPanel1.video__TimeCroppingPanel.LockControls(locked);
				return;
			}
			if (MainWindow.mainWindowCommonInstance.currentMediaMode == AdapterMediaMode.Audio)
			{
				MainWindow.mainWindowCommonInstance.mediaViewController1.outputControllerPanel1.audio__TimeCroppingPanel.LockControls(locked);
			}
		}

		/// <summary>
		/// Returns the controls to their idle state. Off the UI thread it runs itself again through
		/// Invoke, and it does nothing once the control is disposed. In video mode with a
		/// selection, the still preview replaces the VLC surface.
		/// </summary>
		private void ResetControls()
		{
			if (this.btnPreviewStop.InvokeRequired)
			{
				OutputPreviewPanel.SetControlCallBack d = new OutputPreviewPanel.SetControlCallBack(this.ResetControls);
				if (!base.IsDisposed)
				{
					base.Invoke(d);
					return;
				}
			}
			else
			{
				this.btnPreviewPlay.Image = Resources.playSmall;
				this.txtPlayPosition.Text = "";
				this.txtPlayPosition.Enabled = false;
				this.btnPreviewPlay.Focus();
				this.btnPreviewStop.Enabled = false;
				// Tag stays true here, but with no playback ValueChanged just holds the value at
				// 0, so no seek follows.
				this.trackbarPlayProgress.Value = 0;
				if (MainWindow.mainWindowCommonInstance.mediaViewController1.sourceFileController1.currentlySelectedSourceItem != null && MainWindow.mainWindowCommonInstance.currentMediaMode == AdapterMediaMode.Video)
				{
					this.ScreenImage = MainWindow.mainWindowCommonInstance.mediaViewController1.sourceFileController1.currentlySelectedSourceItem.advancedFileProperties.videoStreamProperties.previewImage;
					this.vlcUserControl1.Visible = false;
					this.picboxPreviewImage.Visible = true;
				}
			}
		}

		/// <summary>
		/// Waits 2 seconds for the player to start, then updates the progress every 500 ms until
		/// mediaPlaying turns false.
		/// </summary>
		public void TrackingThread()
		{
			Thread.Sleep(2000);
			while (this.mediaPlaying)
			{
				this.SetTrackValue();
				Thread.Sleep(500);
			}
		}

		/// <summary>
		/// Waits 5 seconds, then checks once a second whether the player reports Ended or, for a
		/// cropped item, has passed the crop end. When either happens, it leaves fullscreen, gives
		/// the tracking thread up to 500 ms to finish, and stops the preview from this thread.
		/// </summary>
		public void PlayingEndedThread()
		{
			Thread.Sleep(5000);
			bool keepPolling = true;
			bool pastCropEnd = false;
			while (keepPolling)
			{
				if (MainWindow.mainWindowCommonInstance.mediaViewController1.sourceFileController1.currentlySelectedSourceItem.isCropped)
				{
					// For example, a crop end of 90 with a duration of 120 gives 0.75, so playback
					// stops once Position reaches 0.75.
					double endFraction = MainWindow.mainWindowCommonInstance.mediaViewController1.sourceFileController1.currentlySelectedSourceItem.timeCropEnd / MainWindow.mainWindowCommonInstance.mediaViewController1.sourceFileController1.currentlySelectedSourceItem.advancedFileProperties.duration;
					if (this.vlcUserControl1.Position >= (float)endFraction)
					{
						pastCropEnd = true;
					}
				}
				if (this.vlcUserControl1.State == VlcMediaState.Ended || pastCropEnd)
				{
					keepPolling = false;
					if (this.vlcUserControl1.Fullscreen)
					{
						this.vlcUserControl1.ToggleFullscreen();
					}
					this.trackThread.Join(500);
					this.PreviewStop();
				}
				else
				{
					Thread.Sleep(1000);
				}
			}
		}

		private void btnPreviewExportFrame_Click(object sender, EventArgs e)
		{
			this.PreviewCapture();
		}

		/// <summary>
		/// Takes the hh:mm:ss text, or 00:00:00 when the box is empty, and turns it into seconds
		/// through Utilities. Convert.ToInt32 rounds that to a whole second before the frame is
		/// extracted. The frame is grabbed before the dialog opens, and nothing is written if the
		/// dialog is cancelled or no frame came back.
		/// </summary>
		private void PreviewCapture()
		{
			string positionText = "00:00:00";
			if (!this.txtPlayPosition.Text.Equals(""))
			{
				positionText = this.txtPlayPosition.Text;
			}
			double totalSeconds = Utilities.convertTimeToTotalSeconds(positionText);
			int second = Convert.ToInt32(totalSeconds);
			Image frameFromVideoAtTime = FFmpegOutputDecoder.getFrameFromVideoAtTime(MainWindow.mainWindowCommonInstance.mediaViewController1.sourceFileController1.currentlySelectedSourceItem, second, false);
			SaveFileDialog saveFileDialog = new SaveFileDialog();
			saveFileDialog.InitialDirectory = Directory.GetParent(MainWindow.mainWindowCommonInstance.mediaViewController1.sourceFileController1.currentlySelectedSourceItem.sourceFilePath).ToString();
			saveFileDialog.Filter = "JPEG Files|*.jpg;*.jpeg";
			if (saveFileDialog.ShowDialog() == DialogResult.OK)
			{
				if (frameFromVideoAtTime != null)
				{
					frameFromVideoAtTime.Save(saveFileDialog.FileName);
				}
				return;
			}
		}

		/// <summary>
		/// Stops any current playback, stores the path and enables the controls. It then shows the
		/// video preview image, or for audio the embedded artwork or the audio icon; only Play
		/// starts the player.
		/// </summary>
		public void PrepareMediaPlayback(string filepath)
		{
			this.PreviewStop();
			this.requestedFilePath = filepath;
			this.croppedDisplayInitiated = false;
			this.btnPreviewPlay.Enabled = true;
			this.trackbarPlayProgress.Enabled = true;
			this.txtPlayPosition.Enabled = true;
			if (MainWindow.mainWindowCommonInstance.currentMediaMode == AdapterMediaMode.Video)
			{
				this.btnPreviewExportFrame.Enabled = true;
				this.ScreenImage = MainWindow.mainWindowCommonInstance.mediaViewController1.sourceFileController1.currentlySelectedSourceItem.advancedFileProperties.videoStreamProperties.previewImage;
				return;
			}
			if (MainWindow.mainWindowCommonInstance.currentMediaMode == AdapterMediaMode.Audio)
			{
				if (MainWindow.mainWindowCommonInstance.mediaViewController1.sourceFileController1.currentlySelectedSourceItem.advancedFileProperties.audioMetadata.meta__artwork != null)
				{
					this.ScreenImage = MainWindow.mainWindowCommonInstance.mediaViewController1.sourceFileController1.currentlySelectedSourceItem.advancedFileProperties.audioMetadata.meta__artwork;
					return;
				}
				this.ScreenImage = Resources.audioIcon;
			}
		}

		/// <summary>
		/// Loads the file straight into the picture box, which through ScreenImage also hides the
		/// VLC surface.
		/// </summary>
		public void DisplayPreviewImage(string filepath)
		{
			this.ScreenImage = Image.FromFile(filepath);
		}

		/// <summary>
		/// Restores the default look for the current mode. Download mode only stops playback, and
		/// any other mode is left as it is.
		/// </summary>
		public void ResetPreviewToDefault()
		{
			switch (MainWindow.mainWindowCommonInstance.currentMediaMode)
			{
			case AdapterMediaMode.Video:
				this.SwitchToVideoMode();
				return;
			case AdapterMediaMode.Audio:
				this.SwitchToAudioMode();
				return;
			case AdapterMediaMode.Image:
				this.SwitchToImageMode();
				return;
			case AdapterMediaMode.Download:
				this.PreviewStop();
				break;
			default:
				return;
			}
		}

		/// <summary>
		/// Only moves made while Tag is true count as seeks. With no playback the bar snaps back to
		/// 0; otherwise its value maps onto the player position, so 250 of 1000 gives 0.25.
		/// </summary>
		private void trackbarPlayProgress_ValueChanged(object sender, EventArgs e)
		{
			TrackBar trackBar = (TrackBar)sender;
			if (trackBar.Tag is bool && (bool)trackBar.Tag)
			{
				if (!this.mediaPlaying)
				{
					trackBar.Value = 0;
					return;
				}
				this.vlcUserControl1.Position = (float)trackBar.Value / trackBar.Maximum;
			}
		}

		/// <summary>
		/// Shows the media paused at a fraction of its length without starting tracked playback.
		/// The first call opens the file, lets it run for 100 ms and pauses it; later calls only
		/// move the position. mediaPlaying stays false, so no worker thread starts.
		/// </summary>
		internal void SeekToPosition(double proportion)
		{
			if (MainWindow.mainWindowCommonInstance.mediaViewController1.sourceFileController1.currentlySelectedSourceItem != null)
			{
				if (MainWindow.mainWindowCommonInstance.currentMediaMode == AdapterMediaMode.Video)
				{
					this.picboxPreviewImage.Visible = false;
					this.vlcUserControl1.Visible = true;
				}
				if (!this.croppedDisplayInitiated)
				{
					this.vlcUserControl1.Play(this.requestedFilePath, VlcMediaType.Other, MainWindow.mainWindowCommonInstance.currentMediaMode == AdapterMediaMode.Audio, 0);
					Thread.Sleep(100);
					this.vlcUserControl1.TogglePause();
					this.croppedDisplayInitiated = true;
				}
				this.vlcUserControl1.Position = (float)proportion;
				try
				{
					// A position outside 0..1 gives a value outside the bar's 0..1000 range; the
					// exception is logged and the bar is left as it was. Tag is false meanwhile, as
					// in SetTrackValue, so ValueChanged leaves the bar at the seek point.
					this.trackbarPlayProgress.Tag = false;
					this.trackbarPlayProgress.Value = (int)(this.vlcUserControl1.Position * this.trackbarPlayProgress.Maximum);
				}
				catch (ArgumentOutOfRangeException ex)
				{
					MainWindow.crashReporterInstance.logEvent(LogVerbosity.Verbose, ex.TargetSite + " " + ex.Message);
					return;
				}
				finally
				{
					this.trackbarPlayProgress.Tag = true;
				}
			}
		}

		/// <summary>
		/// When called from TrackingThread it runs on the UI thread through Invoke, and it does
		/// nothing once mediaPlaying is false or the control is disposed. Positions outside 0 to 1
		/// are skipped. For example, 0.4 sets the bar to 400, and 3725 seconds shows as 01:02:05.
		/// </summary>
		private void SetTrackValue()
		{
			if (this.trackbarPlayProgress.InvokeRequired && this.mediaPlaying)
			{
				OutputPreviewPanel.SetTrackValueCallBack d = new OutputPreviewPanel.SetTrackValueCallBack(this.SetTrackValue);
				if (!base.IsDisposed)
				{
					base.Invoke(d);
					return;
				}
			}
			else if (this.mediaPlaying)
			{
				// Setting Tag to false keeps ValueChanged from seeking the player to the value
				// being written back.
				this.trackbarPlayProgress.Tag = false;
				double position = this.vlcUserControl1.Position;
				if (position >= 0.0 && position <= 1.0)
				{
					this.trackbarPlayProgress.Value = (int)(position * this.trackbarPlayProgress.Maximum);
					TimeSpan timeSpan = TimeSpan.FromSeconds(this.vlcUserControl1.TimeSeconds);
					this.txtPlayPosition.Text = string.Format("{0:D2}:{1:D2}:{2:D2}", timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds);
				}
				this.trackbarPlayProgress.Tag = true;
			}
		}

		private void cbShowProgress_CheckedChanged(object sender, EventArgs e)
		{
			this.showProgressFrames = this.cbShowProgress.Checked;
		}
	}
}
