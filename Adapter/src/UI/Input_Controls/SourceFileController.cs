/*
 * Keeps one checkable source list per media mode (video, audio, image), hosts only the list for
 * the main window's current mode, and turns the checked entries of that list into FFmpeg runs.
 * Files arrive by drag and drop or through AddFileToSourceList. Selecting an entry pushes its
 * properties into the output and preview panels, and the panels write edits back through
 * commitCustomFileName and commitTimeCropBounds. prepareFilesToConvert fixes the active list as
 * convertingOLV, computes every output path and argument string, then starts a thread that runs
 * one ProcessCaller at a time. ProcessCaller events turn FFmpeg's stderr into progress and status,
 * list refreshes go through UpdateSourceList, and pause and resume suspend or resume the threads
 * of the running FFmpeg process by its id.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using BrightIdeasSoftware;
using adapter.Media.Audio;
using adapter.Media.Video;
using TorriVo;

namespace adapter.UI.Input_Controls
{
    /// <summary>
    /// This is the user control that holds the source file lists for each media mode and drives their conversion
    /// </summary>
    internal class SourceFileController : UserControl
    {
        /// <summary>
        /// Shown by each list while it has no items; assigned in the constructor and again on every
        /// list switch.
        /// </summary>
        private const string SOURCE_LIST_OVERLAY_TEXT = "Drag & drop source files here";

        /// <summary>
        /// The entry whose details the output panels show. It is null when nothing is selected,
        /// after a missing file has been handled, or once the list is emptied. The commit methods
        /// write into it, so panel edits land on this item.
        /// </summary>
        internal SourceItem currentlySelectedSourceItem;

        /// <summary>
        /// The list currently placed in Controls, chosen by media mode. Adding, removing, selection
        /// lookups and the context menu all act on it.
        /// </summary>
        private ObjectListView currentOLV;
        /// <summary>
        /// The list fixed at conversion start. Progress refreshes and completion unchecks go here,
        /// so they reach the right rows even after the user switches to another mode's list.
        /// </summary>
        private ObjectListView convertingOLV;

        /// <summary>
        /// Checked items whose source file existed when the batch was prepared, in list order. The
        /// conversion thread, the iTunes import and the final success check all walk this list. It
        /// is rebuilt by each prepareFilesToConvert.
        /// </summary>
        private ArrayList sourcesToConvert;
        /// <summary>
        /// Read from the directory panel when the batch is prepared, so later radio-button changes
        /// do not affect the running batch.
        /// </summary>
        private bool importToITunes;
        /// <summary>
        /// True when the chosen preset is the ringtone preset; it is set only in Video and Audio
        /// modes. It drives the .m4r rename after each run and is passed on to the iTunes import.
        /// </summary>
        private bool outputAsRingtones;

        /// <summary>
        /// The thread running convertAllFilesInFilesToConvertList; a new one is created for each
        /// batch.
        /// </summary>
        private Thread conversionThread;

        /// <summary>
        /// Owns the context menu (created with this container) and is disposed in Dispose.
        /// </summary>
        private IContainer components = null;
        /// <summary>
        /// Each mode has its own list with the same four columns. All three are built in
        /// InitializeComponent, but only the one held in currentOLV sits in Controls.
        /// </summary>
        internal ObjectListView video__olvSourceList;
        private OLVColumn video__olvColumnSelect;
        private OLVColumn video__olvColumnName;
        private OLVColumn video__olvColumnProgress;
        private OLVColumn video__olvColumnStatus;
        internal ObjectListView audio__olvSourceList;
        private OLVColumn audio__olvColumnSelect;
        private OLVColumn audio__olvColumnName;
        private OLVColumn audio__olvColumnProgress;
        private OLVColumn audio__olvColumnStatus;
        internal ObjectListView image__olvSourceList;
        private OLVColumn image__olvColumnSelect;
        private OLVColumn image__olvColumnName;
        private OLVColumn image__olvColumnProgress;
        private OLVColumn image__olvColumnStatus;
        /// <summary>
        /// One bar renderer shared by the Progress column of all three lists; it draws the
        /// Aspect__ConversionProgress value.
        /// </summary>
        internal BarRenderer progressRenderer;
        /// <summary>
        /// One menu shared by all three lists; its handlers act on whichever list is in currentOLV.
        /// </summary>
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem openOutputFolderToolStripMenuItem;
        private ToolStripMenuItem openSourceFolderToolStripMenuItem;
        private ToolStripMenuItem removeToolStripMenuItem;

        /// <summary>
        /// Conversion uses checked entries, not selected ones, so readiness means at least one
        /// checked entry in the shown list.
        /// </summary>
        internal bool sourceItemsReady
        {
            get { return currentOLV.CheckedItems.Count > 0; }
        }

        /// <summary>
        /// InitializeComponent adds only the video list to Controls, so currentOLV must start on
        /// that list to match what is shown.
        /// </summary>
        internal SourceFileController()
        {
            InitializeComponent();
            currentOLV = video__olvSourceList;
            currentOLV.EmptyListMsg = SOURCE_LIST_OVERLAY_TEXT;
        }

        /// <summary>
        /// Shows the list of the main window's current media mode and returns how many entries it
        /// holds, so the caller can size toolbar state; for example, switching to Audio with three
        /// audio entries returns 3. An unknown mode keeps the previous list but still re-adds it.
        /// </summary>
        internal int SwitchSourceLists()
        {
            // Clear only detaches the shown list without disposing it, so its entries are still
            // there when the user switches back.
            this.Controls.Clear();
            switch (MainWindow.mainWindowCommonInstance.currentMediaMode)
            {
                case AdapterMediaMode.Video:
                    currentOLV = video__olvSourceList;
                    break;
                case AdapterMediaMode.Audio:
                    currentOLV = audio__olvSourceList;
                    break;
                case AdapterMediaMode.Image:
                    currentOLV = image__olvSourceList;
                    break;
                default:
                    break;
            }
            Controls.Add(currentOLV);
           
            // Re-reads the selection of the newly shown list, so the commit methods target an
            // entry of that list; it is null when nothing there is selected.
            currentlySelectedSourceItem = (SourceItem)currentOLV.SelectedObject;
            currentOLV.EmptyListMsg = SOURCE_LIST_OVERLAY_TEXT;

            return currentOLV.Items.Count;
        }

        /// <summary>
        /// Remembers the folder of the last added file separately per mode in the user settings.
        /// </summary>
        private void SetSourceDirectoryAsDefault(string filename)
        {
            switch (MainWindow.mainWindowCommonInstance.currentMediaMode)
            {
                case AdapterMediaMode.Video:
                    Properties.Settings.Default.defaultVideoSourceDirectory = Path.GetDirectoryName(filename);
                    break;
                case AdapterMediaMode.Audio:
                    Properties.Settings.Default.defaultAudioSourceDirectory = Path.GetDirectoryName(filename);
                    break;
                case AdapterMediaMode.Image:
                    Properties.Settings.Default.defaultImageSourceDirectory = Path.GetDirectoryName(filename);
                    break;
            }
           
            // Saved at once, so the remembered folder persists even if the application ends
            // abnormally later.
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Adds a file to the shown list as a selected, checked entry. Selecting it raises
        /// SelectionChanged, which loads the panels and preview for it. The same path can be added
        /// more than once, giving separate entries.
        /// </summary>
        internal void AddFileToSourceList(string filename)
        {
            // Runs first, so the folder is remembered even for files later found unusable.
            SetSourceDirectoryAsDefault(filename);

            SourceItem newSource = new SourceItem(filename);

            currentOLV.AddObject(newSource);
            currentOLV.SelectObject(newSource);
            // A new entry starts unchecked, so toggling checks it and queues it for the next
            // conversion.
            currentOLV.ToggleCheckObject(newSource);

            currentOLV.Focus();
            MainWindow.mainWindowCommonInstance.mainToolbar1.ToggleToolbarButton(true, "btn_Remove");
          
            // While a batch runs, the Start/Stop button belongs to that batch, so it is only
            // enabled here when nothing is converting.
            if (!MainWindow.mainWindowCommonInstance.convertingFiles)
            {
                MainWindow.mainWindowCommonInstance.mainToolbar1.ToggleToolbarButton(true, "btn_StartStop");
            }
        }

        /// <summary>
        /// Always targets the video list, whichever mode is shown. It neither remembers the folder
        /// nor changes toolbar buttons.
        /// </summary>
        internal void AddWebVideoToSourceList(string filepath)
        {
            SourceItem newSource = new SourceItem(filepath);

            video__olvSourceList.AddObject(newSource);
            video__olvSourceList.SelectObject(newSource);
            video__olvSourceList.ToggleCheckObject(newSource);
        }

        /// <summary>
        /// Removes every selected entry of the shown list. When the list ends up empty, the Remove
        /// button is disabled and the current item is cleared, because no selection can remain.
        /// </summary>
        internal void RemoveFilesFromSourceList()
        {
            if (currentOLV.SelectedObjects.Count > 0)
            {
                foreach (OLVListItem listItem in currentOLV.SelectedItems)
                {
                    SourceItem thisSource = (SourceItem)listItem.RowObject;
                    currentOLV.RemoveObject(thisSource);
                    thisSource = null;
                    currentOLV.RefreshItem(listItem);
                }
            }
            // Checked even when nothing was selected, so calling this on an empty list still
            // disables Remove.
            if (currentOLV.Items.Count == 0)
            {
                MainWindow.mainWindowCommonInstance.mainToolbar1.ToggleToolbarButton(false, "btn_Remove");
                currentlySelectedSourceItem = null;
            }
        }

        #region OLV Events
        /// <summary>
        /// Routes on currentlySelectedSourceItem: a present item loads its values into the output
        /// and preview panels, and null resets both to blank defaults.
        /// </summary>
        private void UpdatePanelsForSourceChange()
        {
            if (currentlySelectedSourceItem != null)
            {
                UpdateOutputPanelsToSource();
                UpdatePreviewPanel();
            }
            else
            {
                ClearOutputPanels();
                ClearPreviewPanel();
            }
        }

        /// <summary>
        /// Hidden lists can still raise SelectionChanged; for example, AddWebVideoToSourceList
        /// selects in the video list while another mode is shown. The mode check keeps such events
        /// from replacing the current item.
        /// </summary>
        private void video__olvSourceList_SelectionChanged(object sender, EventArgs e)
        {
            if (MainWindow.mainWindowCommonInstance.currentMediaMode == AdapterMediaMode.Video)
            {
                currentlySelectedSourceItem = (SourceItem)video__olvSourceList.SelectedObject;
                // The existence check runs before the panel update because it may clear the item,
                // which sends the update to the clearing branch.
                CheckSourceExistence();
                UpdatePanelsForSourceChange();
            }
        }

        /// <summary>
        /// Same pattern as the video handler, for the audio list.
        /// </summary>
        private void audio__olvSourceList_SelectionChanged(object sender, EventArgs e)
        {
            if (MainWindow.mainWindowCommonInstance.currentMediaMode == AdapterMediaMode.Audio)
            {
                currentlySelectedSourceItem = (SourceItem)audio__olvSourceList.SelectedObject;
                CheckSourceExistence();
                UpdatePanelsForSourceChange();
            }
        }

        /// <summary>
        /// Same pattern as the video handler, for the image list.
        /// </summary>
        private void image__olvSourceList_SelectionChanged(object sender, EventArgs e)
        {
            if (MainWindow.mainWindowCommonInstance.currentMediaMode == AdapterMediaMode.Image)
            {
                currentlySelectedSourceItem = (SourceItem)image__olvSourceList.SelectedObject;
                CheckSourceExistence();
                UpdatePanelsForSourceChange();
            }
        }

        /// <summary>
        /// When the selected entry's file is gone, the entry is unchecked and marked, and the user
        /// chooses whether to drop it. The current item is cleared in both cases, so the panels are
        /// reset rather than filled from a missing file.
        /// </summary>
        private void CheckSourceExistence()
        {
            if (currentlySelectedSourceItem != null && !File.Exists(currentlySelectedSourceItem.sourceFilePath))
            {
                // Unchecking keeps the entry out of the next batch if the user keeps it in the
                // list.
                currentOLV.UncheckObject(currentlySelectedSourceItem);
                currentlySelectedSourceItem.conversionStatus = "File Not Found";
                currentOLV.RefreshObject(currentlySelectedSourceItem);

                DialogResult dr =
                    MessageBox.Show(currentlySelectedSourceItem.sourceFilePath + " doesn't exist.\nRemove from source list?",
                                    "Source File Not Found",
                                    MessageBoxButtons.YesNo);
                if (dr == DialogResult.Yes)
                {
                    currentOLV.RemoveObject(currentlySelectedSourceItem);
                }

                // Cleared after the dialog, whatever the answer, so the remove call above still
                // has the reference.
                currentlySelectedSourceItem = null;
            }
        }

        /// <summary>
        /// Copies the current item's values into the panels of the active mode. Audio has no
        /// resolution panel and Image has no time cropping, so each branch fills only its own
        /// panels. It expects currentlySelectedSourceItem to be non-null, which
        /// UpdatePanelsForSourceChange guarantees.
        /// </summary>
        private void UpdateOutputPanelsToSource()
        {
            UI.Output_Controls.OutputControllerPanel outputControllerPanel = MainWindow.mainWindowCommonInstance.mediaViewController1.outputControllerPanel1;
            switch (MainWindow.mainWindowCommonInstance.currentMediaMode)
            {
                case AdapterMediaMode.Video:
                    {
                        outputControllerPanel.video__DirectoryPanel.SetCustomFileName(currentlySelectedSourceItem.outputFileName);
                        outputControllerPanel.video__DirectoryPanel.SetSourceDirectory(currentlySelectedSourceItem.sourceFilePath);
                        outputControllerPanel.video__ResolutionSettingsPanel.SetPixelDimensions(
                            currentlySelectedSourceItem.advancedFileProperties.videoStreamProperties.width,
                            currentlySelectedSourceItem.advancedFileProperties.videoStreamProperties.height);
                        // Cropping is enabled before the bounds are set, so the panel accepts the
                        // item's crop values and total duration.
                        outputControllerPanel.video__TimeCroppingPanel.AllowTimeCropping(true);
                        outputControllerPanel.video__TimeCroppingPanel.SetCropBounds(currentlySelectedSourceItem.isCropped,
                               currentlySelectedSourceItem.advancedFileProperties.duration,
                               currentlySelectedSourceItem.timeCropStart, currentlySelectedSourceItem.timeCropEnd);
                        outputControllerPanel.video__SourceFileDetailsControl.ConstructVideoSourceFileDetails(currentlySelectedSourceItem);
                    }
                    break;
                case AdapterMediaMode.Audio:
                    {
                        outputControllerPanel.audio__DirectoryPanel.SetCustomFileName(currentlySelectedSourceItem.outputFileName);
                        outputControllerPanel.audio__DirectoryPanel.SetSourceDirectory(currentlySelectedSourceItem.sourceFilePath);
                        outputControllerPanel.audio__TimeCroppingPanel.AllowTimeCropping(true);
                        outputControllerPanel.audio__TimeCroppingPanel.SetCropBounds(currentlySelectedSourceItem.isCropped,
                               currentlySelectedSourceItem.advancedFileProperties.duration,
                               currentlySelectedSourceItem.timeCropStart, currentlySelectedSourceItem.timeCropEnd);
                        outputControllerPanel.audio__SourceFileDetailsControl.ConstructAudioSourceFileDetails(currentlySelectedSourceItem);
                    }
                    break;
                case AdapterMediaMode.Image:
                    {
                        outputControllerPanel.image__DirectoryPanel.SetCustomFileName(currentlySelectedSourceItem.outputFileName);
                        outputControllerPanel.image__DirectoryPanel.SetSourceDirectory(currentlySelectedSourceItem.sourceFilePath);
                        outputControllerPanel.image__ResolutionSettingsPanel.SetPixelDimensions(
                            currentlySelectedSourceItem.advancedFileProperties.videoStreamProperties.width,
                            currentlySelectedSourceItem.advancedFileProperties.videoStreamProperties.height);
                        outputControllerPanel.image__SourceFileDetailsControl.ConstructImageSourceFileDetails(currentlySelectedSourceItem);
                    }
                    break;
                default:
                    break;

            }
        }

        /// <summary>
        /// Resets the active mode's panels to blank values and 0x0 pixels. It is reached only when
        /// currentlySelectedSourceItem is null, so the details controls receive null.
        /// </summary>
        private void ClearOutputPanels()
        {
            UI.Output_Controls.OutputControllerPanel outputControllerPanel = MainWindow.mainWindowCommonInstance.mediaViewController1.outputControllerPanel1;
            switch (MainWindow.mainWindowCommonInstance.currentMediaMode)
            {
                case AdapterMediaMode.Video:
                    {
                        outputControllerPanel.video__DirectoryPanel.SetCustomFileName("");
                        outputControllerPanel.video__DirectoryPanel.SetSourceDirectory("");
                        outputControllerPanel.video__ResolutionSettingsPanel.SetPixelDimensions(0, 0);
                        outputControllerPanel.video__TimeCroppingPanel.AllowTimeCropping(false);
                        outputControllerPanel.video__SourceFileDetailsControl.ConstructVideoSourceFileDetails(currentlySelectedSourceItem);
                    }
                    break;
                case AdapterMediaMode.Audio:
                    {
                        outputControllerPanel.audio__DirectoryPanel.SetCustomFileName("");
                        outputControllerPanel.audio__DirectoryPanel.SetSourceDirectory("");
                        outputControllerPanel.audio__TimeCroppingPanel.AllowTimeCropping(false);
                        outputControllerPanel.audio__SourceFileDetailsControl.ConstructAudioSourceFileDetails(currentlySelectedSourceItem);
                    }
                    break;
                case AdapterMediaMode.Image:
                    {
                        outputControllerPanel.image__DirectoryPanel.SetCustomFileName("");
                        outputControllerPanel.image__DirectoryPanel.SetSourceDirectory("");
                        outputControllerPanel.image__ResolutionSettingsPanel.SetPixelDimensions(0, 0);
                        outputControllerPanel.image__SourceFileDetailsControl.ConstructImageSourceFileDetails(currentlySelectedSourceItem);
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Video and audio sources are prepared for playback; any other mode shows the source as a
        /// still image.
        /// </summary>
        private void UpdatePreviewPanel()
        {
            if (MainWindow.mainWindowCommonInstance.currentMediaMode == AdapterMediaMode.Video || MainWindow.mainWindowCommonInstance.currentMediaMode == AdapterMediaMode.Audio)
            {
                MainWindow.mainWindowCommonInstance.mediaViewController1.outputPreviewPanel1.PrepareMediaPlayback(currentlySelectedSourceItem.sourceFilePath);
            }
            else
            {
                MainWindow.mainWindowCommonInstance.mediaViewController1.outputPreviewPanel1.DisplayPreviewImage(currentlySelectedSourceItem.sourceFilePath);
            }
        }

        /// <summary>
        /// Returns the preview to its default state when no entry is selected.
        /// </summary>
        private void ClearPreviewPanel()
        {
            MainWindow.mainWindowCommonInstance.mediaViewController1.outputPreviewPanel1.ResetPreviewToDefault();
        }

        #endregion

        #region Drag & Drop Source List

        /// <summary>
        /// Adds each dropped path that exists and passes the media check for the current mode, then
        /// lists every rejected path in a single message. Valid files are added one by one, so the
        /// last valid file ends up selected. For example, dropping three files with one invalid
        /// adds two and reports "Unable to add 1 file(s):" followed by that path.
        /// </summary>
        private void SourceList_DragDrop(DragEventArgs e)
        {
            ArrayList invalidFiles = new ArrayList();
            // Drops of data that is not a file list make this cast yield null, which the next
            // check handles.
            string[] droppedPaths = (string[])e.Data.GetData(DataFormats.FileDrop);
            // Dropped data that holds no files, such as plain text, adds nothing.
            if (droppedPaths == null)
            {
                return;
            }

            foreach (string droppedPath in droppedPaths)
            {
                // Directories fail File.Exists, so a dropped folder is reported as invalid instead
                // of being opened.
                if (File.Exists(droppedPath) && Utilities.ensureMediaFileValidity(MainWindow.mainWindowCommonInstance.currentMediaMode, droppedPath))
                {
                    AddFileToSourceList(droppedPath);
                }
                else
                {
                    invalidFiles.Add(droppedPath);
                }
            }

            // An empty rejection list means no message at all.
            if (invalidFiles.Count > 0)
            {
                string message = "Unable to add " + invalidFiles.Count.ToString() + " file(s): \n";
                foreach (string name in invalidFiles)
                {
                    message = message + "\n" + name;
                }
                MessageBox.Show(message);
            }
        }

        /// <summary>
        /// Allows a drop unless a conversion is running on the list of the mode now shown; a
        /// different mode's list stays open for drops during a batch.
        /// </summary>
        private bool CheckDragDropPermission()
        {
            if (!MainWindow.mainWindowCommonInstance.convertingFiles)
            {
                return true;
            }
            if (MainWindow.mainWindowCommonInstance.convertingMediaMode != MainWindow.mainWindowCommonInstance.currentMediaMode)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Same rule as CheckDragDropPermission, used at drag-enter time. The drop handlers check
        /// again because a conversion can start or end while a drag is held.
        /// </summary>
        private bool CheckDragEnterPermission()
        {
            if (!MainWindow.mainWindowCommonInstance.convertingFiles)
            {
                return true;
            }
            if (MainWindow.mainWindowCommonInstance.convertingMediaMode != MainWindow.mainWindowCommonInstance.currentMediaMode)
            {
                return true;
            }
            return false;
        }

        private void video__olvSourceList_DragDrop(object sender, DragEventArgs e)
        {
            if (CheckDragDropPermission())
            {
                SourceList_DragDrop(e);
            }
        }

        /// <summary>
        /// Move marks the list as a valid target; with None the drop is rejected and the list's
        /// DragDrop handler does not run.
        /// </summary>
        private void video__olvSourceList_DragEnter(object sender, DragEventArgs e)
        {
            if (CheckDragEnterPermission())
            {
                e.Effect = DragDropEffects.Move;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        private void audio__olvSourceList_DragDrop(object sender, DragEventArgs e)
        {
            if (CheckDragDropPermission())
            {
                SourceList_DragDrop(e);
            }
        }

        private void audio__olvSourceList_DragEnter(object sender, DragEventArgs e)
        {
            if (CheckDragEnterPermission())
            {
                e.Effect = DragDropEffects.Move;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        private void image__olvSourceList_DragDrop(object sender, DragEventArgs e)
        {
            if (CheckDragDropPermission())
            {
                SourceList_DragDrop(e);
            }
        }

        private void image__olvSourceList_DragEnter(object sender, DragEventArgs e)
        {
            if (CheckDragEnterPermission())
            {
                e.Effect = DragDropEffects.Move;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        #endregion

        #region Context Menu (Right Click on Source) events

        /// <summary>
        /// Opens the shared menu at the cursor only when the click hit a row; clicks on empty space
        /// show nothing.
        /// </summary>
        private void sourceList_CellRightClick(object sender, CellRightClickEventArgs e)
        {
            if (e.Model != null)
            {
                contextMenuStrip1.Show(Control.MousePosition);
            }
        }

        /// <summary>
        /// Hides the menu again when nothing is selected, and otherwise enables each entry for the
        /// selected item.
        /// </summary>
        private void contextMenuStrip1_Opened(object sender, EventArgs e)
        {
            SourceItem currentItem = (SourceItem)currentOLV.SelectedObject;
            bool shouldShow = currentItem != null;
            // Setting Visible to false closes the menu that has just opened, so a right-click
            // without a selection has no visible effect.
            contextMenuStrip1.Visible = shouldShow;
            if (!shouldShow)
            {
                return;
            }

            openOutputFolderToolStripMenuItem.Enabled = (currentItem.outputFilePath != null);
            openSourceFolderToolStripMenuItem.Enabled = (currentItem.sourceFilePath != null);

            // Remove is enabled by default and disabled only when this list is the one whose batch
            // is running, so entries of the running batch stay in the list.
            removeToolStripMenuItem.Enabled = true;
            //forcing remove buttons enabled property
            if (currentOLV == convertingOLV && MainWindow.mainWindowCommonInstance.convertingFiles)
            {
                removeToolStripMenuItem.Enabled = false;
            }
        }

        /// <summary>
        /// Opens Explorer with the output file highlighted. The menu item is disabled when
        /// outputFilePath is null, so here the path has been set by prepareFilesToConvert; nothing
        /// opens if the file does not exist yet.
        /// </summary>
        private void openOutputFolderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SourceItem currentItem = (SourceItem)currentOLV.SelectedObject;
            if (currentItem == null)
            {
                return;
            }
            FileInfo theOutputFile = new FileInfo(currentItem.outputFilePath);
            if (theOutputFile.Exists)
            {
                // The /select switch makes Explorer open the containing folder with this file
                // highlighted; the path is quoted so spaces survive.
                Process.Start(new ProcessStartInfo()
                {
                    FileName = "explorer.exe",
                    Arguments = "/select,\"" + currentItem.outputFilePath + "\""
                });
            }
        }

        /// <summary>
        /// Same as the output variant, for the source file.
        /// </summary>
        private void openSourceFolderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SourceItem currentItem = (SourceItem)currentOLV.SelectedObject;
            if (currentItem == null)
            {
                return;
            }
            FileInfo theSourceFile = new FileInfo(currentItem.sourceFilePath);
            if (theSourceFile.Exists)
            {
                Process.Start(new ProcessStartInfo()
                {
                    FileName = "explorer.exe",
                    Arguments = "/select,\"" + currentItem.sourceFilePath + "\""
                });
            }
        }

        /// <summary>
        /// Uses the toolbar's removal path, so the menu and the button share the empty-list
        /// handling.
        /// </summary>
        private void removeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RemoveFilesFromSourceList();
        }
        #endregion

        #region Source Conversion

        /// <summary>
        /// Prepares and starts a batch from the checked entries of the shown list. Output paths are
        /// computed for every entry first, because each argument string built afterwards ends with
        /// its item's output path. It reads convertingMediaMode, so that must already name the mode
        /// being converted when this is called.
        /// </summary>
        internal void prepareFilesToConvert()
        {
            // Fixes the list for this batch; later progress and completion events refresh this
            // list even after the user switches modes.
            convertingOLV = currentOLV;

            // The capacity is only a starting size; entries with missing files are skipped below.
            sourcesToConvert = new ArrayList(convertingOLV.CheckedItems.Count);

            string destDirectory = "";
            string iTunesDirectory = "";
            UI.Output_Controls.OutputDirectoryPanel theOutputDirectoryPanel = null;
            //File Setup
            switch (MainWindow.mainWindowCommonInstance.convertingMediaMode)
            {
                // Each mode supplies its own directory panel. Video and Audio also supply an
                // iTunes folder and the ringtone flag; Image supplies neither.
                case AdapterMediaMode.Video:
                    {
                        theOutputDirectoryPanel = MainWindow.mainWindowCommonInstance.mediaViewController1.outputControllerPanel1.video__DirectoryPanel;
                        iTunesDirectory = Environment.GetFolderPath(Environment.SpecialFolder.MyVideos) + "\\Adapter";
                        // The ringtone test is an exact match on the preset name, and the video
                        // and audio names differ, so each branch compares against its own string.
                        outputAsRingtones = VideoState.videoState.currentVideoFormat.name.Equals("iPhone Ringtone (*.m4r)");
                    }
                    break;
                case AdapterMediaMode.Audio:
                    {
                        theOutputDirectoryPanel = MainWindow.mainWindowCommonInstance.mediaViewController1.outputControllerPanel1.audio__DirectoryPanel;
                        iTunesDirectory = Environment.GetFolderPath(Environment.SpecialFolder.MyMusic) + "\\Adapter";
                        outputAsRingtones = AudioState.audioState.currentAudioFormat.name.Equals("iPhone Ringtone (.m4r)");
                    }
                    break;
                case AdapterMediaMode.Image:
                    {
                        theOutputDirectoryPanel = MainWindow.mainWindowCommonInstance.mediaViewController1.outputControllerPanel1.image__DirectoryPanel;
                    }
                    break;
                default:
                    break;
            }
            // Fixed once per batch, like outputAsRingtones.
            importToITunes = theOutputDirectoryPanel.rbDirectITunes.Checked;
            // Runs over every entry, checked or not, so each entry gets an output path even if it
            // is not converted this time.
            foreach (SourceItem source in convertingOLV.Objects)
            {
                if (theOutputDirectoryPanel.rbUseSourceDirectory.Checked)
                {
                    // With the source-directory option, each output goes beside its own source, so
                    // the folder differs per entry.
                    destDirectory = Path.GetDirectoryName(source.sourceFilePath);
                }
                else if (theOutputDirectoryPanel.rbDirectITunes.Checked)
                {
                    destDirectory = iTunesDirectory;
                }
                else if (theOutputDirectoryPanel.rbUseCustomDirectory.Checked)
                {
                    destDirectory = theOutputDirectoryPanel.txtDestinationDirectory.Text;
                }
                // Example: a source in C:\in named clip.avi with outputFileName "clip", the
                // source-directory option and format "mp4" gives C:\in\clip.mp4.
                destDirectory = destDirectory + "\\" + source.outputFileName;

                destDirectory = destDirectory + "." + MainWindow.mainWindowCommonInstance.mainToolbar1.currentMediaFormat.format;
                // With the increment option an already existing target is replaced by the name
                // Utilities.incrementIfTargetExists returns; without it the existing file stays
                // the target.
                if (theOutputDirectoryPanel.rbFileExistsIncrement.Checked)
                {
                    destDirectory = Utilities.incrementIfTargetExists(destDirectory);
                }

                source.outputFilePath = destDirectory;
            }// end foreach

            // Only checked entries are queued; an entry whose file has vanished is unchecked and
            // marked instead of being queued.
            foreach (SourceItem source in convertingOLV.CheckedObjects)
            {
                if (File.Exists(source.sourceFilePath))
                {
                    sourcesToConvert.Add(source);

                    source.conversionProgress = 0;
                    source.conversionStatus = "Queued";

                    // Each queued entry gets its own ProcessCaller, and ProcessObject links it
                    // back, so the event handlers can find the entry from the sender.
                    source.processCaller = new ProcessCaller(this);
                    source.processCaller.SavedOutput = "";
                    source.processCaller.FileName = FFmpegOutputDecoder.ffmpegExecutablePath;
                    // The arguments are built here, after the output paths, because they embed
                    // source.outputFilePath.
                    source.processCaller.Arguments = GetFFMPEGArgumentsForOutput(source);

                    source.processCaller.StdErrReceived += processCaller_StdErrReceived;
                    source.processCaller.Completed += processCaller_Completed;
                    source.processCaller.Cancelled += processCaller_Cancelled;
                    source.processCaller.Failed += processCaller_Failed;
                    source.processCaller.ProcessObject = source;
                }
                else
                {
                    convertingOLV.UncheckObject(source);
                    source.conversionStatus = "File Not Found";
                }

                // Refreshes every checked row, so each shows Queued or File Not Found before any
                // run starts.
                UpdateSourceList(source);
            }
            // The thread starts only after every entry is prepared, so it never sees a half-built
            // queue.
            conversionThread = new Thread(convertAllFilesInFilesToConvertList);
            conversionThread.Start();
        }

        /// <summary>
        /// Access rights passed to OpenThread; SUSPEND_RESUME is the right that SuspendThread and
        /// ResumeThread need.
        /// </summary>
        private enum ThreadAccess : int
        {
            TERMINATE = (0x0001),
            SUSPEND_RESUME = (0x0002)
        }

        /// <summary>
        /// Returns a handle to the thread with that id, or zero when it cannot be opened.
        /// </summary>
        [DllImport("kernel32.dll")]
        private static extern IntPtr OpenThread(ThreadAccess dwDesiredAccess, bool bInheritHandle, uint dwThreadId);

        /// <summary>
        /// Raises the thread's suspend count; a thread runs only while that count is zero.
        /// </summary>
        [DllImport("kernel32.dll")]
        private static extern uint SuspendThread(IntPtr hThread);

        /// <summary>
        /// Lowers the suspend count by one, so two pauses need two resumes before FFmpeg continues.
        /// </summary>
        [DllImport("kernel32.dll")]
        private static extern int ResumeThread(IntPtr hThread);

        /// <summary>
        /// Releases the handle opened for each thread; it does not affect the thread itself.
        /// </summary>
        [DllImport("kernel32.dll")]
        private static extern bool CloseHandle(IntPtr hObject);

        /// <summary>
        /// Set by the conversion thread after each FFmpeg start and read by pause and resume; -1
        /// while no FFmpeg process of a conversion is known to run.
        /// </summary>
        private int currentFFmpegProcessId = -1;

        /// <summary>
        /// Entry point for the toolbar's pause; it acts only on the FFmpeg process of the item
        /// currently running.
        /// </summary>
        internal void pauseConversions()
        {
            SuspendFFmpegProcess();
        }

        /// <summary>
        /// Entry point for resume, matching pauseConversions.
        /// </summary>
        internal void resumeConversions()
        {
            ResumeFFmpegProcess();
        }

        /// <summary>
        /// Pauses FFmpeg by suspending each of its threads in turn. The event is logged even when
        /// no process is known.
        /// </summary>
        private void SuspendFFmpegProcess()
        {
            MainWindow.crashReporterInstance.logEvent(TorriVo.LogVerbosity.Info, "FFmpeg process suspended");
            // Nothing is suspended before the running item's id is stored.
            if (currentFFmpegProcessId == -1)
            {
                return;
            }
            Process process = Process.GetProcessById(currentFFmpegProcessId);

            // Each thread is opened, suspended and closed. The loop stops at the first thread that
            // cannot be opened, leaving the remaining threads as they are.
            foreach (ProcessThread pT in process.Threads)
            {
                IntPtr pOpenThread = OpenThread(ThreadAccess.SUSPEND_RESUME, false, (uint)pT.Id);
                if (pOpenThread == IntPtr.Zero)
                {
                    break;
                }

                SuspendThread(pOpenThread);
                CloseHandle(pOpenThread);
            }
        }

        /// <summary>
        /// Mirror of SuspendFFmpegProcess; each thread's suspend count drops by one.
        /// </summary>
        private void ResumeFFmpegProcess()
        {
            MainWindow.crashReporterInstance.logEvent(TorriVo.LogVerbosity.Info, "FFmpeg process resumed");
            if (currentFFmpegProcessId == -1)
            {
                return;
            }
            Process process = Process.GetProcessById(currentFFmpegProcessId);

            foreach (ProcessThread pT in process.Threads)
            {
                IntPtr pOpenThread = OpenThread(ThreadAccess.SUSPEND_RESUME, false, (uint)pT.Id);
                if (pOpenThread == IntPtr.Zero)
                {
                    break;
                }

                ResumeThread(pOpenThread);
                CloseHandle(pOpenThread);
            }
        }

        /// <summary>
        /// Delegate used to re-post allConversionsFinished to the UI thread.
        /// </summary>
        private delegate void thisDel();
        /// <summary>
        /// Called from the conversion thread when the batch ends and re-posted to the UI thread,
        /// since it changes controls and shows dialogs. It restores the toolbar, then reports
        /// cancellation, full success or failure.
        /// </summary>
        private void allConversionsFinished()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new thisDel(allConversionsFinished));
                return;
            }

            // Success means every queued item reached 100, which only processCaller_Completed
            // sets. For example, three items with one failed (progress 0) report the unsuccessful
            // message. An empty queue counts as success.
            bool successFlag = true;

            foreach (SourceItem sourceItem in sourcesToConvert)
            {
                if (sourceItem.conversionProgress != 100)
                {
                    successFlag = false;
                    break;
                }
            }

            MainWindow.mainWindowCommonInstance.mainToolbar1.ResetStartPause();
            // Cleared before the messages, so drops and adds are allowed again while a result
            // dialog is open.
            MainWindow.mainWindowCommonInstance.convertingFiles = false;
            MainWindow.mainWindowCommonInstance.mainToolbar1.ToggleToolbarButton(true, "btn_Add");
            // Remove is enabled according to the list shown now, which may differ from the
            // converted list.
            MainWindow.mainWindowCommonInstance.mainToolbar1.ToggleToolbarButton((currentOLV.Items.Count != 0), "btn_Remove");

            //check if user has hit the stop button and reset its state appropriately
            if (MainWindow.mainWindowCommonInstance.mainToolbar1.stopButtonPressed)
            {
                // The flag is reset here, so the next batch starts without an earlier stop.
                MainWindow.mainWindowCommonInstance.mainToolbar1.stopButtonPressed = false;

                MessageBox.Show("All conversions have been canceled.");
                return;
            }

            if (successFlag)
            {
                MainWindow.crashReporterInstance.logEvent(TorriVo.LogVerbosity.Info, "[OUTPUT] All conversions successful");

                MessageBox.Show("All conversions have completed.");
                // The share dialog is offered only when the setting allows it, and it receives the
                // number of queued items.
                if (Properties.Settings.Default.shareScreenShown)
                {
                    new ShareDialog(sourcesToConvert.Count).ShowDialog();
                }
            }
            else
            {
                MessageBox.Show("The conversion process ended unsuccessfully.");
            }

        }

        /// <summary>
        /// Delegate used to re-post UpdateSourceList to the UI thread.
        /// </summary>
        private delegate void Invoker(SourceItem thisSourceItem);
        /// <summary>
        /// Redraws a row of the converting list from any thread. When called off the UI thread it
        /// posts itself and returns at once, so the caller does not wait for the redraw.
        /// </summary>
        private void UpdateSourceList(SourceItem source)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Invoker(UpdateSourceList), new object[] { source });
                return;
            }
            // The whole list is refreshed and then the row object, so changed progress and status
            // values are both redrawn.
            convertingOLV.Refresh();
            convertingOLV.RefreshObject(source);
        }

        /// <summary>
        /// Runs the queued conversions one after another, then imports the results into iTunes if requested.
        /// </summary>
        private void convertAllFilesInFilesToConvertList()
        {
            //progress bar is updated in progress
            foreach (SourceItem source in sourcesToConvert)
            {
                // Stop is checked only between items; an item already running is stopped by the
                // stderr handler.
                if (MainWindow.mainWindowCommonInstance.mainToolbar1.stopButtonPressed)
                {
                    break;
                }

                // Each item runs to completion before the next starts, so at most one FFmpeg
                // process of this batch runs at a time.
                source.processCaller.Start();
                // The id is read half a second after Start; a pause within that time finds -1 and
                // does nothing.
                Thread.Sleep(500);
                currentFFmpegProcessId = source.processCaller.process.Id;

                // Wait for it to end.
                source.processCaller.WaitUntilDone();
                // The id is cleared once the process has ended, so pause and resume between
                // items do not reach a process that has taken that id since.
                currentFFmpegProcessId = -1;

                // FFmpeg writes the file with the preset's extension; for ringtones it is renamed
                // to .m4r afterwards. File.Move does not overwrite, so an .m4r name already taken
                // is numbered, as incrementIfTargetExists does.
                if (outputAsRingtones && File.Exists(source.outputFilePath))
                {
                    // Only output files that exist are renamed, so failed or cancelled runs are
                    // skipped.
                    string newOutputFilepath = Utilities.incrementIfTargetExists(Path.ChangeExtension(source.outputFilePath, "m4r"));
                    File.Move(source.outputFilePath, newOutputFilepath);
                    // The stored path follows the rename, so the iTunes import and the Explorer
                    // menu use the .m4r file.
                    source.outputFilePath = newOutputFilepath;
                }
            }// foreach source in source to convert

            // Import happens only after every queued item has run, and never for an Image
            // conversion, whichever mode is shown meanwhile.
            if (MainWindow.mainWindowCommonInstance.convertingMediaMode != AdapterMediaMode.Image && importToITunes)
            {
                // Runs on the conversion thread, before the UI is told the batch has ended.
                importFilesToITunes();
            }

            // Called whether the loop finished or was stopped; it decides which message to show.
            allConversionsFinished();
        }

        /// <summary>
        /// Hands each queued item to Utilities.importTrackToITunes with the ringtone flag and
        /// refreshes its row; a stop ends the loop before the next item.
        /// </summary>
        private void importFilesToITunes()
        {
            MainWindow.crashReporterInstance.logEvent(TorriVo.LogVerbosity.Info, "[OUTPUT] Importing files into iTunes");
            foreach (SourceItem item in sourcesToConvert)
            {
                if (MainWindow.mainWindowCommonInstance.mainToolbar1.stopButtonPressed)
                {
                    break;
                }
                Utilities.importTrackToITunes(item, outputAsRingtones);
                UpdateSourceList(item);
            }
        }
        #endregion

        #region FFMPEG Output Constructors

        /// <summary>
        /// Stores the output name typed in the directory panel on the current item;
        /// prepareFilesToConvert later builds the output path from it. It does nothing when no item
        /// is selected.
        /// </summary>
        internal void commitCustomFileName(string filename)
        {
            if (currentlySelectedSourceItem != null)
            {
                currentlySelectedSourceItem.outputFileName = filename;
            }
        }

        /// <summary>
        /// Stores the crop panel's values on the current item; they are used when arguments are
        /// built and when progress is computed. It does nothing when no item is selected.
        /// </summary>
        internal void commitTimeCropBounds(bool isCropped, double start, double end)
        {
            if (currentlySelectedSourceItem != null)
            {
                currentlySelectedSourceItem.isCropped = isCropped;
                currentlySelectedSourceItem.timeCropStart = start;
                currentlySelectedSourceItem.timeCropEnd = end;
            }
        }

        /// <summary>
        /// Builds one FFmpeg command line in a fixed order: overwrite flag, quoted input,
        /// mode-specific options with bitrate fallbacks, the experimental flag, audio metadata,
        /// seek and duration, quoted output path, then thread count. Options after the input and
        /// before the output path apply to the output. It reads convertingMediaMode, not the mode
        /// shown.
        /// </summary>
        private string GetFFMPEGArgumentsForOutput(SourceItem source)
        {

            MainWindow.crashReporterInstance.logEvent(TorriVo.LogVerbosity.Info, "[OUTPUT] >>> BEGIN OUTPUT INFO <<<");
            MainWindow.crashReporterInstance.logEvent(TorriVo.LogVerbosity.Info, "[OUTPUT] preset = " + MainWindow.mainWindowCommonInstance.mainToolbar1.currentMediaFormat.name);
            MainWindow.crashReporterInstance.logEvent(TorriVo.LogVerbosity.Info, "[OUTPUT] extension = " + MainWindow.mainWindowCommonInstance.mainToolbar1.currentMediaFormat.format);

            string ffmpegArg = "";

            // The argument string starts with the overwrite constant, so an existing target is
            // replaced unless prepareFilesToConvert numbered it.
            ffmpegArg += FFmpegOutputDecoder.FFMPEG_CMD_FORCE_OVERWRITE;
            // The path is wrapped in quotes, so paths with spaces stay one argument.
            ffmpegArg = ffmpegArg + FFmpegOutputDecoder.FFMPEG_CMD_INPUT_FILE + " \"" + source.sourceFilePath + "\"";

            // Only the converting mode's panels contribute options, whichever mode is on screen.
            switch (MainWindow.mainWindowCommonInstance.convertingMediaMode)
            {
                case AdapterMediaMode.Video:
                    {
                        // Presets in the "audio_only" group skip resolution and video options and
                        // strip the video stream instead.
                        if (!VideoState.videoState.currentVideoFormat.group.Equals("audio_only"))
                        {
                            ffmpegArg += MainWindow.mainWindowCommonInstance.mediaViewController1.outputControllerPanel1.video__ResolutionSettingsPanel.GetFFMPEGArgumentsFromPanel(source);
                            ffmpegArg += MainWindow.mainWindowCommonInstance.mediaViewController1.outputControllerPanel1.video__VideoSettingsPanel.GetFFMPEGArgumentsFromPanel(source);
                            // The test is a substring search over everything built so far; when no
                            // panel supplied a video bitrate, the source's bitrate is used.
                            if (!ffmpegArg.Contains(FFmpegOutputDecoder.FFMPEG_CMD_VIDEO_BIT_RATE))
                            {
                                // Integer division by 1024; for example, a bitRate of 1536000
                                // yields "1500".
                                ffmpegArg += Utilities.getArgStringFor(FFmpegOutputDecoder.FFMPEG_CMD_VIDEO_BIT_RATE, (source.advancedFileProperties.bitRate / 1024).ToString());
                                MainWindow.crashReporterInstance.logEvent(TorriVo.LogVerbosity.Info, "[OUTPUT] video bitrate override = " + (source.advancedFileProperties.bitRate / 1024).ToString());
                            }
                        }
                        else
                        {
                            ffmpegArg += FFmpegOutputDecoder.FFMPEG_CMD_VIDEO_STRIP_VIDEO;
                        }
                        ffmpegArg += MainWindow.mainWindowCommonInstance.mediaViewController1.outputControllerPanel1.video__AudioSettingsPanel.GetFFMPEGArgumentsFromPanel(source);
                        // Same fallback for audio, taken from the source's audio stream bitrate.
                        if (!ffmpegArg.Contains(FFmpegOutputDecoder.FFMPEG_CMD_AUDIO_BIT_RATE))
                        {
                            ffmpegArg += Utilities.getArgStringFor(FFmpegOutputDecoder.FFMPEG_CMD_AUDIO_BIT_RATE,
                                   (source.advancedFileProperties.audioStreamProperties.bitRate / 1024).ToString());
                            MainWindow.crashReporterInstance.logEvent(TorriVo.LogVerbosity.Info, "[OUTPUT] audio bitrate override = " + (source.advancedFileProperties.audioStreamProperties.bitRate / 1024).ToString());
                        }
                    }
                    break;
                case AdapterMediaMode.Audio:
                    {
                        // Audio mode uses only the audio panel, with the same bitrate fallback as
                        // video mode.
                        ffmpegArg += MainWindow.mainWindowCommonInstance.mediaViewController1.outputControllerPanel1.audio__AudioSettingsPanel.GetFFMPEGArgumentsFromPanel(source);
                        if (!ffmpegArg.Contains(FFmpegOutputDecoder.FFMPEG_CMD_AUDIO_BIT_RATE))
                        {
                            ffmpegArg += Utilities.getArgStringFor(FFmpegOutputDecoder.FFMPEG_CMD_AUDIO_BIT_RATE,
                                   (source.advancedFileProperties.audioStreamProperties.bitRate / 1024).ToString());
                            MainWindow.crashReporterInstance.logEvent(TorriVo.LogVerbosity.Info, "[OUTPUT] audio bitrate override = " + (source.advancedFileProperties.audioStreamProperties.bitRate / 1024).ToString());
                        }
                    }
                    break;
                case AdapterMediaMode.Image:
                    {
                        // Image mode adds only resolution options and no bitrate fallback.
                        ffmpegArg += MainWindow.mainWindowCommonInstance.mediaViewController1.outputControllerPanel1.image__ResolutionSettingsPanel.GetFFMPEGArgumentsFromPanel(source);
                    }
                    break;
                default:
                    break;
            }
            // Appended for every mode, so encoders that FFmpeg marks experimental are accepted.
            ffmpegArg += FFmpegOutputDecoder.FFMPEG_CMD_FORCE_EXPERIMENTAL + "experimental";

            // add meta-data to audio
            if (MainWindow.mainWindowCommonInstance.convertingMediaMode == AdapterMediaMode.Audio)
            {
                // Only Audio mode writes metadata; video conversions carry none from here.
                ffmpegArg += ConstructMetadata(source);
            }

            // do the cropping
            if (((source.timeCropEnd - source.timeCropStart) > 0) && source.isCropped)
            {
                // InvariantCulture keeps a dot as the decimal mark under locales that use a comma,
                // so FFmpeg can parse the value.
                ffmpegArg = ffmpegArg + FFmpegOutputDecoder.FFMPEG_CMD_SEEK_POSITION + source.timeCropStart.ToString(CultureInfo.InvariantCulture);
                // The duration is the span, not the end time; for example, a crop from 10.5 to 70
                // gives a seek of 10.5 and a duration of 59.5.
                ffmpegArg = ffmpegArg + FFmpegOutputDecoder.FFMPEG_CMD_OUTPUT_DURATION + (source.timeCropEnd - source.timeCropStart).ToString(CultureInfo.InvariantCulture);
                MainWindow.crashReporterInstance.logEvent(TorriVo.LogVerbosity.Info, "[OUTPUT] cropping output " + source.timeCropStart.ToString() + " to " + source.timeCropEnd.ToString());
            }

            // The output path follows all output options and is quoted like the input.
            ffmpegArg = ffmpegArg  + " \"" + source.outputFilePath + "\"";
            // The thread option is given the value 0.
            ffmpegArg = ffmpegArg + FFmpegOutputDecoder.FFMPEG_CMD_MULTI_THREAD + "0";
            MainWindow.crashReporterInstance.logEvent(TorriVo.LogVerbosity.Verbose, "FFmpeg cmd: " + ffmpegArg);
            MainWindow.crashReporterInstance.logEvent(TorriVo.LogVerbosity.Info, "[OUTPUT] >>> END OUTPUT INFO <<<");
            // The full command was logged at Verbose level just above, so a failing run can be
            // reproduced from the log.
            return ffmpegArg;
        }

        /// <summary>
        /// Escapes a value for use inside double quotes under the Microsoft C runtime argument
        /// rules, so FFmpeg receives it unchanged. For example, a"b becomes a\"b, a\"b becomes
        /// a\\\"b, and a trailing x\ becomes x\\.
        /// </summary>
        private static string EscapeQuotedArgument(string value)
        {
            // Backslashes directly before a quote are doubled and the quote itself is escaped;
            // other backslashes are left alone.
            value = Regex.Replace(value, @"(\\*)""", @"$1$1\""");
            // Trailing backslashes are doubled, so they do not escape the closing quote added by
            // the caller.
            return Regex.Replace(value, @"(\\+)$", "$1$1");
        }

        /// <summary>
        /// Turns the source's audio tags into -metadata options, adding only non-empty text fields
        /// and a non-zero year. For example, artist "Sample" and year 1980 give -metadata
        /// author="Sample" -metadata year="1980". A null anywhere in the chain makes the whole
        /// result empty, including fields already built.
        /// </summary>
        private string ConstructMetadata(SourceItem source)
        {
            string meta = "";

            try
            {
                // Comparing with "" means an empty tag adds nothing, while a null tag throws and
                // is caught below.
                if (!source.advancedFileProperties.audioMetadata.meta__artist.Equals(""))
                {
                    meta = meta + " -metadata author=\""
                           + EscapeQuotedArgument(source.advancedFileProperties.audioMetadata.meta__artist) + "\"";
                }
                if (!source.advancedFileProperties.audioMetadata.meta__name.Equals(""))
                {
                    meta = meta + " -metadata title=\""
                           + EscapeQuotedArgument(source.advancedFileProperties.audioMetadata.meta__name) + "\"";
                }
                if (!source.advancedFileProperties.audioMetadata.meta__album.Equals(""))
                {
                    meta = meta + " -metadata album=\""
                           + EscapeQuotedArgument(source.advancedFileProperties.audioMetadata.meta__album) + "\"";
                }
                if (!source.advancedFileProperties.audioMetadata.meta__genre.Equals(""))
                {
                    meta = meta + " -metadata genre=\""
                           + EscapeQuotedArgument(source.advancedFileProperties.audioMetadata.meta__genre) + "\"";
                }
                if (!source.advancedFileProperties.audioMetadata.meta__track.Equals(""))
                {
                    meta = meta + " -metadata track=\""
                           + EscapeQuotedArgument(source.advancedFileProperties.audioMetadata.meta__track) + "\"";
                }
                // The year is numeric, so it is written without escaping.
                if (source.advancedFileProperties.audioMetadata.meta__year != 0)
                {
                    meta = meta + " -metadata year=\""
                           + source.advancedFileProperties.audioMetadata.meta__year.ToString() + "\"";
                }
                // The log records exactly what was appended, or an empty string when no tag was
                // set.
                MainWindow.crashReporterInstance.logEvent(TorriVo.LogVerbosity.Info, "[OUTPUT] adding metadata = " + meta);
                return meta;
            }
            catch (NullReferenceException)
            {
                //no output needed, thus don't cause panic
            }

            //if the source is not a valid file, we'll continue on regardless
            return "";
        }

        #endregion

        #region ProcessCaller delegate events

        /// <summary>
        /// Handles each stderr line of a running FFmpeg. It logs the line, honours the stop button,
        /// turns the reported time into a percentage and status, refreshes the row, and may grab a
        /// preview frame.
        /// </summary>
        private void processCaller_StdErrReceived(object sender, DataReceivedEventArgs e)
        {
            ProcessCaller senderPC = (ProcessCaller)sender;
            string lastLine = e.Text;

            MainWindow.crashReporterInstance.logEvent(TorriVo.LogVerbosity.Verbose, lastLine);

            // Lines without a usable time yield zero or less here, which the branch below treats
            // as no progress.
            double currentTime = FFmpegOutputDecoder.getCurrentTimeFromOutputLine(lastLine);
            // The entry was stored as ProcessObject in prepareFilesToConvert; a caller without one
            // is ignored.
            SourceItem sourceItem = (SourceItem)senderPC.ProcessObject;

            if (sourceItem == null)
            {
                return;
            }
            //is the stop button pressed and conversion is ongoing
            if (MainWindow.mainWindowCommonInstance.mainToolbar1.stopButtonPressed)
            {
                // Cancels and waits from inside the handler, then resets the row to 0 progress.
                // Every later line of the batch takes this branch too, until the flag is cleared.
                senderPC.CancelAndWait();
                sourceItem.conversionProgress = 0;
                UpdateSourceList(sourceItem);
                return;
            }
            // Stays 0 when neither a positive crop span nor a positive duration is known.
            double percentage = 0;

            // Progress is measured against the cropped span when cropping applies, else against
            // the full duration. Example: a crop from 10 to 70 gives a span of 60, so a time of 30
            // reads 50%; uncropped with a duration of 120, the same time reads 25%. An unknown
            // duration of 0 leaves it at 0.
            if (sourceItem.isCropped && (sourceItem.timeCropEnd - sourceItem.timeCropStart) > 0)
            {
                percentage = ((currentTime * 100) / (sourceItem.timeCropEnd - sourceItem.timeCropStart));
            }
            else if (sourceItem.advancedFileProperties.duration > 0)
            {
                percentage = ((currentTime * 100) / sourceItem.advancedFileProperties.duration);
            }

            // Without a time, only the status can change; the progress value stays as it was.
            if (currentTime <= 0)
            {
                // Cropped runs first skip to the crop start, so "Seeking..." fills the wait. A
                // Completed! status is never overwritten by a later line.
                if (sourceItem.isCropped && !sourceItem.conversionStatus.Equals("Completed!"))
                {
                    sourceItem.conversionStatus = "Seeking...";
                }
            }
            else
            {
                // The cast truncates, so 49.9 becomes 49.
                int intPercentage = (int)percentage;
                sourceItem.conversionProgress = intPercentage;

                // Completed! is kept even if progress lines still arrive after the completion
                // event.
                if (!sourceItem.conversionStatus.Equals("Completed!"))
                {
                    sourceItem.conversionStatus = "Converting: " + intPercentage + "%";
                }

                MainWindow.crashReporterInstance.logEvent(TorriVo.LogVerbosity.Info, intPercentage.ToString() + "% conversion progress");
            }

            UpdateSourceList(sourceItem);

            // Frames are grabbed only when the preview wants progress frames and the truncated
            // progress is even. Several lines at the same even value each grab a frame.
            if (MainWindow.mainWindowCommonInstance.mediaViewController1.outputPreviewPanel1.showProgressFrames &&
                (sourceItem.conversionProgress % 2 == 0))
            {
                // Both the shown and the converting mode must be Video, so an audio or image
                // batch, or a video batch viewed from another mode, never replaces the preview.
                if (MainWindow.mainWindowCommonInstance.currentMediaMode == AdapterMediaMode.Video &&
                    (MainWindow.mainWindowCommonInstance.convertingMediaMode == AdapterMediaMode.Video))
                {
                    MainWindow.mainWindowCommonInstance.mediaViewController1.outputPreviewPanel1.ScreenImage
                        = FFmpegOutputDecoder.getFrameFromVideoAtTime(sourceItem, Convert.ToInt32(currentTime), false);
                }
            }
        }

        /// <summary>
        /// Marks the entry as failed with progress 0, so allConversionsFinished counts the batch as
        /// unsuccessful.
        /// </summary>
        private void processCaller_Failed(object sender, ThreadExceptionEventArgs e)
        {
            MainWindow.crashReporterInstance.logEvent(TorriVo.LogVerbosity.Error, "Process Caller Failure");
            ProcessCaller senderPC = (ProcessCaller)sender;
            SourceItem currSource = (SourceItem)senderPC.ProcessObject;
            currSource.conversionProgress = 0;
            currSource.conversionStatus = "Failed!";
            UpdateSourceList(currSource);
        }

        /// <summary>
        /// Marks the entry as cancelled with progress 0; it is logged at error level like a
        /// failure.
        /// </summary>
        private void processCaller_Cancelled(object sender, EventArgs e)
        {
            MainWindow.crashReporterInstance.logEvent(TorriVo.LogVerbosity.Error, "Process Caller Cancelled");
            ProcessCaller senderPC = (ProcessCaller)sender;
            SourceItem currSource = (SourceItem)senderPC.ProcessObject;
            currSource.conversionProgress = 0;
            currSource.conversionStatus = "Canceled!";
            UpdateSourceList(currSource);
        }

        /// <summary>
        /// Progress 100 is what allConversionsFinished requires for success.
        /// </summary>
        private void processCaller_Completed(object sender, EventArgs e)
        {
            ProcessCaller senderPC = (ProcessCaller)sender;
            SourceItem currSource = (SourceItem)senderPC.ProcessObject;
            currSource.conversionProgress = 100;
            currSource.conversionStatus = "Completed!";
            // Unchecking removes the finished entry from the next batch of this list unless the
            // user checks it again.
            convertingOLV.UncheckObject(currSource);
            UpdateSourceList(currSource);
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Disposes the component container, which holds the context menu, then lets the base class
        /// dispose the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the three lists with identical settings: check boxes, drop enabled, full-row
        /// selection, four fixed-width columns and the shared right-click menu. Each AspectName
        /// binds a column to a SourceItem property by name, so renaming those properties breaks the
        /// columns. Each list is wired to its own selection and drag handlers, and only the video
        /// list is added to Controls.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.video__olvSourceList = new ObjectListView();
            this.video__olvColumnSelect = new OLVColumn();
            this.video__olvColumnName = new OLVColumn();
            this.video__olvColumnProgress = new OLVColumn();
            this.progressRenderer = new BarRenderer();
            this.video__olvColumnStatus = new OLVColumn();
            this.contextMenuStrip1 = new ContextMenuStrip(this.components);
            this.openOutputFolderToolStripMenuItem = new ToolStripMenuItem();
            this.openSourceFolderToolStripMenuItem = new ToolStripMenuItem();
            this.removeToolStripMenuItem = new ToolStripMenuItem();
            this.audio__olvSourceList = new ObjectListView();
            this.audio__olvColumnSelect = new OLVColumn();
            this.audio__olvColumnName = new OLVColumn();
            this.audio__olvColumnProgress = new OLVColumn();
            this.audio__olvColumnStatus = new OLVColumn();
            this.image__olvSourceList = new ObjectListView();
            this.image__olvColumnSelect = new OLVColumn();
            this.image__olvColumnName = new OLVColumn();
            this.image__olvColumnProgress = new OLVColumn();
            this.image__olvColumnStatus = new OLVColumn();
            ((ISupportInitialize)(this.video__olvSourceList)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            ((ISupportInitialize)(this.audio__olvSourceList)).BeginInit();
            ((ISupportInitialize)(this.image__olvSourceList)).BeginInit();
            this.SuspendLayout();
            // 
            // video__olvSourceList
            // 
            this.video__olvSourceList.AllColumns.Add(this.video__olvColumnSelect);
            this.video__olvSourceList.AllColumns.Add(this.video__olvColumnName);
            this.video__olvSourceList.AllColumns.Add(this.video__olvColumnProgress);
            this.video__olvSourceList.AllColumns.Add(this.video__olvColumnStatus);
            this.video__olvSourceList.AllowDrop = true;
            this.video__olvSourceList.CheckBoxes = true;
            this.video__olvSourceList.Columns.AddRange(new ColumnHeader[] {
            this.video__olvColumnSelect,
            this.video__olvColumnName,
            this.video__olvColumnProgress,
            this.video__olvColumnStatus});
            this.video__olvSourceList.Cursor = Cursors.Default;
            this.video__olvSourceList.Dock = DockStyle.Fill;
            this.video__olvSourceList.FullRowSelect = true;
            this.video__olvSourceList.HasCollapsibleGroups = false;
            this.video__olvSourceList.HideSelection = false;
            this.video__olvSourceList.Location = new Point(0, 0);
            this.video__olvSourceList.Name = "video__olvSourceList";
            this.video__olvSourceList.OverlayText.Alignment = ContentAlignment.MiddleCenter;
            this.video__olvSourceList.OverlayText.Text = "";
            this.video__olvSourceList.OwnerDraw = true;
            this.video__olvSourceList.ShowGroups = false;
            this.video__olvSourceList.Size = new Size(444, 268);
            this.video__olvSourceList.TabIndex = 20;
            this.video__olvSourceList.UseCompatibleStateImageBehavior = false;
            this.video__olvSourceList.View = View.Details;
            this.video__olvSourceList.CellRightClick += new EventHandler<CellRightClickEventArgs>(this.sourceList_CellRightClick);
            this.video__olvSourceList.SelectionChanged += new EventHandler(this.video__olvSourceList_SelectionChanged);
            this.video__olvSourceList.DragDrop += new DragEventHandler(this.video__olvSourceList_DragDrop);
            this.video__olvSourceList.DragEnter += new DragEventHandler(this.video__olvSourceList_DragEnter);
            // 
            // video__olvColumnSelect
            // 
            this.video__olvColumnSelect.MaximumWidth = 45;
            this.video__olvColumnSelect.MinimumWidth = 45;
            this.video__olvColumnSelect.Text = "Select";
            this.video__olvColumnSelect.TextAlign = HorizontalAlignment.Center;
            this.video__olvColumnSelect.Width = 45;
            // 
            // video__olvColumnName
            // 
            this.video__olvColumnName.AspectName = "Aspect__SourceName";
            this.video__olvColumnName.MinimumWidth = 225;
            this.video__olvColumnName.Text = "Name";
            this.video__olvColumnName.Width = 225;
            // 
            // video__olvColumnProgress
            // 
            this.video__olvColumnProgress.AspectName = "Aspect__ConversionProgress";
            this.video__olvColumnProgress.MaximumWidth = 125;
            this.video__olvColumnProgress.MinimumWidth = 125;
            this.video__olvColumnProgress.Renderer = this.progressRenderer;
            this.video__olvColumnProgress.Text = "Progress";
            this.video__olvColumnProgress.TextAlign = HorizontalAlignment.Right;
            this.video__olvColumnProgress.Width = 125;
            // 
            // progressRenderer
            // 
            this.progressRenderer.BackgroundColor = Color.Green;
            // 
            // video__olvColumnStatus
            // 
            this.video__olvColumnStatus.AspectName = "Aspect__ConversionStatus";
            this.video__olvColumnStatus.MaximumWidth = 100;
            this.video__olvColumnStatus.MinimumWidth = 100;
            this.video__olvColumnStatus.Text = "Status";
            this.video__olvColumnStatus.TextAlign = HorizontalAlignment.Right;
            this.video__olvColumnStatus.Width = 100;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new ToolStripItem[] {
            this.openOutputFolderToolStripMenuItem,
            this.openSourceFolderToolStripMenuItem,
            this.removeToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new Size(255, 92);
            this.contextMenuStrip1.Opened += new EventHandler(this.contextMenuStrip1_Opened);
            // 
            // openOutputFolderToolStripMenuItem
            // 
            this.openOutputFolderToolStripMenuItem.Name = "openOutputFolderToolStripMenuItem";
            this.openOutputFolderToolStripMenuItem.Size = new Size(254, 22);
            this.openOutputFolderToolStripMenuItem.Text = "Show Output in Windows Explorer";
            this.openOutputFolderToolStripMenuItem.Click += new EventHandler(this.openOutputFolderToolStripMenuItem_Click);
            // 
            // openSourceFolderToolStripMenuItem
            // 
            this.openSourceFolderToolStripMenuItem.Name = "openSourceFolderToolStripMenuItem";
            this.openSourceFolderToolStripMenuItem.Size = new Size(254, 22);
            this.openSourceFolderToolStripMenuItem.Text = "Show Source in Windows Explorer";
            this.openSourceFolderToolStripMenuItem.Click += new EventHandler(this.openSourceFolderToolStripMenuItem_Click);
            // 
            // removeToolStripMenuItem
            // 
            this.removeToolStripMenuItem.Name = "removeToolStripMenuItem";
            this.removeToolStripMenuItem.Size = new Size(254, 22);
            this.removeToolStripMenuItem.Text = "Remove From List";
            this.removeToolStripMenuItem.Click += new EventHandler(this.removeToolStripMenuItem_Click);
            // 
            // audio__olvSourceList
            // 
            this.audio__olvSourceList.AllColumns.Add(this.audio__olvColumnSelect);
            this.audio__olvSourceList.AllColumns.Add(this.audio__olvColumnName);
            this.audio__olvSourceList.AllColumns.Add(this.audio__olvColumnProgress);
            this.audio__olvSourceList.AllColumns.Add(this.audio__olvColumnStatus);
            this.audio__olvSourceList.AllowDrop = true;
            this.audio__olvSourceList.CheckBoxes = true;
            this.audio__olvSourceList.Columns.AddRange(new ColumnHeader[] {
            this.audio__olvColumnSelect,
            this.audio__olvColumnName,
            this.audio__olvColumnProgress,
            this.audio__olvColumnStatus});
            this.audio__olvSourceList.Cursor = Cursors.Default;
            this.audio__olvSourceList.Dock = DockStyle.Fill;
            this.audio__olvSourceList.FullRowSelect = true;
            this.audio__olvSourceList.HasCollapsibleGroups = false;
            this.audio__olvSourceList.HideSelection = false;
            this.audio__olvSourceList.Location = new Point(0, 0);
            this.audio__olvSourceList.Name = "audio__olvSourceList";
            this.audio__olvSourceList.OverlayText.Alignment = ContentAlignment.MiddleCenter;
            this.audio__olvSourceList.OverlayText.Text = "";
            this.audio__olvSourceList.OwnerDraw = true;
            this.audio__olvSourceList.ShowGroups = false;
            this.audio__olvSourceList.Size = new Size(444, 268);
            this.audio__olvSourceList.TabIndex = 20;
            this.audio__olvSourceList.UseCompatibleStateImageBehavior = false;
            this.audio__olvSourceList.View = View.Details;
            this.audio__olvSourceList.CellRightClick += new EventHandler<CellRightClickEventArgs>(this.sourceList_CellRightClick);
            this.audio__olvSourceList.SelectionChanged += new EventHandler(this.audio__olvSourceList_SelectionChanged);
            this.audio__olvSourceList.DragDrop += new DragEventHandler(this.audio__olvSourceList_DragDrop);
            this.audio__olvSourceList.DragEnter += new DragEventHandler(this.audio__olvSourceList_DragEnter);
            // 
            // audio__olvColumnSelect
            // 
            this.audio__olvColumnSelect.MaximumWidth = 45;
            this.audio__olvColumnSelect.MinimumWidth = 45;
            this.audio__olvColumnSelect.Text = "Select";
            this.audio__olvColumnSelect.TextAlign = HorizontalAlignment.Center;
            this.audio__olvColumnSelect.Width = 45;
            // 
            // audio__olvColumnName
            // 
            this.audio__olvColumnName.AspectName = "Aspect__SourceName";
            this.audio__olvColumnName.MinimumWidth = 225;
            this.audio__olvColumnName.Text = "Name";
            this.audio__olvColumnName.Width = 225;
            // 
            // audio__olvColumnProgress
            // 
            this.audio__olvColumnProgress.AspectName = "Aspect__ConversionProgress";
            this.audio__olvColumnProgress.MaximumWidth = 125;
            this.audio__olvColumnProgress.MinimumWidth = 125;
            this.audio__olvColumnProgress.Renderer = this.progressRenderer;
            this.audio__olvColumnProgress.Text = "Progress";
            this.audio__olvColumnProgress.TextAlign = HorizontalAlignment.Right;
            this.audio__olvColumnProgress.Width = 125;
            // 
            // audio__olvColumnStatus
            // 
            this.audio__olvColumnStatus.AspectName = "Aspect__ConversionStatus";
            this.audio__olvColumnStatus.MaximumWidth = 100;
            this.audio__olvColumnStatus.MinimumWidth = 100;
            this.audio__olvColumnStatus.Text = "Status";
            this.audio__olvColumnStatus.TextAlign = HorizontalAlignment.Right;
            this.audio__olvColumnStatus.Width = 100;
            // 
            // image__olvSourceList
            // 
            this.image__olvSourceList.AllColumns.Add(this.image__olvColumnSelect);
            this.image__olvSourceList.AllColumns.Add(this.image__olvColumnName);
            this.image__olvSourceList.AllColumns.Add(this.image__olvColumnProgress);
            this.image__olvSourceList.AllColumns.Add(this.image__olvColumnStatus);
            this.image__olvSourceList.AllowDrop = true;
            this.image__olvSourceList.CheckBoxes = true;
            this.image__olvSourceList.Columns.AddRange(new ColumnHeader[] {
            this.image__olvColumnSelect,
            this.image__olvColumnName,
            this.image__olvColumnProgress,
            this.image__olvColumnStatus});
            this.image__olvSourceList.Cursor = Cursors.Default;
            this.image__olvSourceList.Dock = DockStyle.Fill;
            this.image__olvSourceList.FullRowSelect = true;
            this.image__olvSourceList.HasCollapsibleGroups = false;
            this.image__olvSourceList.HideSelection = false;
            this.image__olvSourceList.Location = new Point(0, 0);
            this.image__olvSourceList.Name = "image__olvSourceList";
            this.image__olvSourceList.OverlayText.Alignment = ContentAlignment.MiddleCenter;
            this.image__olvSourceList.OverlayText.Text = "";
            this.image__olvSourceList.OwnerDraw = true;
            this.image__olvSourceList.ShowGroups = false;
            this.image__olvSourceList.Size = new Size(444, 268);
            this.image__olvSourceList.TabIndex = 20;
            this.image__olvSourceList.UseCompatibleStateImageBehavior = false;
            this.image__olvSourceList.View = View.Details;
            this.image__olvSourceList.CellRightClick += new EventHandler<CellRightClickEventArgs>(this.sourceList_CellRightClick);
            this.image__olvSourceList.SelectionChanged += new EventHandler(this.image__olvSourceList_SelectionChanged);
            this.image__olvSourceList.DragDrop += new DragEventHandler(this.image__olvSourceList_DragDrop);
            this.image__olvSourceList.DragEnter += new DragEventHandler(this.image__olvSourceList_DragEnter);
            // 
            // image__olvColumnSelect
            // 
            this.image__olvColumnSelect.MaximumWidth = 45;
            this.image__olvColumnSelect.MinimumWidth = 45;
            this.image__olvColumnSelect.Text = "Select";
            this.image__olvColumnSelect.TextAlign = HorizontalAlignment.Center;
            this.image__olvColumnSelect.Width = 45;
            // 
            // image__olvColumnName
            // 
            this.image__olvColumnName.AspectName = "Aspect__SourceName";
            this.image__olvColumnName.MinimumWidth = 225;
            this.image__olvColumnName.Text = "Name";
            this.image__olvColumnName.Width = 225;
            // 
            // image__olvColumnProgress
            // 
            this.image__olvColumnProgress.AspectName = "Aspect__ConversionProgress";
            this.image__olvColumnProgress.MaximumWidth = 125;
            this.image__olvColumnProgress.MinimumWidth = 125;
            this.image__olvColumnProgress.Renderer = this.progressRenderer;
            this.image__olvColumnProgress.Text = "Progress";
            this.image__olvColumnProgress.TextAlign = HorizontalAlignment.Right;
            this.image__olvColumnProgress.Width = 125;
            // 
            // image__olvColumnStatus
            // 
            this.image__olvColumnStatus.AspectName = "Aspect__ConversionStatus";
            this.image__olvColumnStatus.MaximumWidth = 100;
            this.image__olvColumnStatus.MinimumWidth = 100;
            this.image__olvColumnStatus.Text = "Status";
            this.image__olvColumnStatus.TextAlign = HorizontalAlignment.Right;
            this.image__olvColumnStatus.Width = 100;
            // 
            // SourceFileController
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.video__olvSourceList);
            this.Name = "SourceFileController";
            this.Size = new Size(444, 268);
            ((ISupportInitialize)(this.video__olvSourceList)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            ((ISupportInitialize)(this.audio__olvSourceList)).EndInit();
            ((ISupportInitialize)(this.image__olvSourceList)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
