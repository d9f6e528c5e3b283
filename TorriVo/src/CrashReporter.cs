/*
 * A Windows Forms dialog that collects diagnostics about a crash and lets the user save them to a
 * text file and upload them. Before a crash, logEvent keeps recent events in a bounded queue and
 * can echo them to the console. SpawnCrashDialog then fills the General and Exception lists, the
 * stack trace box and the event log box from the exception and that queue, and it fixes the log
 * file path. Send calls CreateErrorLog, which reads those controls back into the file, and then
 * SendBugReport, which posts the file and some machine details as a multipart form. Closing the
 * form raises FormClosed, which can restart the program.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Net;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Microsoft.VisualBasic.Devices;

namespace TorriVo
{
	public class CrashReporter : Form
	{
		/// <summary>
		/// Used only for the System Uptime row in SpawnCrashDialog.
		/// </summary>
		[DllImport("kernel32.dll", EntryPoint = "GetTickCount")]
		internal static extern uint GetTickCount();

		private IContainer components;
		private Panel panel1;
		private Label labelInfo;
		private Panel panelDevider;
		private TabControl tabControl1;
		private TabPage tabPage_General;
		private ListView lv_General;
		private ColumnHeader columnHeader1;
		private ColumnHeader columnHeader3;
		private TabPage tabPage_Exception;
		private ListView lv_Exception;
		private ColumnHeader columnHeader2;
		private ColumnHeader columnHeader4;
		private TabPage tabPage_StackTrace;
		private TextBox textBoxStackTrace;
		private TabPage tabPage_Report;
		private Panel panel_Report;
		private TabPage tabPage_EventLog;
		private TextBox textBoxEventLog;
		private Panel panel2;
		private CheckBox checkBoxRestart;
		private Button buttonSend;
		private Button buttonDontSend;
		private PictureBox pictureBoxErr;
		private TextBox textBoxUserEmail;
		private Label label5;
		private TextBox textBoxUserName;
		private Label label4;
		private Label label3;
		private Label label2;
		private TextBox textBoxUserReport;
		private Label label1;
		/// <summary>
		/// The most entries queue_loggedEvents may hold. logEvent enforces this bound.
		/// </summary>
		private int eventLimit;
		/// <summary>
		/// Events at or below this level are echoed to the console by logEvent.
		/// </summary>
		private LogVerbosity consoleOutputLevel;
		/// <summary>
		/// Each entry has the keys "level", "timestamp" and "message". SpawnCrashDialog reads them
		/// by these exact names.
		/// </summary>
		private Queue<Dictionary<string, object>> queue_loggedEvents;
		/// <summary>
		/// The target of the POST made by SendBugReport.
		/// </summary>
		private readonly string BugReportURI = "https://crashreports.example/crashreportform.php";
		/// <summary>
		/// Based on the working directory when the form is created, which need not be the
		/// executable's folder.
		/// </summary>
		private readonly string ErrorDirectory = String.Format(@"{0}\Errors", Environment.CurrentDirectory);
		/// <summary>
		/// Empty until SpawnCrashDialog sets it. If Send runs before that, File.CreateText receives
		/// an empty path and throws, so CreateErrorLog returns false.
		/// </summary>
		private string errorLogPath = "";
		/// <summary>
		/// The constructor replaces this default.
		/// </summary>
		private LogVerbosity queuedLevel = LogVerbosity.Info;		

		protected override void Dispose(bool disposing) {
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Top-level panels dock to Top, so they stack from top to bottom in the reverse of the
		/// order they are added to Controls: header, divider, tabs, button bar. labelInfo.Text
		/// holds a {0} placeholder that SpawnCrashDialog fills in. Send is the AcceptButton, so
		/// Enter triggers it. Don't Send is the CancelButton, so Escape triggers it. FormClosed is
		/// wired to ErrorDlg_FormClosed.
		/// </summary>
		private void InitializeComponent() {
			panel1 = new System.Windows.Forms.Panel();
			pictureBoxErr = new System.Windows.Forms.PictureBox();
			labelInfo = new System.Windows.Forms.Label();
			panelDevider = new System.Windows.Forms.Panel();
			tabControl1 = new System.Windows.Forms.TabControl();
			tabPage_Report = new System.Windows.Forms.TabPage();
			panel_Report = new System.Windows.Forms.Panel();
			textBoxUserEmail = new System.Windows.Forms.TextBox();
			label5 = new System.Windows.Forms.Label();
			textBoxUserName = new System.Windows.Forms.TextBox();
			label4 = new System.Windows.Forms.Label();
			label3 = new System.Windows.Forms.Label();
			label2 = new System.Windows.Forms.Label();
			textBoxUserReport = new System.Windows.Forms.TextBox();
			label1 = new System.Windows.Forms.Label();
			tabPage_General = new System.Windows.Forms.TabPage();
			lv_General = new System.Windows.Forms.ListView();
			columnHeader1 = new System.Windows.Forms.ColumnHeader();
			columnHeader3 = new System.Windows.Forms.ColumnHeader();
			tabPage_Exception = new System.Windows.Forms.TabPage();
			lv_Exception = new System.Windows.Forms.ListView();
			columnHeader2 = new System.Windows.Forms.ColumnHeader();
			columnHeader4 = new System.Windows.Forms.ColumnHeader();
			tabPage_StackTrace = new System.Windows.Forms.TabPage();
			textBoxStackTrace = new System.Windows.Forms.TextBox();
			tabPage_EventLog = new System.Windows.Forms.TabPage();
			textBoxEventLog = new System.Windows.Forms.TextBox();
			panel2 = new System.Windows.Forms.Panel();
			checkBoxRestart = new System.Windows.Forms.CheckBox();
			buttonSend = new System.Windows.Forms.Button();
			buttonDontSend = new System.Windows.Forms.Button();
			panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(pictureBoxErr)).BeginInit();
			tabControl1.SuspendLayout();
			tabPage_Report.SuspendLayout();
			panel_Report.SuspendLayout();
			tabPage_General.SuspendLayout();
			tabPage_Exception.SuspendLayout();
			tabPage_StackTrace.SuspendLayout();
			tabPage_EventLog.SuspendLayout();
			panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			panel1.BackColor = System.Drawing.Color.White;
			panel1.Controls.Add(pictureBoxErr);
			panel1.Controls.Add(labelInfo);
			panel1.Dock = System.Windows.Forms.DockStyle.Top;
			panel1.Location = new System.Drawing.Point(0, 0);
			panel1.Name = "panel1";
			panel1.Size = new System.Drawing.Size(412, 63);
			panel1.TabIndex = 5;
			// 
			// pictureBoxErr
			// 
			pictureBoxErr.Location = new System.Drawing.Point(4, 3);
			pictureBoxErr.Name = "pictureBoxErr";
			pictureBoxErr.Size = new System.Drawing.Size(50, 54);
			pictureBoxErr.TabIndex = 6;
			pictureBoxErr.TabStop = false;
			// 
			// labelInfo
			// 
			labelInfo.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			labelInfo.Location = new System.Drawing.Point(60, 3);
			labelInfo.Name = "labelInfo";
			labelInfo.Size = new System.Drawing.Size(352, 57);
			labelInfo.TabIndex = 5;
			labelInfo.Text = "An exception occured in a component of {0}. We have created an error " +
				"report that you can send us. Only the Selmelin development team can access thi" +
				"s information.";
			labelInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// panelDevider
			// 
			panelDevider.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			panelDevider.Dock = System.Windows.Forms.DockStyle.Top;
			panelDevider.Location = new System.Drawing.Point(0, 63);
			panelDevider.Name = "panelDevider";
			panelDevider.Size = new System.Drawing.Size(412, 2);
			panelDevider.TabIndex = 8;
			// 
			// tabControl1
			// 
			tabControl1.Controls.Add(tabPage_Report);
			tabControl1.Controls.Add(tabPage_General);
			tabControl1.Controls.Add(tabPage_Exception);
			tabControl1.Controls.Add(tabPage_StackTrace);
			tabControl1.Controls.Add(tabPage_EventLog);
			tabControl1.Dock = System.Windows.Forms.DockStyle.Top;
			tabControl1.Location = new System.Drawing.Point(0, 65);
			tabControl1.Name = "tabControl1";
			tabControl1.SelectedIndex = 0;
			tabControl1.Size = new System.Drawing.Size(412, 321);
			tabControl1.TabIndex = 9;
			// 
			// tabPage_Report
			// 
			tabPage_Report.Controls.Add(panel_Report);
			tabPage_Report.Location = new System.Drawing.Point(4, 22);
			tabPage_Report.Name = "tabPage_Report";
			tabPage_Report.Size = new System.Drawing.Size(404, 295);
			tabPage_Report.TabIndex = 3;
			tabPage_Report.Text = "Report";
			tabPage_Report.UseVisualStyleBackColor = true;
			// 
			// panel_Report
			// 
			panel_Report.BackColor = System.Drawing.SystemColors.Control;
			panel_Report.Controls.Add(textBoxUserEmail);
			panel_Report.Controls.Add(label5);
			panel_Report.Controls.Add(textBoxUserName);
			panel_Report.Controls.Add(label4);
			panel_Report.Controls.Add(label3);
			panel_Report.Controls.Add(label2);
			panel_Report.Controls.Add(textBoxUserReport);
			panel_Report.Controls.Add(label1);
			panel_Report.Dock = System.Windows.Forms.DockStyle.Fill;
			panel_Report.Location = new System.Drawing.Point(0, 0);
			panel_Report.Name = "panel_Report";
			panel_Report.Size = new System.Drawing.Size(404, 295);
			panel_Report.TabIndex = 0;
			// 
			// textBoxUserEmail
			// 
			textBoxUserEmail.Location = new System.Drawing.Point(103, 164);
			textBoxUserEmail.Name = "textBoxUserEmail";
			textBoxUserEmail.Size = new System.Drawing.Size(193, 20);
			textBoxUserEmail.TabIndex = 7;
			// 
			// label5
			// 
			label5.AutoSize = true;
			label5.Location = new System.Drawing.Point(15, 168);
			label5.Name = "label5";
			label5.Size = new System.Drawing.Size(81, 13);
			label5.TabIndex = 6;
			label5.Text = "Email (optional):";
			// 
			// textBoxUserName
			// 
			textBoxUserName.Location = new System.Drawing.Point(103, 131);
			textBoxUserName.Name = "textBoxUserName";
			textBoxUserName.Size = new System.Drawing.Size(193, 20);
			textBoxUserName.TabIndex = 5;
			// 
			// label4
			// 
			label4.AutoSize = true;
			label4.Location = new System.Drawing.Point(12, 135);
			label4.Name = "label4";
			label4.Size = new System.Drawing.Size(84, 13);
			label4.TabIndex = 4;
			label4.Text = "Name (optional):";
			// 
			// label3
			// 
			label3.AutoSize = true;
			label3.Location = new System.Drawing.Point(9, 105);
			label3.Name = "label3";
			label3.Size = new System.Drawing.Size(222, 13);
			label3.TabIndex = 3;
			label3.Text = "our support staff in troubleshooting your issue.";
			// 
			// label2
			// 
			label2.AutoSize = true;
			label2.Location = new System.Drawing.Point(9, 88);
			label2.Name = "label2";
			label2.Size = new System.Drawing.Size(370, 13);
			label2.TabIndex = 2;
			label2.Text = "Note: your name and email can help the Selmelin development team assist";
			// 
			// textBoxUserReport
			// 
			textBoxUserReport.Location = new System.Drawing.Point(9, 21);
			textBoxUserReport.Multiline = true;
			textBoxUserReport.Name = "textBoxUserReport";
			textBoxUserReport.Size = new System.Drawing.Size(387, 60);
			textBoxUserReport.TabIndex = 1;
			// 
			// label1
			// 
			label1.AutoSize = true;
			label1.Location = new System.Drawing.Point(9, 4);
			label1.Name = "label1";
			label1.Size = new System.Drawing.Size(229, 13);
			label1.TabIndex = 0;
			label1.Text = "Describe actions taking place during the crash:";
			// 
			// tabPage_General
			// 
			tabPage_General.Controls.Add(lv_General);
			tabPage_General.Location = new System.Drawing.Point(4, 22);
			tabPage_General.Name = "tabPage_General";
			tabPage_General.Padding = new System.Windows.Forms.Padding(3);
			tabPage_General.Size = new System.Drawing.Size(404, 295);
			tabPage_General.TabIndex = 0;
			tabPage_General.Text = "General";
			tabPage_General.UseVisualStyleBackColor = true;
			// 
			// lv_General
			// 
			lv_General.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            columnHeader1,
            columnHeader3});
			lv_General.Dock = System.Windows.Forms.DockStyle.Fill;
			lv_General.Location = new System.Drawing.Point(3, 3);
			lv_General.Name = "lv_General";
			lv_General.Size = new System.Drawing.Size(398, 289);
			lv_General.TabIndex = 0;
			lv_General.UseCompatibleStateImageBehavior = false;
			lv_General.View = System.Windows.Forms.View.Details;
			// 
			// columnHeader1
			// 
			columnHeader1.Text = "Description";
			columnHeader1.Width = 104;
			// 
			// columnHeader3
			// 
			columnHeader3.Text = "Value";
			columnHeader3.Width = 180;
			// 
			// tabPage_Exception
			// 
			tabPage_Exception.Controls.Add(lv_Exception);
			tabPage_Exception.Location = new System.Drawing.Point(4, 22);
			tabPage_Exception.Name = "tabPage_Exception";
			tabPage_Exception.Padding = new System.Windows.Forms.Padding(3);
			tabPage_Exception.Size = new System.Drawing.Size(404, 295);
			tabPage_Exception.TabIndex = 1;
			tabPage_Exception.Text = "Exception";
			tabPage_Exception.UseVisualStyleBackColor = true;
			// 
			// lv_Exception
			// 
			lv_Exception.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            columnHeader2,
            columnHeader4});
			lv_Exception.Dock = System.Windows.Forms.DockStyle.Fill;
			lv_Exception.Location = new System.Drawing.Point(3, 3);
			lv_Exception.Name = "lv_Exception";
			lv_Exception.Size = new System.Drawing.Size(398, 289);
			lv_Exception.TabIndex = 0;
			lv_Exception.UseCompatibleStateImageBehavior = false;
			lv_Exception.View = System.Windows.Forms.View.Details;
			// 
			// columnHeader2
			// 
			columnHeader2.Text = "Description";
			columnHeader2.Width = 130;
			// 
			// columnHeader4
			// 
			columnHeader4.Text = "Value";
			columnHeader4.Width = 241;
			// 
			// tabPage_StackTrace
			// 
			tabPage_StackTrace.Controls.Add(textBoxStackTrace);
			tabPage_StackTrace.Location = new System.Drawing.Point(4, 22);
			tabPage_StackTrace.Name = "tabPage_StackTrace";
			tabPage_StackTrace.Padding = new System.Windows.Forms.Padding(3);
			tabPage_StackTrace.Size = new System.Drawing.Size(404, 295);
			tabPage_StackTrace.TabIndex = 2;
			tabPage_StackTrace.Text = "Stack Trace";
			tabPage_StackTrace.UseVisualStyleBackColor = true;
			// 
			// textBoxStackTrace
			// 
			textBoxStackTrace.Dock = System.Windows.Forms.DockStyle.Fill;
			textBoxStackTrace.Location = new System.Drawing.Point(3, 3);
			textBoxStackTrace.Multiline = true;
			textBoxStackTrace.Name = "textBoxStackTrace";
			textBoxStackTrace.ReadOnly = true;
			textBoxStackTrace.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			textBoxStackTrace.Size = new System.Drawing.Size(398, 289);
			textBoxStackTrace.TabIndex = 0;
			textBoxStackTrace.WordWrap = false;
			// 
			// tabPage_EventLog
			// 
			tabPage_EventLog.Controls.Add(textBoxEventLog);
			tabPage_EventLog.Location = new System.Drawing.Point(4, 22);
			tabPage_EventLog.Name = "tabPage_EventLog";
			tabPage_EventLog.Size = new System.Drawing.Size(404, 295);
			tabPage_EventLog.TabIndex = 4;
			tabPage_EventLog.Text = "Event Log";
			tabPage_EventLog.UseVisualStyleBackColor = true;
			// 
			// textBoxEventLog
			// 
			textBoxEventLog.Dock = System.Windows.Forms.DockStyle.Fill;
			textBoxEventLog.Location = new System.Drawing.Point(0, 0);
			textBoxEventLog.Multiline = true;
			textBoxEventLog.Name = "textBoxEventLog";
			textBoxEventLog.ReadOnly = true;
			textBoxEventLog.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			textBoxEventLog.Size = new System.Drawing.Size(404, 295);
			textBoxEventLog.TabIndex = 0;
			textBoxEventLog.WordWrap = false;
			// 
			// panel2
			// 
			panel2.Controls.Add(checkBoxRestart);
			panel2.Controls.Add(buttonSend);
			panel2.Controls.Add(buttonDontSend);
			panel2.Dock = System.Windows.Forms.DockStyle.Top;
			panel2.Location = new System.Drawing.Point(0, 386);
			panel2.Name = "panel2";
			panel2.Size = new System.Drawing.Size(412, 36);
			panel2.TabIndex = 10;
			// 
			// checkBoxRestart
			// 
			checkBoxRestart.AutoSize = true;
			checkBoxRestart.Location = new System.Drawing.Point(3, 10);
			checkBoxRestart.Name = "checkBoxRestart";
			checkBoxRestart.Size = new System.Drawing.Size(102, 17);
			checkBoxRestart.TabIndex = 13;
			checkBoxRestart.Text = "Restart Program";
			checkBoxRestart.UseVisualStyleBackColor = true;
			// 
			// buttonSend
			// 
			buttonSend.Location = new System.Drawing.Point(217, 6);
			buttonSend.Name = "buttonSend";
			buttonSend.Size = new System.Drawing.Size(112, 23);
			buttonSend.TabIndex = 11;
			buttonSend.Text = "Send Error Report";
			buttonSend.UseVisualStyleBackColor = true;
			buttonSend.Click += new System.EventHandler(buttonSend_Click);
			// 
			// buttonDontSend
			// 
			buttonDontSend.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			buttonDontSend.Location = new System.Drawing.Point(335, 6);
			buttonDontSend.Name = "buttonDontSend";
			buttonDontSend.Size = new System.Drawing.Size(70, 23);
			buttonDontSend.TabIndex = 12;
			buttonDontSend.Text = "Don\'t Send";
			buttonDontSend.UseVisualStyleBackColor = true;
			buttonDontSend.Click += new System.EventHandler(buttonDontSend_Click);
			// 
			// CrashReporter
			// 
			this.AcceptButton = buttonSend;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = buttonDontSend;
			this.ClientSize = new System.Drawing.Size(412, 423);
			this.Controls.Add(panel2);
			this.Controls.Add(tabControl1);
			this.Controls.Add(panelDevider);
			this.Controls.Add(panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CrashReporter";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Selmelin - Crash Reporter";
			this.TopMost = true;
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ErrorDlg_FormClosed);
			panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(pictureBoxErr)).EndInit();
			tabControl1.ResumeLayout(false);
			tabPage_Report.ResumeLayout(false);
			panel_Report.ResumeLayout(false);
			panel_Report.PerformLayout();
			tabPage_General.ResumeLayout(false);
			tabPage_Exception.ResumeLayout(false);
			tabPage_StackTrace.ResumeLayout(false);
			tabPage_StackTrace.PerformLayout();
			tabPage_EventLog.ResumeLayout(false);
			tabPage_EventLog.PerformLayout();
			panel2.ResumeLayout(false);
			panel2.PerformLayout();
			this.ResumeLayout(false);

		}

		/// <summary>
		/// eventLimit is also the queue's initial capacity. A negative value makes the Queue
		/// constructor throw.
		/// </summary>
		public CrashReporter(int eventLimit, LogVerbosity queuedLevel, LogVerbosity consoleOutputLevel) {
			// The controls must exist before the fields below and the later calls use them.
			InitializeComponent();
			this.eventLimit = eventLimit;
			this.queuedLevel = queuedLevel;
			this.consoleOutputLevel = consoleOutputLevel;
			queue_loggedEvents = new Queue<Dictionary<string, object>>(eventLimit);
		}

		/// <summary>
		/// Only fills the controls and sets errorLogPath. Nothing here shows the form, so the
		/// caller displays it afterward.
		/// </summary>
		public void SpawnCrashDialog(Exception e) {
			// labelInfo.Text holds a {0} placeholder, and the list items are appended. Call this
			// only once per instance.
			labelInfo.Text = string.Format(labelInfo.Text, Application.ProductName);
			// Sets the title bar icon. The picture box needs a bitmap, so it gets the same icon
			// converted.
			Icon = SystemIcons.Error;
			pictureBoxErr.Image = SystemIcons.Error.ToBitmap();

			// The assembly's Build number is read as a count of days after the base date given
			// here. Build 0 gives the base date itself.
			var buildDate = new DateTime(2000, 1, 1).AddDays(Assembly.GetExecutingAssembly().GetName().Version.Build).ToShortDateString();
			// The elapsed time since process start, used by the Program Uptime row.
			var ts = DateTime.Now - Process.GetCurrentProcess().StartTime;
			var clientDrive = new DriveInfo(Directory.GetDirectoryRoot(Application.ExecutablePath));

			// Each row holds two strings, a description and a value. CreateErrorLog later reads
			// them back as SubItems[0] and SubItems[1]. Dates use the current culture's format.
			lv_General.Items.Add(new ListViewItem(new[] {"Current Date/Time", DateTime.Now.ToString()}));
			lv_General.Items.Add(new ListViewItem(new[] {"Exec. Date/Time", Process.GetCurrentProcess().StartTime.ToString()}));
			lv_General.Items.Add(new ListViewItem(new[] {"Build Date", buildDate}));
			lv_General.Items.Add(new ListViewItem(new[] {"OS", Environment.OSVersion.VersionString}));
			lv_General.Items.Add(new ListViewItem(new[] {"Language", Application.CurrentInputLanguage.LayoutName}));
			// GetTickCount is milliseconds since boot in 32 bits, so it wraps after about 49.7
			// days. Example: 90,061,000 ms shows as "1 Days 1 Hours 1 Mins 1 Secs". Each part is
			// rounded down.
			lv_General.Items.Add(new ListViewItem(new[] {"System Uptime",
				string.Format("{0} Days {1} Hours {2} Mins {3} Secs", 
				              Math.Floor((decimal)GetTickCount() / 86400000),
				              Math.Floor((decimal)GetTickCount() / 3600000 % 24),
				              Math.Floor((decimal)GetTickCount() / 60000 % 60),
				              Math.Floor((decimal)GetTickCount() / 1000 % 60)) 
			}));
			// The time since the process started. Example: 90 s prints as "0 hours 1 mins 30 secs".
			lv_General.Items.Add(new ListViewItem(new[] {
				"Program Uptime", string.Format("{0} hours {1} mins {2} secs", (int)ts.TotalHours, ts.Minutes, ts.Seconds)
			}));
			// Numbers use the invariant culture, so they print as plain digits whatever the user's
			// locale.
			lv_General.Items.Add(new ListViewItem(new[] {"PID", Process.GetCurrentProcess().Id.ToString(CultureInfo.InvariantCulture)}));
			lv_General.Items.Add(new ListViewItem(new[] {"Thread Count", Process.GetCurrentProcess().Threads.Count.ToString(CultureInfo.InvariantCulture)}));
			lv_General.Items.Add(new ListViewItem(new[] {"Thread Id", Thread.CurrentThread.ManagedThreadId.ToString(CultureInfo.InvariantCulture)}));
			lv_General.Items.Add(new ListViewItem(new[] {"Executable", Application.ExecutablePath}));
			lv_General.Items.Add(new ListViewItem(new[] {"Process Name", Process.GetCurrentProcess().ProcessName}));
			lv_General.Items.Add(new ListViewItem(new[] {"Version", Application.ProductVersion}));
			lv_General.Items.Add(new ListViewItem(new[] {"CLR Version", Environment.Version.ToString()}));

			// The nesting depth, used as the #n suffix on each row.
			var i = 0;
			// Walks the InnerException chain. #0 is the outermost exception, and every row from
			// one level shares its number.
			for (var exception = e; exception != null; exception = exception.InnerException, ++i) {
				// The type row is always added. The rows below are added only when their value
				// exists, so levels can have different row counts.
				lv_Exception.Items.Add(new ListViewItem(new[] {"Type #" + i, exception.GetType().ToString()}));
				if (!string.IsNullOrEmpty(exception.Message)) {
					lv_Exception.Items.Add(new ListViewItem(new[] {"Message #" + i, exception.Message}));
				}

				if (!string.IsNullOrEmpty(exception.Source)) {
					lv_Exception.Items.Add(new ListViewItem(new[] {"Source #" + i, exception.Source}));
				}

				if (!string.IsNullOrEmpty(exception.HelpLink)) {
					lv_Exception.Items.Add(new ListViewItem(new[] {"Help Link #" + i, exception.HelpLink}));
				}

				if (exception.TargetSite != null) {
					lv_Exception.Items.Add(new ListViewItem(new[] {"Target Site #" + i, exception.TargetSite.ToString()}));
				}

				// Each Data entry becomes one row. Key and value are formatted with their
				// ToString, for example "Key: id Value: 7".
				if (exception.Data != null) {
					foreach (DictionaryEntry pair in exception.Data) {
						lv_Exception.Items.Add(new ListViewItem(new[] {
							"Dictionary Entry #" + i, string.Format("Key: {0} Value: {1}" , pair.Key, pair.Value)
						}));
					}
				}
			}

			// Resizes each column to its widest item, replacing the widths set in
			// InitializeComponent.
			lv_General.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
			lv_Exception.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);

			// e must not be null. StackTrace is null for an exception that was never thrown, which
			// leaves the box empty.
			textBoxStackTrace.Text = e.StackTrace;

			// Only events logged before this call appear. Later logEvent calls do not update the
			// text box.
			foreach (var loggedEvent in queue_loggedEvents) {
				// The level prints as the enum name, and the timestamp uses the current culture.
				// Example: level Info with message "Loaded" gives "[Info] <timestamp> Loaded".
				var line = "[" + loggedEvent["level"] + "] " + loggedEvent["timestamp"] + " " + loggedEvent["message"];
				textBoxEventLog.AppendText(line + "\n");
			}

			// The name has one-second resolution. Two reports in the same second share a path, and
			// File.CreateText overwrites the first.
			errorLogPath = string.Format(@"{0}\{1:yyyy}_{1:MM}_{1:dd}_{1:HH}{1:mm}{1:ss}.txt", ErrorDirectory, DateTime.Now);
		}

		/// <summary>
		/// Runs synchronously on the UI thread. The button text and disabled state show that work
		/// is in progress. Both are restored only on the path that reaches the end.
		/// </summary>
		private void buttonSend_Click(object sender, EventArgs e) {
			buttonSend.Text = @"Sending...";
			buttonSend.Enabled = false;

			//create error log text file
			var errorLogCreated = CreateErrorLog();

			//send error off
			if (errorLogCreated) {
				// The upload is attempted only once the file exists, because the file is the part
				// being sent.
				var success = SendBugReport();
				
				// Either way the user is told the result, and the dialog then closes below.
				if(!success) {
					MessageBox.Show(this, "The bug report could not be sent", Application.ProductName,
					                MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				else {
					MessageBox.Show(this, "Bug report successfully sent to Selmelin.  Thanks for your help!", Application.ProductName,
					                MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
			}
			else {
				MessageBox.Show(this, "The error report could not be created", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				// Returning here skips re-enabling the button and closing, so the dialog stays
				// open with Send disabled.
				return;
			}

			buttonSend.Text = @"Send Error Report";
			buttonSend.Enabled = true;

			// Closing raises FormClosed, which restarts the program if the checkbox is set.
			Close();
		}

		/// <summary>
		/// Any failure here propagates to the caller. SendBugReport turns it into a false result.
		/// </summary>
		public static void UploadFilesToRemoteUrl(string url, string file, Dictionary<string, object> dict) {
			// The boundary is the current tick count in hex, after a run of dashes. It separates
			// the parts of the body and is repeated in the Content-Type header so the server can
			// split them.
			var boundary = "----------------------------" + DateTime.Now.Ticks.ToString("x");

			var request = (HttpWebRequest)WebRequest.Create(url);
			request.ContentType = "multipart/form-data; boundary=" + boundary;
			request.Method = "POST";
			request.KeepAlive = true;
			// Offers the current user's credentials if the server asks for authentication.
			request.Credentials = CredentialCache.DefaultCredentials;
			request.UserAgent = "SFBCrashReporter";

			var stream = new MemoryStream();
			var separatorbytes = Encoding.ASCII.GetBytes("\r\n--" + boundary + "\r\n");

			// Example: the key "machine" with the value "PC1" produces CRLF, "--" plus the
			// boundary, CRLF, the disposition line naming "machine", a blank line, then "PC1".
			// Values pass through string.Format, so any object is sent as its ToString.
			var formdataTemplate = "\r\n--" + boundary + "\r\nContent-Disposition: form-data; name=\"{0}\";\r\n\r\n{1}";
			// Each form field starts with its own boundary line. The file part follows after one
			// more separator.
			foreach(var key in dict.Keys) {
				var formitem = string.Format(formdataTemplate, key, dict[key]);
				// Field text is encoded as UTF-8. Boundary lines use ASCII, since they contain
				// only ASCII characters.
				var formitembytes = Encoding.UTF8.GetBytes(formitem);
				stream.Write(formitembytes, 0, formitembytes.Length);
			}

			// This separator opens the file part, whose header follows directly.
			stream.Write(separatorbytes, 0, separatorbytes.Length);

			//start writing our file data
			var headerTemplate = "Content-Disposition: form-data; name=\"{0}\"; filename=\"{1}\"\r\n"
				+ "Content-Type: application/octet-stream\r\n\r\n";

			// The filename sent is the full local path, exactly as passed in.
			var header = string.Format(headerTemplate, "crashLog", file);
			var headerbytes = Encoding.UTF8.GetBytes(header);
			stream.Write(headerbytes, 0, headerbytes.Length);

			// The file is copied into the memory stream in 1024-byte chunks until Read returns 0.
			var fileStream = new FileStream(file, FileMode.Open, FileAccess.Read);
			var buffer = new byte[1024];

			int bytesRead;
			while ((bytesRead = fileStream.Read(buffer, 0, buffer.Length)) != 0) {
				stream.Write(buffer, 0, bytesRead);
			}

			// The body ends with the closing boundary, which carries two trailing dashes.
			var closingbytes = Encoding.ASCII.GetBytes("\r\n--" + boundary + "--\r\n");
			stream.Write(closingbytes, 0, closingbytes.Length);
			fileStream.Close();

			// ContentLength must be set before GetRequestStream. The whole body, file included, is
			// therefore built in memory first.
			request.ContentLength = stream.Length;
			var requestStream = request.GetRequestStream();

			// Rewinds so the read below starts at the first byte of the body.
			stream.Position = 0L;
			var streamBytes = new byte[stream.Length];

			// A MemoryStream read from position 0 returns the whole buffer in one call.
			stream.Read(streamBytes, 0, streamBytes.Length);
			stream.Close();

			requestStream.Write(streamBytes, 0, streamBytes.Length);
			requestStream.Close();

			// GetResponse throws WebException on a non-success status. The body is read only to
			// drain it.
			var response = request.GetResponse();
			var responseStream = response.GetResponseStream();

			var streamReader = new StreamReader(responseStream);
			streamReader.ReadToEnd();

			response.Close();
			request = null;
			response = null;
		}

		/// <summary>
		/// Every value is sent as a string. Failures are written only to the console and reported
		/// as false.
		/// </summary>
		private bool SendBugReport() {
			// The file that CreateErrorLog has just written.
			var file = errorLogPath;

			var hash = new Dictionary<string, object>();
			// Supplies the physical memory total and the OS name and version.
			var computerInfo = new ComputerInfo();

			hash.Add("applicationName", Application.ProductName);
			hash.Add("applicationShortVersion", Application.ProductVersion.ToString());
			// Today's date at midnight, formatted with the current culture.
			hash.Add("date", DateTime.Today.ToString());
			hash.Add("systemInformationIncluded", "true");
			// The total physical memory in bytes.
			hash.Add("physicalMemoryString", computerInfo.TotalPhysicalMemory.ToString());
			hash.Add("systemBuildVersion", computerInfo.OSVersion.ToString() + " clr-" + Environment.Version);
			hash.Add("systemVersion", computerInfo.OSFullName.ToString());
			hash.Add("machine", Environment.MachineName);
			hash.Add("numberOfCPUs", Environment.ProcessorCount.ToString());
			
			try {
				UploadFilesToRemoteUrl(BugReportURI, file, hash);
				return true;
			}
			catch (Exception e) {
				// Only the console gets the detail. The caller shows a generic failure message.
				Console.WriteLine(e.ToString());
				return false;
			}
		}

		/// <summary>
		/// The file contains the non-empty user fields first, then the General rows, the Exception
		/// rows, the stack trace and the event log. A folder failure shows its own message box. A
		/// write failure returns false silently.
		/// </summary>
		private bool CreateErrorLog() {
			StreamWriter errlog = null;

			//create the error path if it does not exist
			try {
				// CreateDirectory also creates any missing parent folders.
				if (!Directory.Exists(ErrorDirectory)) {
					Directory.CreateDirectory(ErrorDirectory);
				}
			}
			catch (Exception e) {
				// Shown without an owner window, and it includes the full exception text.
				MessageBox.Show("Unable to create folder for crash log.  You may need to restart this application with administrative priviledges to get stuff to work properly.  \r\n\r\n"
				                + ErrorDirectory.ToString() + "\r\n\r\n Error code = " + e.ToString());
				return false;
			}

			try {
				// CreateText writes UTF-8 and overwrites any file already at the path.
				errlog = File.CreateText(errorLogPath);

				//add the user comment to the beginning of the log
				if(!textBoxUserName.Text.Equals("")) {
					errlog.WriteLine("User's name: {0}", textBoxUserName.Text);
				}

				if(!textBoxUserEmail.Text.Equals("")) {
					errlog.WriteLine("User's email: {0}", textBoxUserEmail.Text);
				}

				if(!textBoxUserReport.Text.Equals("")) {
					errlog.WriteLine("User's comment: {0}", textBoxUserReport.Text);
				}

				// Each row is written as "description: value", for example "PID: 1234".
				for (var i = 0; i < lv_General.Items.Count; ++i) {
					var desc = lv_General.Items[i].SubItems[0].Text;
					var value = lv_General.Items[i].SubItems[1].Text;
					errlog.WriteLine(string.Format("{0}: {1}", desc, value));
				}
				// A blank line separates each section from the next.
				errlog.WriteLine();

				for (var i = 0; i < lv_Exception.Items.Count; ++i) {
					var desc = lv_Exception.Items[i].SubItems[0].Text;
					var value = lv_Exception.Items[i].SubItems[1].Text;
					errlog.WriteLine(string.Format("{0}: {1}", desc, value));
				}
				errlog.WriteLine();

				errlog.WriteLine("Stack Trace:");
				errlog.WriteLine(textBoxStackTrace.Text);
				errlog.WriteLine();

				errlog.WriteLine("Event Log:");
				errlog.WriteLine(textBoxEventLog.Text);

				errlog.Close();

			}
			catch {
				return false;
			}

			return true;
		}

		/// <summary>
		/// Runs on every close, whether from either button, Escape or the title bar.
		/// </summary>
		private void ErrorDlg_FormClosed(object sender, FormClosedEventArgs e) {
			if (checkBoxRestart.Checked) {
				// Application.Restart starts a new instance. Kill then ends this process at once,
				// even if other forms would cancel closing, and no further cleanup runs.
				Application.Restart();
				Process.GetCurrentProcess().Kill();
			}
		}

		/// <summary>
		/// Closes explicitly, so the dialog also closes when shown modelessly. There the button's
		/// DialogResult alone would not close it.
		/// </summary>
		private void buttonDontSend_Click(object sender, EventArgs e) {
			Close();
		}

		/// <summary>
		/// When the queue is full, a queued event drops the oldest entry, so the queue never holds
		/// more than eventLimit entries.
		/// </summary>
		public void logEvent(LogVerbosity verbosityLevel, string eventMessage) {
			// Every event is recorded this way, even if neither threshold below accepts it.
			var dict = new Dictionary<string, object>();
			dict["level"] = verbosityLevel;
			dict["timestamp"] = DateTime.Now;
			dict["message"] = eventMessage;

			// Lower verbosity values count as more important. An event is queued only if its level
			// is at or below queuedLevel, and printed only if it is at or below
			// consoleOutputLevel.
			if (verbosityLevel <= queuedLevel) {
				// Example: with eventLimit 3 and three entries queued, a fourth queued event
				// removes the oldest entry first, so the count stays at 3.
				if (queue_loggedEvents.Count >= eventLimit) {
					queue_loggedEvents.Dequeue();
				}
				queue_loggedEvents.Enqueue(dict);
			}

			if (verbosityLevel <= consoleOutputLevel) {
				// The console line leaves out the timestamp. Example: "[Info] Loaded".
				var line = "[" + dict["level"] + "] " + dict["message"];
				Console.WriteLine(line);
			}
		}
	}
}
