/*
 * Builds and runs the application's main window. The constructor registers crash handlers, shows a
 * splash form on its own thread, and may run an update check. It then loads output-format presets,
 * builds the controls and picks the starting view. Two full-size controllers share one docked
 * panel, and the two Switch methods swap which one the panel holds. Any close, whether from the
 * menu or from either crash handler, passes through FormClosing. FormClosing can cancel the close
 * while work is counted as running, and otherwise shuts down the Fiddler proxy and the preview
 * processes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using adapter;
using adapter.UI;
using adapter.UI.Web_Downloader;

namespace adapter.UI
{
    public class MainWindow : Form
    {
        /// <summary>
        /// Dispose only disposes this container when it is non-null, then defers to the base form.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        internal MainToolbar mainToolbar1;
        private Panel panel1;
        internal MediaViewController mediaViewController1;
        internal WebDownloaderController webDownloadController1;
        internal MenuStrip MenuStrip1;
        internal ToolStripMenuItem FileToolStripMenuItem;
        internal ToolStripMenuItem QuitToolStripMenuItem;
        internal ToolStripMenuItem EditToolStripMenuItem;
        internal ToolStripMenuItem PreferencesToolStripMenuItem;
        internal ToolStripMenuItem HelpToolStripMenuItem;
        internal ToolStripMenuItem VisitSelmelincomToolStripMenuItem;
        internal ToolStripMenuItem PostProductReviewMenuItem;
        internal ToolStripMenuItem AboutToolStripMenuItem;
        internal ToolStripMenuItem VisitAdapterHomePageToolStripMenuItem;
        internal ToolStripMenuItem VisitTheSelmelinStoreToolStripMenuItem;
        internal ToolStripMenuItem ShowWelcomeScreenToolStripMenuItem;
        internal ToolStripMenuItem CheckForUpdatesToolStripMenuItem;
        
        /// <summary>
        /// Assigned as the constructor's first step, so code reading it during construction gets a
        /// window whose controls InitializeComponent has not yet created.
        /// </summary>
        internal static MainWindow mainWindowCommonInstance;

        internal static TorriVo.CrashReporter crashReporterInstance;
        

        /// <summary>
        /// Read from the saved lastActiveTab setting in the constructor, which uses it to choose
        /// between the download view and the media view.
        /// </summary>
        internal AdapterMediaMode currentMediaMode;
        internal AdapterMediaMode previousMediaMode;
        internal AdapterMediaMode convertingMediaMode;
        /// <summary>
        /// FormClosing reads these two fields. A true flag or any download count above zero makes
        /// it ask before closing.
        /// </summary>
        internal bool convertingFiles;
        internal int downloadingMedia;
        /// <summary>
        /// Guards StartBrowser so the browser starts only on the first switch to the download view,
        /// not on every later switch.
        /// </summary>
        private bool browserInitialized = false;

        MPUpdater.Updater selmelinUpdater;
        /// <summary>
        /// Set when the updater asks the program to close. Every later constructor step, including
        /// InitializeComponent, is skipped when it is true.
        /// </summary>
        bool killForProgramUpdate = false;

        internal System.Threading.Thread splashThread;
        /// <summary>
        /// Written on splashThread and read on the constructor's thread. The constructor polls it
        /// until it is assigned and has a window handle.
        /// </summary>
        internal static SplashScreen splashWindow;
       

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

        /// <summary>
        /// Builds the menu, toolbar and view panel
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainWindow));
            this.panel1 = new System.Windows.Forms.Panel();
            this.mediaViewController1 = new MediaViewController();
            this.webDownloadController1 = new adapter.UI.Web_Downloader.WebDownloaderController();
            this.mainToolbar1 = new MainToolbar();
            this.MenuStrip1 = new System.Windows.Forms.MenuStrip();
            this.FileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.CheckForUpdatesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ShowWelcomeScreenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.QuitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.EditToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.PreferencesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.HelpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.VisitAdapterHomePageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.VisitTheSelmelinStoreToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.VisitSelmelincomToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.PostProductReviewMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.AboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.panel1.SuspendLayout();
            this.MenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 80);
            this.panel1.MinimumSize = new System.Drawing.Size(1000, 570);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1000, 583);
            this.panel1.TabIndex = 2;
            // 
            // mediaViewController1
            // 
            this.mediaViewController1.Location = new System.Drawing.Point(0, 0);
            this.mediaViewController1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mediaViewController1.Name = "mediaViewController1";
            this.mediaViewController1.Size = new System.Drawing.Size(900, 582);
            this.mediaViewController1.TabIndex = 0;
            // 
            // webDownloadController1
            // 
            this.webDownloadController1.Location = new System.Drawing.Point(0, 0);
            this.webDownloadController1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webDownloadController1.Name = "webDownloadController1";
            this.webDownloadController1.Size = new System.Drawing.Size(1000, 582);
            this.webDownloadController1.TabIndex = 0;
            // 
            // mainToolbar1
            // 
            this.mainToolbar1.Dock = System.Windows.Forms.DockStyle.Top;
            this.mainToolbar1.Location = new System.Drawing.Point(0, 0);
            this.mainToolbar1.MaximumSize = new System.Drawing.Size(0, 54);
            this.mainToolbar1.MinimumSize = new System.Drawing.Size(600, 54);
            this.mainToolbar1.Name = "mainToolbar1";
            this.mainToolbar1.Size = new System.Drawing.Size(872, 54);
            this.mainToolbar1.TabIndex = 0;
            // 
            // MenuStrip1
            // 
            this.MenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.FileToolStripMenuItem,
            this.EditToolStripMenuItem,
            this.HelpToolStripMenuItem});
            this.MenuStrip1.Location = new System.Drawing.Point(0, 0);
            this.MenuStrip1.Name = "MenuStrip1";
            this.MenuStrip1.Size = new System.Drawing.Size(719, 24);
            this.MenuStrip1.TabIndex = 1;
            this.MenuStrip1.Text = "MenuStrip1";
            // 
            // FileToolStripMenuItem
            // 
            this.FileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.CheckForUpdatesToolStripMenuItem,
            this.ShowWelcomeScreenToolStripMenuItem,
            this.QuitToolStripMenuItem});
            this.FileToolStripMenuItem.Name = "FileToolStripMenuItem";
            this.FileToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
            this.FileToolStripMenuItem.Text = "File";
            // 
            // CheckForUpdatesToolStripMenuItem
            // 
            this.CheckForUpdatesToolStripMenuItem.Name = "CheckForUpdatesToolStripMenuItem";
            this.CheckForUpdatesToolStripMenuItem.Size = new System.Drawing.Size(194, 22);
            this.CheckForUpdatesToolStripMenuItem.Text = "Check for updates...";
            this.CheckForUpdatesToolStripMenuItem.Click += new System.EventHandler(this.CheckForUpdatesToolStripMenuItem_Click);
            // 
            // ShowWelcomeScreenToolStripMenuItem
            // 
            this.ShowWelcomeScreenToolStripMenuItem.Name = "ShowWelcomeScreenToolStripMenuItem";
            this.ShowWelcomeScreenToolStripMenuItem.Size = new System.Drawing.Size(194, 22);
            this.ShowWelcomeScreenToolStripMenuItem.Text = "Show Welcome Screen";
            this.ShowWelcomeScreenToolStripMenuItem.Click += new System.EventHandler(this.ShowWelcomeScreenToolStripMenuItem_Click);
            // 
            // QuitToolStripMenuItem
            // 
            this.QuitToolStripMenuItem.Name = "QuitToolStripMenuItem";
            this.QuitToolStripMenuItem.Size = new System.Drawing.Size(194, 22);
            this.QuitToolStripMenuItem.Text = "Quit";
            this.QuitToolStripMenuItem.Click += new System.EventHandler(this.QuitToolStripMenuItem_Click);
            // 
            // EditToolStripMenuItem
            // 
            this.EditToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.PreferencesToolStripMenuItem});
            this.EditToolStripMenuItem.Name = "EditToolStripMenuItem";
            this.EditToolStripMenuItem.Size = new System.Drawing.Size(39, 20);
            this.EditToolStripMenuItem.Text = "Edit";
            // 
            // PreferencesToolStripMenuItem
            // 
            this.PreferencesToolStripMenuItem.Enabled = false;
            this.PreferencesToolStripMenuItem.Name = "PreferencesToolStripMenuItem";
            this.PreferencesToolStripMenuItem.Size = new System.Drawing.Size(137, 22);
            this.PreferencesToolStripMenuItem.Text = "Preferences";
            this.PreferencesToolStripMenuItem.Click += new System.EventHandler(this.PreferencesToolStripMenuItem_Click);
            // 
            // HelpToolStripMenuItem
            // 
            this.HelpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.VisitAdapterHomePageToolStripMenuItem,
            this.VisitTheSelmelinStoreToolStripMenuItem,
            this.VisitSelmelincomToolStripMenuItem,
            this.PostProductReviewMenuItem,
            this.AboutToolStripMenuItem});
            this.HelpToolStripMenuItem.Name = "HelpToolStripMenuItem";
            this.HelpToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this.HelpToolStripMenuItem.Text = "Help";
            // 
            // VisitAdapterHomePageToolStripMenuItem
            // 
            this.VisitAdapterHomePageToolStripMenuItem.Name = "VisitAdapterHomePageToolStripMenuItem";
            this.VisitAdapterHomePageToolStripMenuItem.Size = new System.Drawing.Size(224, 22);
            this.VisitAdapterHomePageToolStripMenuItem.Text = "Visit Adapter Home Page";
            this.VisitAdapterHomePageToolStripMenuItem.Click += new System.EventHandler(this.VisitAdapterHomePageToolStripMenuItem_Click);
            // 
            // VisitTheSelmelinStoreToolStripMenuItem
            // 
            this.VisitTheSelmelinStoreToolStripMenuItem.Name = "VisitTheSelmelinStoreToolStripMenuItem";
            this.VisitTheSelmelinStoreToolStripMenuItem.Size = new System.Drawing.Size(224, 22);
            this.VisitTheSelmelinStoreToolStripMenuItem.Text = "Visit the Selmelin Store";
            this.VisitTheSelmelinStoreToolStripMenuItem.Click += new System.EventHandler(this.VisitTheSelmelinStoreToolStripMenuItem_Click);
            // 
            // VisitSelmelincomToolStripMenuItem
            // 
            this.VisitSelmelincomToolStripMenuItem.Name = "VisitSelmelincomToolStripMenuItem";
            this.VisitSelmelincomToolStripMenuItem.Size = new System.Drawing.Size(224, 22);
            this.VisitSelmelincomToolStripMenuItem.Text = "Visit Selmelin.com";
            this.VisitSelmelincomToolStripMenuItem.Click += new System.EventHandler(this.VisitSelmelincomToolStripMenuItem_Click);
            // 
            // PostProductReviewMenuItem
            // 
            this.PostProductReviewMenuItem.Name = "PostProductReviewMenuItem";
            this.PostProductReviewMenuItem.Size = new System.Drawing.Size(224, 22);
            this.PostProductReviewMenuItem.Text = "Post Review to Selmelin";
            this.PostProductReviewMenuItem.Click += new System.EventHandler(this.PostProductReviewMenuItem_Click);
            // 
            // AboutToolStripMenuItem
            // 
            this.AboutToolStripMenuItem.Name = "AboutToolStripMenuItem";
            this.AboutToolStripMenuItem.Size = new System.Drawing.Size(224, 22);
            this.AboutToolStripMenuItem.Text = "About Adapter";
            this.AboutToolStripMenuItem.Click += new System.EventHandler(this.AboutToolStripMenuItem_Click);
            // 
            // MainWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1000, 660);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.mainToolbar1);
            this.Controls.Add(this.MenuStrip1);
            this.MainMenuStrip = this.MenuStrip1;
            this.MinimumSize = new System.Drawing.Size(1020, 685);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "MainWindow";
            this.Text = "Adapter";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainWindow_FormClosing);
            this.panel1.ResumeLayout(false);
            this.MenuStrip1.ResumeLayout(false);
            this.MenuStrip1.PerformLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Application startup window
        /// </summary>
        public MainWindow()
        {
            // This comes before everything else so that the crash handlers registered next can
            // reach the window.
            mainWindowCommonInstance = this;

            //update tracker and crash dialog
            Application.ThreadException += new System.Threading.ThreadExceptionEventHandler(Application_ThreadException);
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
            crashReporterInstance = new TorriVo.CrashReporter(500, TorriVo.LogVerbosity.Info, TorriVo.LogVerbosity.Error);

            //show splash window
            splashThread = new System.Threading.Thread(StartSplash);
            // The splash form runs a modal loop on its own thread so it keeps painting while this
            // constructor blocks. The one-second sleep and the wait below give that thread time
            // to assign splashWindow and create its handle before updateSplashText calls it.
            splashThread.Start();

            //give splash screen a second to process
            System.Threading.Thread.Sleep(1000);
            // Polls every 50 ms with no timeout. The Invoke that later closes the splash needs
            // both the field and its handle to exist.
            while (splashWindow == null || !splashWindow.IsHandleCreated)
            {
                System.Threading.Thread.Sleep(50);
            }

            //check for updates?
            selmelinUpdater = new MPUpdater.Updater();
            // The update check runs only when the updater says to check on start. Otherwise
            // startup goes straight to loading presets.
            if (selmelinUpdater.shouldCheckForUpdatesOnStart())
            {
                //check for updates
                splashWindow.updateSplashText("Checking for new version...");
                selmelinUpdater.checkUrlForUpdate("http://www.vendor.example/adapter/update.php");
                // After the update check, this flag decides whether setup continues. When it is
                // set, nothing below runs, and the splash form is not closed by this constructor.
                if (selmelinUpdater.shouldCloseProgram) {
                    killForProgramUpdate = true;
                    Application.Exit();
                }
            }

            //should we continue the loading progress?
            if (!killForProgramUpdate)
            {

                //load presets
                splashWindow.updateSplashText("Loading media format presets from XML...");
                string path;
                // The presets file sits in a folder under the user's roaming application data. It
                // is loaded only if the manager is not already loaded. A failed load shows a
                // message, but startup still continues.
                path = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), "Adapter\\OutputFormats.xml");
                if (!adapter.XMLConfigManager.xmlManager.IsLoaded())
                {
                    if (!adapter.XMLConfigManager.xmlManager.LoadOutputFormats(path))
                    {
                        MessageBox.Show("Error loading conversion formats!");
                    }
                }

                //determine current media mode
                currentMediaMode = (AdapterMediaMode)adapter.Properties.Settings.Default.lastActiveTab;
                // The saved tab index is cast straight to AdapterMediaMode. The previous mode
                // starts equal to the current one.
                previousMediaMode = currentMediaMode;


                //init the form
                InitializeComponent();

                //show the correct panel
                if (currentMediaMode == AdapterMediaMode.Download)
                {
                    // Only Download mode picks the download view. Every other saved value,
                    // including a number outside the enum, falls through to the media view.
                    SwitchToDownloadView();
                }
                else
                {
                    SwitchToMediaView();
                }

                //done with splash screen - close
                splashWindow.Invoke((MethodInvoker)delegate
                {
                    // The splash form belongs to the splash thread, so it is closed through
                    // Invoke. Closing it ends that thread's ShowDialog, which lets the thread
                    // finish.
                    splashWindow.Close();
                });


                //display
                this.Shown += new EventHandler(MainWindow_Shown);

            }
        }

        /// <summary>
        /// First method to run after form is shown (front and center)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void MainWindow_Shown(object sender, EventArgs e)
        {
            // Runs once the form is first displayed. Centering here rather than earlier uses the
            // final window size.
            this.CenterToScreen();
            this.BringToFront();

            //should we show the welcome screen?
            if (adapter.Properties.Settings.Default.welcomeScreenShown)
                new Welcome().ShowDialog(this);

        }

        /// <summary>
        /// Cleanup before exit
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MainWindow_FormClosing(object sender, FormClosingEventArgs e)
        {
            //confirm close while work is in progress
            if (convertingFiles || downloadingMedia > 0)
            {
                // Yes lets the close go on to the cleanup below. No cancels the close and returns
                // before any cleanup, so the proxy and the previews keep running.
                if (MessageBox.Show("Conversions or downloads are in progress.\nClose Adapter anyway?", "Confirm Close", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    e.Cancel = false;
                }
                else
                {
                    e.Cancel = true;
                    return;
                }
            }

            //Quit FiddlerCore Proxy
            Fiddler.FiddlerApplication.Shutdown();

            //stop preview panel ffmpeg processes
            this.mediaViewController1.outputPreviewPanel1.PreviewStop();
            
        }

        /// <summary>
        /// Swaps downloadController in view with the mediaViewController
        /// </summary>
        internal void SwitchToMediaView()
        {
            // Controls.Clear removes the other controller without disposing it. Both controllers
            // keep their state and can be added back later.
            panel1.Controls.Clear();
            panel1.Controls.Add(mediaViewController1);

        }

        /// <summary>
        /// Swaps mediaViewController in view with the downloadController
        /// </summary>
        internal void SwitchToDownloadView()
        {
            panel1.Controls.Clear();
            panel1.Controls.Add(webDownloadController1);

            // The browser is started lazily, on the first switch to the download view only. A
            // window that starts and stays in media view never starts it.
            if (!browserInitialized)
            {
                browserInitialized = true;
                webDownloadController1.StartBrowser();
            }

        }

        /// <summary>
        /// Runs on splashThread. ShowDialog blocks this thread in its own message loop until the
        /// constructor closes the form through Invoke.
        /// </summary>
        internal static void StartSplash()
        {
            splashWindow = new SplashScreen();
            splashWindow.ShowDialog();
        }

        /// <summary>
        /// For some reason, Winforms apps don't always report unhandled exceptions...
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        internal void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            //spawn crash dialog
            crashReporterInstance.SpawnCrashDialog((Exception)e.ExceptionObject);
            // The dialog is modal, so the proxy shutdown and the window close wait until it is
            // dismissed. Close raises FormClosing, which can still ask for confirmation while work
            // is running. It runs on the window's own thread when the exception came from another.
            crashReporterInstance.ShowDialog();
            Fiddler.FiddlerApplication.Shutdown();
            if (InvokeRequired)
            {
                Invoke((MethodInvoker)Close);
            }
            else
            {
                Close();
            }
        }

        /// <summary>
        /// Handles unhandled exceptions raised on the UI thread
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        internal void Application_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
        {
            //spawn crash dialog
            crashReporterInstance.SpawnCrashDialog(e.Exception);
            // This handler is raised on the UI thread, so unlike the app-domain handler it calls
            // Close directly without Invoke. The close still goes through FormClosing.
            crashReporterInstance.ShowDialog();
            Fiddler.FiddlerApplication.Shutdown();
            Close();
        }

        /// <summary>
        /// Click 'Quit' menu item to close the window
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void QuitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // This goes through MainWindow_FormClosing, so the user is asked to confirm if
            // conversions or downloads are running.
            this.Close();
        }

        private void AboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            new AboutDialog().ShowDialog();
        }

        /// <summary>
        /// This empty handler cannot fire while its menu item stays disabled as set in
        /// InitializeComponent.
        /// </summary>
        private void PreferencesToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        private void VisitSelmelincomToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Three of the site links add the Utilities.utmString suffix to their address. The
            // review link is passed as a fixed string with no suffix.
            Utilities.launchWebsite("http://www.vendor.example" + Utilities.utmString());
        }

        private void PostProductReviewMenuItem_Click(object sender, EventArgs e)
        {
            Utilities.launchWebsite("http://www.vendor.example/review_write.php?program=Adapter%20(PC)");
        }

        private void VisitAdapterHomePageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Utilities.launchWebsite("http://www.vendor.example/adapter" + Utilities.utmString());
        }

        private void VisitTheSelmelinStoreToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Utilities.launchWebsite("http://www.vendor.example/store2.php" + Utilities.utmString());
        }


        /// <summary>
        /// The welcome dialog is modal and owned by this window. The About dialog, by contrast, is
        /// shown without an owner.
        /// </summary>
        private void ShowWelcomeScreenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            //show welcome screen
            new Welcome().ShowDialog(this);

        }

        /// <summary>
        /// A manual check sends its request to a different address than the startup check, and runs
        /// whatever the startup setting says.
        /// </summary>
        private void CheckForUpdatesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            //check for updates
            selmelinUpdater.manualUpdateCheck("http://www.vendor.example/adapter/upgrade.php");

        }
        
        

    }

}
