/*
 * A WinForms control for choosing a start and end time within a source's full duration, using two
 * track bars that run from 0 to 10000 across that duration. SetCropBounds stores the times in
 * seconds, and RedrawTimeCropUI turns them into slider positions. CalculateCropStart and
 * CalculateCropEnd then turn the slider positions back into seconds, move and resize the
 * highlighted bar over the full-duration bar, fill the h/m/s boxes and pass the bounds to the
 * source file controller held by the shared MainWindow instance. The checkbox, AllowTimeCropping
 * and LockControls together decide which controls are enabled.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace adapter.UI.Output_Controls
{
    /// <summary>
    /// Times are shown only through the sliders and the read-only text boxes, so the sliders are
    /// the single input path for start and end.
    /// </summary>
    internal class OutputTimeCroppingPanel : UserControl
    {
        // Declare special thread invoker for updating cropping UI
        private delegate void Invoker(bool locked);
        
        ///////////////
        // VARIABLES //
        ///////////////
        // Define vars for storing the search bounds
        private int cropLeftEdge;
        /// <summary>
        /// Pixel x-coordinates, within the group box, of the highlighted bar's left and right
        /// edges; they start as the full bar's edges, 9 and 409.
        /// </summary>
        private int cropRightEdge;

        // Define vars for storing current times
        private double currentTimeCropStart;
        /// <summary>
        /// Both times are in seconds from the start of the source.
        /// </summary>
        private double currentTimeCropEnd;
        /// <summary>
        /// A value of 0 means no source is loaded, and RedrawTimeCropUI then leaves the slider
        /// values as they are.
        /// </summary>
        private double sourceFullDuration;

        // Set by AllowTimeCropping, so that unlocking enables the checkbox only where cropping
        // applies
        private bool croppingAllowed;

        // Designer controls
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox groupBox1;
        internal System.Windows.Forms.CheckBox cbEnableCropping;
        private System.Windows.Forms.Label lbl_Start;
        private System.Windows.Forms.Panel pnl_FullDuration;
        private System.Windows.Forms.Label lbl_End;
        private System.Windows.Forms.Label lbl_Duration;
        private System.Windows.Forms.Panel pnl_CroppedDuration;
        internal System.Windows.Forms.TrackBar tbStart;
        internal System.Windows.Forms.TrackBar tbEnd;
        private System.Windows.Forms.Label lbl_endSeconds;
        private System.Windows.Forms.TextBox txt_endSeconds;
        private System.Windows.Forms.TextBox txt_endMinutes;
        private System.Windows.Forms.TextBox txt_endHours;
        private System.Windows.Forms.Label lbl_endHours;
        private System.Windows.Forms.Label lbl_endMinutes;
        private System.Windows.Forms.Label lbl_startSeconds;
        private System.Windows.Forms.TextBox txt_startSeconds;
        private System.Windows.Forms.TextBox txt_startMinutes;
        private System.Windows.Forms.TextBox txt_startHours;
        private System.Windows.Forms.Label lbl_startHours;
        private System.Windows.Forms.Label lbl_startMinutes;


        ////////////////////////
        // BASIC CONTROLS SET //
        ////////////////////////

        // Constructor
        internal OutputTimeCroppingPanel()
        {
            // Must run first, because the edge fields below read the layout of pnl_FullDuration.
            InitializeComponent();

            // Initial values for cropping bounds
            cropLeftEdge = pnl_FullDuration.Location.X;
            cropRightEdge = pnl_FullDuration.Location.X + pnl_FullDuration.Width;
        }


        // Establish  Full Duration, Time Crop Start and End
        internal void SetCropBounds(bool cropOutput, double fullDuration, double start, double end)
        {
            // If this changes the checkbox, cbEnableCropping_CheckedChanged runs at once and
            // commits the times still held from before.
            cbEnableCropping.Checked = cropOutput;

            sourceFullDuration = fullDuration;
            currentTimeCropStart = start;
            currentTimeCropEnd = end;

            // Check for an end time of '0' - no end time supplied
            if (currentTimeCropEnd == 0)
            {
                // For example, SetCropBounds(true, 120, 30, 0) crops from 30 s to 120 s.
                currentTimeCropEnd = sourceFullDuration;
            }

            // Redraw the UI to reflect the above values
            RedrawTimeCropUI();
        }


        // Make the Time Cropping panel active / inactive
        internal void AllowTimeCropping(bool applicable)
        {
            cbEnableCropping.Enabled = applicable;
            // Kept so that LockControls can restore the checkbox's enabled state on unlock.
            croppingAllowed = applicable;

            if (!applicable)
            {
                // Unchecking fires the CheckedChanged handler, which disables the dependent
                // controls and commits the bounds with cropping off.
                cbEnableCropping.Checked = false;
                ResetPanelToDefault();
            }
        }

        // Lock controls for conversion
        internal void LockControls(bool locked)
        {
            // May be called from a worker thread; BeginInvoke queues the same call on the UI
            // thread and returns, so the controls change after this call has returned.
            if (InvokeRequired)
            {
                BeginInvoke(new Invoker(LockControls), new Object[] { locked });
                return;
            }

            // Unlocking gives back the state that AllowTimeCropping and the checkbox set.
            cbEnableCropping.Enabled = !locked && croppingAllowed;
            // The sliders and time boxes stay active only when the panel is unlocked and cropping
            // is checked; the labels and bars are left alone.
            bool cropping = !locked && cbEnableCropping.Checked;
            tbStart.Enabled = cropping;
            tbEnd.Enabled = cropping;
            txt_startHours.Enabled = cropping;
            txt_startMinutes.Enabled = cropping;
            txt_startSeconds.Enabled = cropping;
            txt_endHours.Enabled = cropping;
            txt_endMinutes.Enabled = cropping;
            txt_endSeconds.Enabled = cropping;            
            lbl_Duration.Enabled = cropping;
        }

        // Reset the UI for a new file
        private void ResetPanelToDefault()
        {
            sourceFullDuration = 0;
            currentTimeCropStart = 0;
            currentTimeCropEnd = 0;
            // With sourceFullDuration at 0, the redraw below keeps these slider values, sets both
            // times to 0, restores the full-width bar and commits 0 to 0.
            tbStart.Value = tbStart.Minimum;
            tbEnd.Value = tbEnd.Maximum;
            RedrawTimeCropUI();

            // Cleared after the redraw, because the redraw has just written "0" into each box and
            // the duration label.
            txt_startHours.Text = "";
            txt_startMinutes.Text = "";
            txt_startSeconds.Text = "";
            txt_endHours.Text = "";
            txt_endMinutes.Text = "";
            txt_endSeconds.Text = "";
            lbl_Duration.Text = "";
            pnl_CroppedDuration.BackColor = SystemColors.ControlLight;
        }

        // Draw the UI from the times specified in currentTimeCropStart and currentTimeCropEnd
        private void RedrawTimeCropUI()
        {
            // Redraw track bars based on the current start and end times
            if (sourceFullDuration > 0)
            {
                // The cast truncates; for example, 30 s of 120 s gives 10000 × 0.25 = 2500. Times
                // above sourceFullDuration would give a value past Maximum, which TrackBar rejects
                // with an exception.
                tbStart.Value = (int)(tbStart.Maximum * (currentTimeCropStart / sourceFullDuration));
                tbEnd.Value = (int)(tbEnd.Maximum * (currentTimeCropEnd / sourceFullDuration));
            }

            // Start must come before end: CalculateCropEnd measures the bar's width from the
            // Location that CalculateCropStart sets, and it also corrects the width
            // CalculateCropStart worked out from the old right edge.
            CalculateCropStart();
            CalculateCropEnd();
        }

        // Update the 'start' text fields
        private void UpdateStartTextFields()
        {
            // Hours is only the hours component of the TimeSpan (days are dropped), and fractional
            // seconds are truncated; for example, 3725.6 s shows as 1 h 2 m 5 s.
            TimeSpan cropStart = TimeSpan.FromSeconds(currentTimeCropStart);

            txt_startHours.Text = cropStart.Hours.ToString();
            txt_startMinutes.Text = cropStart.Minutes.ToString();
            txt_startSeconds.Text = cropStart.Seconds.ToString();
        }

        // Update the 'end' text fields
        private void UpdateEndTextFields()
        {
            // Duration text fields
            TimeSpan cropEnd = TimeSpan.FromSeconds(currentTimeCropEnd);

            txt_endHours.Text = cropEnd.Hours.ToString();
            txt_endMinutes.Text = cropEnd.Minutes.ToString();
            txt_endSeconds.Text = cropEnd.Seconds.ToString();
        }

        // Update the cropping duration label
        private void UpdateCroppedDurationLabel()
        {
            // End minus start in seconds; the scroll handlers keep this from going negative when a
            // slider moves.
            lbl_Duration.Text = "Cropped Duration: " + adapter.Utilities.convertDurationToReadable(currentTimeCropEnd - currentTimeCropStart);
        }

        // Calculate cropStart pos (left edge) for use in the sepctrum panel and dependent bits
        private void CalculateCropStart()
        {
            // Slider position as a fraction of the range; for example, 2500 / 10000 = 0.25.
            double startFraction = (double)tbStart.Value / (double)tbStart.Maximum;

            // With the full bar at x = 9 and 400 wide, a fraction of 0.25 puts the left edge at 9
            // + 100 = 109.
            cropLeftEdge = pnl_FullDuration.Location.X + (int)(startFraction * pnl_FullDuration.Width);
            pnl_CroppedDuration.Location = new Point(cropLeftEdge, pnl_FullDuration.Location.Y);
            pnl_CroppedDuration.Width = cropRightEdge - cropLeftEdge;

            // Write values out for handling by other parts of the system          
            currentTimeCropStart = startFraction * sourceFullDuration;
            // The bounds are committed on every recalculation, together with the checkbox state,
            // so the source controller always holds the latest values whether or not cropping is
            // on.
            MainWindow.mainWindowCommonInstance.mediaViewController1.sourceFileController1
                .commitTimeCropBounds(cbEnableCropping.Checked, currentTimeCropStart, currentTimeCropEnd);

            UpdateStartTextFields();
            UpdateCroppedDurationLabel();

            if (cbEnableCropping.Checked)
            {
                // The preview seeks to the new start only while cropping is on; moving the end
                // slider never seeks.
                MainWindow.mainWindowCommonInstance.mediaViewController1.outputPreviewPanel1.SeekToPosition(startFraction);
            }
        }

        // Calculate cropEnd pos (right edge) for use in the sepctrum panel and dependent bits
        private void CalculateCropEnd()
        {
            double endFraction = (double)tbEnd.Value / (double)tbEnd.Maximum;

            cropRightEdge = pnl_FullDuration.Location.X + (int)(endFraction * pnl_FullDuration.Width);
            // Measured from the left edge that CalculateCropStart placed; for example, an end
            // value of 7500 gives 9 + 300 = 309, so the width is 309 − 109 = 200.
            int widthOfcroppedPanel = cropRightEdge - pnl_CroppedDuration.Location.X;


            pnl_CroppedDuration.Width = widthOfcroppedPanel;

            // Write values out for handling by other parts of the system          
            currentTimeCropEnd = endFraction * sourceFullDuration;
            MainWindow.mainWindowCommonInstance.mediaViewController1.sourceFileController1
                .commitTimeCropBounds(cbEnableCropping.Checked, currentTimeCropStart, currentTimeCropEnd);

            UpdateEndTextFields();
            UpdateCroppedDurationLabel();
        }




        //////////////////////
        // SPECTRUM CONTROL //
        //////////////////////

        // Enable Cropping Checkbox
        private void cbEnableCropping_CheckedChanged(object sender, EventArgs e)
        {
            // Enabled / disable controls
            pnl_FullDuration.Enabled = cbEnableCropping.Checked;
            pnl_CroppedDuration.Enabled = cbEnableCropping.Checked;
            lbl_Duration.Enabled = cbEnableCropping.Checked;
            lbl_Start.Enabled = cbEnableCropping.Checked;
            lbl_startHours.Enabled = cbEnableCropping.Checked;
            lbl_startMinutes.Enabled = cbEnableCropping.Checked;
            lbl_startSeconds.Enabled = cbEnableCropping.Checked;
            txt_startHours.Enabled = cbEnableCropping.Checked;
            txt_startMinutes.Enabled = cbEnableCropping.Checked;
            txt_startSeconds.Enabled = cbEnableCropping.Checked;
            lbl_End.Enabled = cbEnableCropping.Checked;
            lbl_endHours.Enabled = cbEnableCropping.Checked;
            lbl_endMinutes.Enabled = cbEnableCropping.Checked;
            lbl_endSeconds.Enabled = cbEnableCropping.Checked;
            txt_endHours.Enabled = cbEnableCropping.Checked;
            txt_endMinutes.Enabled = cbEnableCropping.Checked;
            txt_endSeconds.Enabled = cbEnableCropping.Checked;
            tbStart.Enabled = cbEnableCropping.Checked;
            tbEnd.Enabled = cbEnableCropping.Checked;


            // Indicate enabled / disabled
            if (cbEnableCropping.Checked)
            {
                // Turquoise marks the cropped range over the darker full-duration bar.
                pnl_CroppedDuration.BackColor = Color.Turquoise;
            }
            else
            {
                // The neutral colour shows that cropping is off; ResetPanelToDefault uses the same
                // colour.
                pnl_CroppedDuration.BackColor = SystemColors.ControlLight;
            }

            // Pass info to the commons
            MainWindow.mainWindowCommonInstance.mediaViewController1.sourceFileController1
                .commitTimeCropBounds(cbEnableCropping.Checked, currentTimeCropStart, currentTimeCropEnd);
        }



        // Track Bar code
        private void tbStart_Scroll(object sender, EventArgs e)
        {
            // If we're moving past the current 'end' marker, then push it along
            if (tbStart.Value >= tbEnd.Value)
            {
                // The start slider stops at the end slider's value rather than moving it, so a
                // zero-length range is possible but never a reversed one.
                tbStart.Value = tbEnd.Value;
            }

            // Recalculates the start time, moves the bar, commits the bounds and seeks the
            // preview.
            CalculateCropStart();
        }

        /// <summary>
        /// Mirrors tbStart_Scroll: the end slider is held at or above the start slider.
        /// </summary>
        private void tbEnd_Scroll(object sender, EventArgs e)
        {
            // If we're moving past the current 'start' marker, then push it along
            if (tbEnd.Value <= tbStart.Value)
            {
                // The end slider stops at the start slider's value rather than moving it.
                tbEnd.Value = tbStart.Value;
            }

            CalculateCropEnd();
        }


        //////////////
        // DESIGNER //
        //////////////

        protected override void Dispose(bool disposing)
        {
            // components is released only on an explicit dispose, not from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Both duration bars share the location (9,61) and the size 400×18. The cropped bar is
        /// added to the group box before the full bar, so it is drawn on top. Both sliders span 0
        /// to 10000, with the end slider starting at 10000. The controls start disabled until
        /// AllowTimeCropping and the checkbox enable them.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lbl_endSeconds = new System.Windows.Forms.Label();
            this.txt_endSeconds = new System.Windows.Forms.TextBox();
            this.txt_endMinutes = new System.Windows.Forms.TextBox();
            this.txt_endHours = new System.Windows.Forms.TextBox();
            this.lbl_endHours = new System.Windows.Forms.Label();
            this.lbl_endMinutes = new System.Windows.Forms.Label();
            this.lbl_startSeconds = new System.Windows.Forms.Label();
            this.txt_startSeconds = new System.Windows.Forms.TextBox();
            this.txt_startMinutes = new System.Windows.Forms.TextBox();
            this.txt_startHours = new System.Windows.Forms.TextBox();
            this.pnl_CroppedDuration = new System.Windows.Forms.Panel();
            this.lbl_Duration = new System.Windows.Forms.Label();
            this.pnl_FullDuration = new System.Windows.Forms.Panel();
            this.lbl_End = new System.Windows.Forms.Label();
            this.lbl_Start = new System.Windows.Forms.Label();
            this.cbEnableCropping = new System.Windows.Forms.CheckBox();
            this.tbStart = new System.Windows.Forms.TrackBar();
            this.tbEnd = new System.Windows.Forms.TrackBar();
            this.lbl_startHours = new System.Windows.Forms.Label();
            this.lbl_startMinutes = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbStart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbEnd)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.lbl_endSeconds);
            this.groupBox1.Controls.Add(this.txt_endSeconds);
            this.groupBox1.Controls.Add(this.txt_endMinutes);
            this.groupBox1.Controls.Add(this.txt_endHours);
            this.groupBox1.Controls.Add(this.lbl_endHours);
            this.groupBox1.Controls.Add(this.lbl_endMinutes);
            this.groupBox1.Controls.Add(this.lbl_startSeconds);
            this.groupBox1.Controls.Add(this.txt_startSeconds);
            this.groupBox1.Controls.Add(this.txt_startMinutes);
            this.groupBox1.Controls.Add(this.txt_startHours);
            this.groupBox1.Controls.Add(this.pnl_CroppedDuration);
            this.groupBox1.Controls.Add(this.lbl_Duration);
            this.groupBox1.Controls.Add(this.pnl_FullDuration);
            this.groupBox1.Controls.Add(this.lbl_End);
            this.groupBox1.Controls.Add(this.lbl_Start);
            this.groupBox1.Controls.Add(this.cbEnableCropping);
            this.groupBox1.Controls.Add(this.tbStart);
            this.groupBox1.Controls.Add(this.tbEnd);
            this.groupBox1.Controls.Add(this.lbl_startHours);
            this.groupBox1.Controls.Add(this.lbl_startMinutes);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(425, 150);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Time Cropping";
            // 
            // lbl_endSeconds
            // 
            this.lbl_endSeconds.AutoSize = true;
            this.lbl_endSeconds.Enabled = false;
            this.lbl_endSeconds.Location = new System.Drawing.Point(382, 130);
            this.lbl_endSeconds.Name = "lbl_endSeconds";
            this.lbl_endSeconds.Size = new System.Drawing.Size(12, 13);
            this.lbl_endSeconds.TabIndex = 48;
            this.lbl_endSeconds.Text = "s";
            // 
            // txt_endSeconds
            // 
            this.txt_endSeconds.Enabled = false;
            this.txt_endSeconds.Location = new System.Drawing.Point(354, 126);
            this.txt_endSeconds.Name = "txt_endSeconds";
            this.txt_endSeconds.ReadOnly = true;
            this.txt_endSeconds.Size = new System.Drawing.Size(28, 20);
            this.txt_endSeconds.TabIndex = 45;
            this.txt_endSeconds.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // txt_endMinutes
            // 
            this.txt_endMinutes.Enabled = false;
            this.txt_endMinutes.Location = new System.Drawing.Point(311, 126);
            this.txt_endMinutes.Name = "txt_endMinutes";
            this.txt_endMinutes.ReadOnly = true;
            this.txt_endMinutes.Size = new System.Drawing.Size(28, 20);
            this.txt_endMinutes.TabIndex = 44;
            this.txt_endMinutes.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // txt_endHours
            // 
            this.txt_endHours.Enabled = false;
            this.txt_endHours.Location = new System.Drawing.Point(269, 126);
            this.txt_endHours.Name = "txt_endHours";
            this.txt_endHours.ReadOnly = true;
            this.txt_endHours.Size = new System.Drawing.Size(28, 20);
            this.txt_endHours.TabIndex = 43;
            this.txt_endHours.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lbl_endHours
            // 
            this.lbl_endHours.AutoSize = true;
            this.lbl_endHours.Enabled = false;
            this.lbl_endHours.Location = new System.Drawing.Point(297, 130);
            this.lbl_endHours.Name = "lbl_endHours";
            this.lbl_endHours.Size = new System.Drawing.Size(13, 13);
            this.lbl_endHours.TabIndex = 46;
            this.lbl_endHours.Text = "h";
            // 
            // lbl_endMinutes
            // 
            this.lbl_endMinutes.AutoSize = true;
            this.lbl_endMinutes.Enabled = false;
            this.lbl_endMinutes.Location = new System.Drawing.Point(340, 130);
            this.lbl_endMinutes.Name = "lbl_endMinutes";
            this.lbl_endMinutes.Size = new System.Drawing.Size(15, 13);
            this.lbl_endMinutes.TabIndex = 47;
            this.lbl_endMinutes.Text = "m";
            // 
            // lbl_startSeconds
            // 
            this.lbl_startSeconds.AutoSize = true;
            this.lbl_startSeconds.Enabled = false;
            this.lbl_startSeconds.Location = new System.Drawing.Point(158, 130);
            this.lbl_startSeconds.Name = "lbl_startSeconds";
            this.lbl_startSeconds.Size = new System.Drawing.Size(12, 13);
            this.lbl_startSeconds.TabIndex = 42;
            this.lbl_startSeconds.Text = "s";
            // 
            // txt_startSeconds
            // 
            this.txt_startSeconds.Enabled = false;
            this.txt_startSeconds.Location = new System.Drawing.Point(130, 126);
            this.txt_startSeconds.Name = "txt_startSeconds";
            this.txt_startSeconds.ReadOnly = true;
            this.txt_startSeconds.Size = new System.Drawing.Size(28, 20);
            this.txt_startSeconds.TabIndex = 39;
            this.txt_startSeconds.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // txt_startMinutes
            // 
            this.txt_startMinutes.Enabled = false;
            this.txt_startMinutes.Location = new System.Drawing.Point(87, 126);
            this.txt_startMinutes.Name = "txt_startMinutes";
            this.txt_startMinutes.ReadOnly = true;
            this.txt_startMinutes.Size = new System.Drawing.Size(28, 20);
            this.txt_startMinutes.TabIndex = 38;
            this.txt_startMinutes.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // txt_startHours
            // 
            this.txt_startHours.Enabled = false;
            this.txt_startHours.Location = new System.Drawing.Point(45, 126);
            this.txt_startHours.Name = "txt_startHours";
            this.txt_startHours.ReadOnly = true;
            this.txt_startHours.Size = new System.Drawing.Size(28, 20);
            this.txt_startHours.TabIndex = 37;
            this.txt_startHours.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // pnl_CroppedDuration
            // 
            this.pnl_CroppedDuration.BackColor = System.Drawing.SystemColors.ControlLight;
            this.pnl_CroppedDuration.Enabled = false;
            this.pnl_CroppedDuration.Location = new System.Drawing.Point(9, 61);
            this.pnl_CroppedDuration.Name = "pnl_CroppedDuration";
            this.pnl_CroppedDuration.Size = new System.Drawing.Size(400, 18);
            this.pnl_CroppedDuration.TabIndex = 0;
            // 
            // lbl_Duration
            // 
            this.lbl_Duration.AutoSize = true;
            this.lbl_Duration.Enabled = false;
            this.lbl_Duration.Location = new System.Drawing.Point(237, 19);
            this.lbl_Duration.Name = "lbl_Duration";
            this.lbl_Duration.Size = new System.Drawing.Size(0, 13);
            this.lbl_Duration.TabIndex = 34;
            // 
            // pnl_FullDuration
            // 
            this.pnl_FullDuration.BackColor = System.Drawing.SystemColors.ControlDark;
            this.pnl_FullDuration.Enabled = false;
            this.pnl_FullDuration.Location = new System.Drawing.Point(9, 61);
            this.pnl_FullDuration.Name = "pnl_FullDuration";
            this.pnl_FullDuration.Size = new System.Drawing.Size(400, 18);
            this.pnl_FullDuration.TabIndex = 33;
            // 
            // lbl_End
            // 
            this.lbl_End.AutoSize = true;
            this.lbl_End.Enabled = false;
            this.lbl_End.Location = new System.Drawing.Point(236, 131);
            this.lbl_End.Name = "lbl_End";
            this.lbl_End.Size = new System.Drawing.Size(29, 13);
            this.lbl_End.TabIndex = 32;
            this.lbl_End.Text = "End:";
            // 
            // lbl_Start
            // 
            this.lbl_Start.AutoSize = true;
            this.lbl_Start.Enabled = false;
            this.lbl_Start.Location = new System.Drawing.Point(6, 131);
            this.lbl_Start.Name = "lbl_Start";
            this.lbl_Start.Size = new System.Drawing.Size(32, 13);
            this.lbl_Start.TabIndex = 31;
            this.lbl_Start.Text = "Start:";
            // 
            // cbEnableCropping
            // 
            this.cbEnableCropping.AutoSize = true;
            this.cbEnableCropping.Enabled = false;
            this.cbEnableCropping.Location = new System.Drawing.Point(6, 19);
            this.cbEnableCropping.Name = "cbEnableCropping";
            this.cbEnableCropping.Size = new System.Drawing.Size(130, 17);
            this.cbEnableCropping.TabIndex = 30;
            this.cbEnableCropping.Text = "Enable Time Cropping";
            this.cbEnableCropping.UseVisualStyleBackColor = true;
            this.cbEnableCropping.CheckedChanged += new System.EventHandler(this.cbEnableCropping_CheckedChanged);
            // 
            // tbStart
            // 
            this.tbStart.Enabled = false;
            this.tbStart.LargeChange = 10;
            this.tbStart.Location = new System.Drawing.Point(0, 40);
            this.tbStart.Maximum = 10000;
            this.tbStart.Name = "tbStart";
            this.tbStart.Size = new System.Drawing.Size(422, 45);
            this.tbStart.SmallChange = 10;
            this.tbStart.TabIndex = 35;
            this.tbStart.TickFrequency = 10;
            this.tbStart.TickStyle = System.Windows.Forms.TickStyle.None;
            this.tbStart.Scroll += new System.EventHandler(this.tbStart_Scroll);
            // 
            // tbEnd
            // 
            this.tbEnd.Enabled = false;
            this.tbEnd.LargeChange = 10;
            this.tbEnd.Location = new System.Drawing.Point(1, 83);
            this.tbEnd.Maximum = 10000;
            this.tbEnd.Name = "tbEnd";
            this.tbEnd.Size = new System.Drawing.Size(422, 45);
            this.tbEnd.SmallChange = 10;
            this.tbEnd.TabIndex = 36;
            this.tbEnd.TickFrequency = 10;
            this.tbEnd.TickStyle = System.Windows.Forms.TickStyle.None;
            this.tbEnd.Value = 10000;
            this.tbEnd.Scroll += new System.EventHandler(this.tbEnd_Scroll);
            // 
            // lbl_startHours
            // 
            this.lbl_startHours.AutoSize = true;
            this.lbl_startHours.Enabled = false;
            this.lbl_startHours.Location = new System.Drawing.Point(73, 130);
            this.lbl_startHours.Name = "lbl_startHours";
            this.lbl_startHours.Size = new System.Drawing.Size(13, 13);
            this.lbl_startHours.TabIndex = 40;
            this.lbl_startHours.Text = "h";
            // 
            // lbl_startMinutes
            // 
            this.lbl_startMinutes.AutoSize = true;
            this.lbl_startMinutes.Enabled = false;
            this.lbl_startMinutes.Location = new System.Drawing.Point(116, 130);
            this.lbl_startMinutes.Name = "lbl_startMinutes";
            this.lbl_startMinutes.Size = new System.Drawing.Size(15, 13);
            this.lbl_startMinutes.TabIndex = 41;
            this.lbl_startMinutes.Text = "m";
            // 
            // OutputTimeCroppingPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Name = "OutputTimeCroppingPanel";
            this.Size = new System.Drawing.Size(425, 150);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbStart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbEnd)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
