/*
 * Runs the main window's toolbar: the Video, Audio, Image and Web buttons change the mode on the
 * shared MainWindow instance and call SwitchMediaTab, which swaps views, source lists, output
 * panels and the single-item output format combo box. Clicking the combo builds a context menu of
 * formats from XMLConfigManager instead of showing its own list, and picking an entry stores the
 * format in the mode's state object and in Settings, then refreshes the output panels. Add and
 * Remove edit the active source list, while Start/Stop and Pause drive conversion through the
 * source file controller. State is shared through MainWindow.mainWindowCommonInstance
 * (currentMediaMode, previousMediaMode, convertingFiles, convertingMediaMode) and through
 * VideoState, AudioState and ImageState, so mode fields must be set before SwitchMediaTab runs.
 */
namespace adapter.UI
{
    using adapter.Media;
    using adapter.Media.Audio;
    using adapter.Media.Image;
    using adapter.Media.Video;
    using System.Runtime.InteropServices;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;
    using adapter.Properties;
    using System.IO;
    using ImageComboBox;

    internal partial class MainToolbar : UserControl
    {
        #region Private Members
        /// <summary>
        /// Icon provider for the owner-drawn format menu items; SwitchMediaTab points it at the
        /// current mode's image list, and PopulateOutputFormatImageComboBox keys each item's image
        /// by an image list index written as a string.
        /// </summary>
        private MenuImage menuImages;
        #endregion

        #region Public Members
        /// <summary>
        /// Set to true when Start/Stop is clicked while files are converting; nothing in this class
        /// sets it back to false.
        /// </summary>
        internal bool stopButtonPressed = false;
        /// <summary>
        /// Toggled by btn_Pause_Click and forced back to running each time a new conversion is
        /// started, so every run begins unpaused.
        /// </summary>
        internal ConversionPauseState conversionPauseState = ConversionPauseState.Conversion_ResumedOrRunning;

        /// <summary>
        /// Raw Win32 call, used by OnMenuItemClick to send combo box messages through the control's
        /// handle cast to int.
        /// </summary>
        [DllImport("user32.dll")]
        internal static extern int SendMessage(int hWnd, int msg, int wParam, IntPtr lParam);
        internal const int WM_KILLFOCUS = 0x0008;
        /// <summary>
        /// With wParam 0 this message hides a combo box's list, which OnMenuItemClick sends before
        /// replacing the combo's item.
        /// </summary>
        internal const int CB_SHOWDROPDOWN = 0x014F;
        /// <summary>
        /// Format shown in the combo, taken from the selected item's Tag by
        /// SelectDefaultOutputFormat and OnMenuItemClick.
        /// </summary>
        internal MediaFormat currentMediaFormat;
        #endregion

        #region Constructor

        internal MainToolbar()
        {
            InitializeComponent();

            // The menu image helper is given the designer container, so Dispose releases it along
            // with the toolbar's other components.
            menuImages = new MenuImage(this.components);

            // Menu icons are drawn at 24 by 24, matching the combo box ItemHeight of 24 used for
            // every entry.
            menuImages.IconSize = new System.Drawing.Size(24, 24);

            // The constructor reads the main window's shared instance, so the main window must
            // exist and have its mode set before this toolbar is created. SwitchMediaTab selects
            // the default output format of a media mode itself.
            switch (MainWindow.mainWindowCommonInstance.currentMediaMode)
            {
                case AdapterMediaMode.Video:
                    this.SwitchMediaTab(il_VideoOutputFormats);
                    break;
                case AdapterMediaMode.Audio:
                    this.SwitchMediaTab(il_AudioOutputFormats);
                    break;
                case AdapterMediaMode.Image:
                    this.SwitchMediaTab(il_ImageOutputFormats);
                    break;
                case AdapterMediaMode.Download:
                    // Download passes no image list; SwitchMediaTab never reads the list in the
                    // Download branch.
                    this.SwitchMediaTab(null);
                    break;
            }
        }
        #endregion

        #region Public Methods

        /* Method to disable("buttonize") the current selected media mode tab
         * on the MainToolbar.  Also toggle back the needed mode tabs to let the user
         * switch between all the valid media tabs. */
        private void DisableCurrentTabButton()
        {
            // Leaves the button for the current mode disabled and the other three enabled, so the
            // user cannot re-enter the active mode; a mode outside these four cases leaves all
            // four buttons as they were.
            switch (MainWindow.mainWindowCommonInstance.currentMediaMode)
            {
                case AdapterMediaMode.Video:
                    btn_Video.Enabled = false;
                    btn_Audio.Enabled = true;
                    btn_Image.Enabled = true;
                    btn_Download.Enabled = true;
                    break;

                case AdapterMediaMode.Audio:
                    btn_Video.Enabled = true;
                    btn_Audio.Enabled = false;
                    btn_Image.Enabled = true;
                    btn_Download.Enabled = true;
                    break;

                case AdapterMediaMode.Image:
                    btn_Video.Enabled = true;
                    btn_Audio.Enabled = true;
                    btn_Image.Enabled = false;
                    btn_Download.Enabled = true;
                    break;

                case AdapterMediaMode.Download:
                    btn_Video.Enabled = true;
                    btn_Audio.Enabled = true;
                    btn_Image.Enabled = true;
                    btn_Download.Enabled = false;
                    break;
            }
        }

        /*
         * Switches between media mode tabs
         *
         * Operation includes:
         * Disabling the current tab button
         * Saving the current tab state
         * Switching to the respective source list and output list
         * Generates the output format drop-down and shows default option
         */
        private void SwitchMediaTab(ImageList il)
        {

            // The combo is emptied first so SelectDefaultOutputFormat can add the one entry and
            // select index 0; in Download mode it stays empty.
            icbOutputFormat.Items.Clear();

            // The mode is saved as its integer value on every switch, including the one made by
            // the constructor.
            Settings.Default.lastActiveTab = (int)MainWindow.mainWindowCommonInstance.currentMediaMode;
            Settings.Default.Save();

            this.DisableCurrentTabButton();

            // Download mode turns off every source and conversion button and the format combo,
            // since that view has no source list.
            if (MainWindow.mainWindowCommonInstance.currentMediaMode == AdapterMediaMode.Download)
            {
                MainWindow.mainWindowCommonInstance.SwitchToDownloadView();
                this.btn_Add.Enabled = false;
                this.btn_Remove.Enabled = false;
                //disabling the output format list for download mode
                this.icbOutputFormat.Enabled = false;
                this.btn_StartStop.Enabled = false;
                this.btn_Pause.Enabled = false;
            }
            else
            {
                // Only a switch away from Download swaps the view back and re-enables Add and the
                // combo; moving between Video, Audio and Image keeps the media view in place.
                if (MainWindow.mainWindowCommonInstance.previousMediaMode == AdapterMediaMode.Download)
                {
                    MainWindow.mainWindowCommonInstance.SwitchToMediaView();
                    btn_Add.Enabled = true;
                    //re-enabling the up/down arrow for output format from download
                    this.icbOutputFormat.Enabled = true;
                }

                // The menu images must match the mode before the next dropdown builds its menu
                // from this list.
                menuImages.ImageList = il;
                // Puts the mode's current format in the combo and refreshes the output panels
                // before AddOutputPanels and the source list switch run.
                this.SelectDefaultOutputFormat();
                MainWindow.mainWindowCommonInstance.mediaViewController1.outputControllerPanel1.AddOutputPanels();
                // SwitchSourceLists returns the number of items in the newly shown list; Remove is
                // enabled only when it is above zero.
                int listCount =MainWindow.mainWindowCommonInstance.mediaViewController1.sourceFileController1.SwitchSourceLists();
                this.btn_Remove.Enabled = (listCount > 0);

                if (!MainWindow.mainWindowCommonInstance.convertingFiles)
                {
                    // With no conversion running, Start is enabled only if the newly shown list
                    // has at least one item.
                    this.btn_StartStop.Enabled = (listCount > 0);
                    this.btn_Add.Enabled = true; // Always allow adding sources (after restriction from conversion above)
                }
                else
                {
                    // During a conversion Start/Stop works only on the tab of the converting mode,
                    // where it acts as Stop, and Add and Remove stay locked there. Example:
                    // converting Video, then clicking Audio leaves Start/Stop disabled and Add
                    // enabled, so a second conversion cannot start from another tab.
                    this.btn_StartStop.Enabled = (MainWindow.mainWindowCommonInstance.convertingMediaMode == MainWindow.mainWindowCommonInstance.currentMediaMode);

                    if (MainWindow.mainWindowCommonInstance.convertingMediaMode == MainWindow.mainWindowCommonInstance.currentMediaMode)
                    {
                        this.btn_Add.Enabled = false;
                        this.btn_Remove.Enabled = false;
                    }
                    else
                    {
                        this.btn_Add.Enabled = true;
                    }
                }
            }
            // The preview panel is reset on every mode switch, Download included.
            MainWindow.mainWindowCommonInstance.mediaViewController1.outputPreviewPanel1.ResetPreviewToDefault();
        }

        #endregion

        #region Private Methods
        #region Click events for Mode Image Buttons

        private void btn_Video_Click(object sender, EventArgs e)
        {
            // The old mode must be recorded before the new one is set, because SwitchMediaTab
            // checks previousMediaMode against Download to decide whether to restore the media
            // view.
            MainWindow.mainWindowCommonInstance.previousMediaMode = MainWindow.mainWindowCommonInstance.currentMediaMode;
            MainWindow.mainWindowCommonInstance.currentMediaMode = AdapterMediaMode.Video;
            this.SwitchMediaTab(il_VideoOutputFormats);
        }
        private void btn_Audio_Click(object sender, EventArgs e)
        {
            MainWindow.mainWindowCommonInstance.previousMediaMode = MainWindow.mainWindowCommonInstance.currentMediaMode;
            MainWindow.mainWindowCommonInstance.currentMediaMode = AdapterMediaMode.Audio;
            this.SwitchMediaTab(il_AudioOutputFormats);
        }
        private void btn_Image_Click(object sender, EventArgs e)
        {
            MainWindow.mainWindowCommonInstance.previousMediaMode = MainWindow.mainWindowCommonInstance.currentMediaMode;
            MainWindow.mainWindowCommonInstance.currentMediaMode = AdapterMediaMode.Image;
            this.SwitchMediaTab(il_ImageOutputFormats);
        }
        private void btn_Download_Click(object sender, EventArgs e)
        {
            MainWindow.mainWindowCommonInstance.previousMediaMode = MainWindow.mainWindowCommonInstance.currentMediaMode;
            MainWindow.mainWindowCommonInstance.currentMediaMode = AdapterMediaMode.Download;
            this.SwitchMediaTab(null); //send null to flag that we are switching to download
        }
        #endregion

        /// <summary>
        /// Builds a new context menu on each dropdown and shows it over the combo in place of the
        /// native list. When the combo already has an entry, its text comes first with a check mark
        /// and a separator; that entry has no click handler, so choosing it changes nothing.
        /// </summary>
        private void PopulateOutputFormatImageComboBox()
        {
            ContextMenu cImageMenu = new ContextMenu();

            // A MenuItem whose text is a single dash is drawn as a separator line by WinForms.
            MenuItem separator = new MenuItem("-");

            string defaultFormatName = "";

            if (this.icbOutputFormat.Items.Count > 0)
            {
                MenuItem mi = new MenuItem(this.icbOutputFormat.Items[0].Text);
                mi.Checked = true;
                cImageMenu.MenuItems.Add(mi);
                cImageMenu.MenuItems.Add(separator);
            }

            switch (MainWindow.mainWindowCommonInstance.currentMediaMode)
            {
                case AdapterMediaMode.Video:
                    // Video formats are grouped: each format group becomes a submenu, stored by
                    // group name so formats can find their parent. A later group with the same
                    // name replaces the dictionary entry, but both submenus stay in the menu.
                    Dictionary<string, object> menuGroups = new Dictionary<string, object>();
                    foreach (FormatGroup fG in adapter.XMLConfigManager.xmlManager.formatGroups)
                    {
                        MenuItem vFormatMenu = new MenuItem(fG.desc);
                        vFormatMenu.Tag = fG;
                        cImageMenu.MenuItems.Add(vFormatMenu);

                        menuGroups[fG.name] = vFormatMenu;
                    }

                    foreach (VideoFormat vF in adapter.XMLConfigManager.xmlManager.videoFormats)
                    {
                        //add video formats to the group menus
                        MenuItem gMenu = new MenuItem(vF.name, OnMenuItemClick);
                        gMenu.Tag = vF;

                        MenuItem vFormatMenu = null;

                        // A format whose group name is not known goes under the group named
                        // "other"; if no such group exists, the dictionary indexer throws
                        // KeyNotFoundException.
                        if (!menuGroups.ContainsKey(vF.group)) {
                          vFormatMenu = (MenuItem)menuGroups["other"];
                        }
                        else
                        {
                             vFormatMenu = (MenuItem)menuGroups[vF.group];
                        }

                        // Formats with no icon file name use image 0; IndexOfKey returns -1 for a
                        // name that is not in the list, and that -1 is passed on as the key.
                        int imageIndex = 0;
                        if (vF.iconFileName != null)
                            imageIndex = il_VideoOutputFormats.Images.IndexOfKey(vF.iconFileName);


                        menuImages.SetMenuImage(gMenu, imageIndex.ToString());
                        gMenu.OwnerDraw = true;

                        vFormatMenu.MenuItems.Add(gMenu);
                    }
                    break;
                case AdapterMediaMode.Audio:

                    // Unlike Video, the Audio and Image cases also look up the saved default
                    // format by exact name (first match) and, if it is found, append it to the
                    // combo and select index 0. An empty setting or no match skips this step.
                    defaultFormatName = Settings.Default.defaultAudioFormat;

                    if (defaultFormatName.Length > 0)
                    {
                        AudioFormat vAudioFormat = null;

                        foreach (AudioFormat format in adapter.XMLConfigManager.xmlManager.audioFormats)
                        {
                            if (format.name == defaultFormatName)
                            {
                                vAudioFormat = format;
                                break;
                            }
                        }

                        if (vAudioFormat != null)
                        {
                            ImageComboBoxItem comboEntry = new ImageComboBoxItem();
                            comboEntry.Text = vAudioFormat.name;
                            comboEntry.Tag = vAudioFormat;
                            icbOutputFormat.ItemHeight = 24;
                            icbOutputFormat.Items.Add(comboEntry);
                            icbOutputFormat.DropDownStyle = ComboBoxStyle.DropDownList;
                            icbOutputFormat.SelectedIndex = 0;
                        }
                    }

                    // Audio formats are listed flat at the top level of the menu, without group
                    // submenus.
                    foreach (AudioFormat vF in adapter.XMLConfigManager.xmlManager.audioFormats) {

                        MenuItem gMenu = new MenuItem(vF.name, OnMenuItemClick);
                        gMenu.Tag = vF;

                        int imageIndex = 0;
                        if (vF.iconFileName != null)
                            imageIndex = il_AudioOutputFormats.Images.IndexOfKey(vF.iconFileName);

                        menuImages.SetMenuImage(gMenu, imageIndex.ToString());
                        gMenu.OwnerDraw = true;

                        cImageMenu.MenuItems.Add(gMenu);
                    }
                    break;
                case AdapterMediaMode.Image:

                    defaultFormatName = Settings.Default.defaultImageFormat;

                    if (defaultFormatName.Length > 0)
                    {
                        ImageFormat vImageFormat = null;

                        foreach (ImageFormat format in adapter.XMLConfigManager.xmlManager.imageFormats)
                        {
                            if (format.name == defaultFormatName)
                            {
                                vImageFormat = format;
                                break;
                            }
                        }

                        if (vImageFormat != null)
                        {
                            ImageComboBoxItem comboEntry = new ImageComboBoxItem();
                            comboEntry.Text = vImageFormat.name;
                            comboEntry.Tag = vImageFormat;
                            icbOutputFormat.ItemHeight = 24;
                            icbOutputFormat.Items.Add(comboEntry);
                            icbOutputFormat.DropDownStyle = ComboBoxStyle.DropDownList;
                            icbOutputFormat.SelectedIndex = 0;
                        }
                    }

                    // Image formats are also listed flat, in the order they appear in the
                    // configuration.
                    foreach (ImageFormat vF in adapter.XMLConfigManager.xmlManager.imageFormats) {

                        MenuItem gMenu = new MenuItem(vF.name, OnMenuItemClick);
                        gMenu.Tag = vF;

                        int imageIndex = 0;
                        if (vF.iconFileName != null)
                            imageIndex = il_ImageOutputFormats.Images.IndexOfKey(vF.iconFileName);

                        menuImages.SetMenuImage(gMenu, imageIndex.ToString());
                        gMenu.OwnerDraw = true;

                        cImageMenu.MenuItems.Add(gMenu);
                    }
                    break;
            }
            //position the context menu to overlay the combobox
            System.Drawing.Point pt = icbOutputFormat.Location;
            // The combo's Location is in its parent's coordinates; converting to screen and back
            // into this toolbar's coordinates puts the menu's corner on the combo's corner, and
            // the round trip leaves the point unchanged when the parent is this toolbar, as the
            // designer sets it.
            pt = icbOutputFormat.Parent.PointToScreen(pt);
            pt = this.PointToClient(pt);

            cImageMenu.Show(this, pt);
        }

        // Take the selected option and set it in the combobox
        private void OnMenuItemClick(object sender, EventArgs e)
        {
            // The native list is closed first so it does not stay open beside the combo once the
            // selection is replaced.
            SendMessage(icbOutputFormat.Handle.ToInt32(), CB_SHOWDROPDOWN, 0, IntPtr.Zero);

            MenuItem mi = (MenuItem)sender;
            ImageComboBoxItem it = new ImageComboBoxItem();

            ImageList il = null;

            // Only format items get this handler, and each has its format object in Tag, so the
            // cast does not see group submenus.
            currentMediaFormat = (MediaFormat)mi.Tag;

            switch (MainWindow.mainWindowCommonInstance.currentMediaMode)
            {
                case AdapterMediaMode.Video:
                    // The Video case does not set the combo item's Tag, unlike Audio and Image,
                    // and it is the only case that rebuilds the output panels with
                    // AddOutputPanels.
                    VideoState.videoState.currentVideoFormat = (VideoFormat)mi.Tag;
                    it.Text = VideoState.videoState.currentVideoFormat.name;
                    it.ImageIndex = il_VideoOutputFormats.Images.IndexOfKey(VideoState.videoState.currentVideoFormat.iconFileName);
                    il = il_VideoOutputFormats;
                    Settings.Default.defaultVideoFormat = VideoState.videoState.currentVideoFormat.name;
                    Settings.Default.Save();

                    MainWindow.mainWindowCommonInstance.mediaViewController1.outputControllerPanel1.AddOutputPanels();
                    break;

                case AdapterMediaMode.Audio:
                    AudioState.audioState.currentAudioFormat = (AudioFormat)mi.Tag;
                    it.Text = AudioState.audioState.currentAudioFormat.name;
                    it.Tag = AudioState.audioState.currentAudioFormat;
                    it.ImageIndex = il_AudioOutputFormats.Images.IndexOfKey(AudioState.audioState.currentAudioFormat.iconFileName);
                    il = il_AudioOutputFormats;
                    Settings.Default.defaultAudioFormat = AudioState.audioState.currentAudioFormat.name;
                    Settings.Default.Save();
                    break;

                case AdapterMediaMode.Image:
                    ImageState.imageState.currentImageFormat = (ImageFormat)mi.Tag;
                    it.Text = ImageState.imageState.currentImageFormat.name;
                    it.Tag = ImageState.imageState.currentImageFormat;
                    it.ImageIndex = il_ImageOutputFormats.Images.IndexOfKey(ImageState.imageState.currentImageFormat.iconFileName);
                    il = il_ImageOutputFormats;
                    Settings.Default.defaultImageFormat = ImageState.imageState.currentImageFormat.name;
                    Settings.Default.Save();
                    break;
            }

            // The combo always ends up holding exactly the chosen format at index 0, drawn from
            // the mode's image list; an icon name not in the list gives ImageIndex -1.
            icbOutputFormat.ItemHeight = 24;
            icbOutputFormat.Items.Clear();
            icbOutputFormat.ImageList = il;
            icbOutputFormat.Items.Add(it);
            icbOutputFormat.SelectedIndex = 0;
            // Output panels are refreshed only after the mode state and the combo both hold the
            // new format.
            UpdateOutputPanelsToFormat();

        }

        private void icbOutputFormat_DropDown(object sender, EventArgs e)
        {
            // The combo box exists for display only; each dropdown opens the custom menu instead.
            PopulateOutputFormatImageComboBox();
        }

        #region Adding and Removing and Conversion Buttons
        /// <summary>
        /// Opens a multi-select file dialog filtered for the current mode. Each chosen path is
        /// trimmed and added only if the file exists and passes the mode's validity check; any
        /// failures are reported together in one message box. Cancelling the dialog adds nothing
        /// and shows no message.
        /// </summary>
        private void btn_Add_Click(object sender, EventArgs e)
        {
            ArrayList invalidFiles = new ArrayList();

            string theFile = "";

            openFileDialog1.InitialDirectory = this.GetInitialDirectory();
            openFileDialog1.Multiselect = true;
            openFileDialog1.FileName = "";

            switch (MainWindow.mainWindowCommonInstance.currentMediaMode)
            {
                case AdapterMediaMode.Video:
                    openFileDialog1.Title = "Add Videos to Source List";
                    openFileDialog1.Filter = "Video Files|*.mp4;*.m4v;*.avi;*.flv;*.mpg;*.mov;*.wmv;*.3gp;*.mkv;*.vob;*.ogg;*.webm|All Files|*.*";
                    break;
                case AdapterMediaMode.Audio:
                    openFileDialog1.Title = "Add Audio Files to Source List";
                    openFileDialog1.Filter = "Audio Files|*.m4a;*.mp3;*.wav;*.wma;*.aac;*.flac;*.ogg;*.ac3;*.mka|All Files|*.*";
                    break;
                case AdapterMediaMode.Image:
                    openFileDialog1.Title = "Add Images to Source List";
                    openFileDialog1.Filter = "Image Files|*.bmp;*.gif;*.jpg;*.jpeg;*.png;*.tif;*.tiff|All Files|*.*";
                    break;
                // In any other mode the dialog keeps the title and filter from its last use.
                default:
                    break;
            }


            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                foreach (string chosenFile in openFileDialog1.FileNames)
                {
                    theFile = chosenFile.Trim();

                    if (File.Exists(theFile) && adapter.Utilities.ensureMediaFileValidity(MainWindow.mainWindowCommonInstance.currentMediaMode, theFile))
                    {
                        MainWindow.mainWindowCommonInstance.mediaViewController1.sourceFileController1.AddFileToSourceList(theFile);
                    }
                    else
                    {
                        invalidFiles.Add(theFile);
                    }
                }
            }

            if (invalidFiles.Count > 0)
            {
                // Example: two rejected files give the header "Unable to add 2 file(s): " followed
                // by each path on its own line, with a blank line after the header.
                string offenders = "Unable to add " + invalidFiles.Count.ToString() + " file(s): \n";
                foreach (string invalidFile in invalidFiles)
                {
                    offenders = offenders + "\n" + invalidFile;
                }
                MessageBox.Show(offenders);
            }
        }

        /// <summary>
        /// Uses the saved source directory for the current mode, or the user's Personal (Documents)
        /// folder when that setting is empty or the mode has no directory setting, as with
        /// Download.
        /// </summary>
        private string GetInitialDirectory()
        {
            string initialDirectory = "";

            switch (MainWindow.mainWindowCommonInstance.currentMediaMode)
            {
                case AdapterMediaMode.Video:
                    initialDirectory = Settings.Default.defaultVideoSourceDirectory;
                    break;
                case AdapterMediaMode.Audio:
                    initialDirectory = Settings.Default.defaultAudioSourceDirectory;
                    break;
                case AdapterMediaMode.Image:
                    initialDirectory = Settings.Default.defaultImageSourceDirectory;
                    break;
            }

            if (initialDirectory.Equals(""))
            {
                initialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            }
            return initialDirectory;
        }

        private void btn_Remove_Click(object sender, EventArgs e)
        {
            // The source file controller decides which files are removed.
            MainWindow.mainWindowCommonInstance.mediaViewController1.sourceFileController1.RemoveFilesFromSourceList();
        }
        #endregion

        /// <summary>
        /// Expects the combo to have been emptied by SwitchMediaTab and the mode's state object to
        /// hold a current format. It adds that format as the only entry, selects it, and then
        /// refreshes the output panels.
        /// </summary>
        private void SelectDefaultOutputFormat()
        {
            ImageComboBoxItem it = new ImageComboBoxItem();
            switch (MainWindow.mainWindowCommonInstance.currentMediaMode)
            {
                case AdapterMediaMode.Video:
                    icbOutputFormat.ImageList = il_VideoOutputFormats;
                    it.Text = VideoState.videoState.currentVideoFormat.name;
                    it.ImageIndex = il_VideoOutputFormats.Images.IndexOfKey(VideoState.videoState.currentVideoFormat.iconFileName);
                    it.Tag = VideoState.videoState.currentVideoFormat;
                    break;
                case AdapterMediaMode.Audio:
                    icbOutputFormat.ImageList = il_AudioOutputFormats;
                    it.Text = AudioState.audioState.currentAudioFormat.name;
                    it.ImageIndex = il_AudioOutputFormats.Images.IndexOfKey(AudioState.audioState.currentAudioFormat.iconFileName);
                    it.Tag = AudioState.audioState.currentAudioFormat;
                    break;
                case AdapterMediaMode.Image:
                    icbOutputFormat.ImageList = il_ImageOutputFormats;
                    it.Text = ImageState.imageState.currentImageFormat.name;
                    it.ImageIndex = il_ImageOutputFormats.Images.IndexOfKey(ImageState.imageState.currentImageFormat.iconFileName);
                    it.Tag = ImageState.imageState.currentImageFormat;
                    break;
            }
            icbOutputFormat.ItemHeight = 24;
            icbOutputFormat.Items.Add(it);
            icbOutputFormat.DropDownStyle = ComboBoxStyle.DropDownList;
            icbOutputFormat.SelectedIndex = 0;

            // The format comes from the item's Tag, which each mode case sets to the state's
            // current format.
            this.currentMediaFormat = (MediaFormat)it.Tag;
            UpdateOutputPanelsToFormat();
        }

        /// <summary>
        /// Refreshes the current mode's output panels for the selected format. Video formats in the
        /// "audio_only" group skip the video and resolution panels, and Image mode only updates its
        /// output path.
        /// </summary>
        private void UpdateOutputPanelsToFormat()
        {
            Output_Controls.OutputControllerPanel outputControllerPanel = MainWindow.mainWindowCommonInstance.mediaViewController1.outputControllerPanel1;

            switch (MainWindow.mainWindowCommonInstance.currentMediaMode)
            {
                case AdapterMediaMode.Video:

                    outputControllerPanel.video__DirectoryPanel.SetOutputFilePath();
                    outputControllerPanel.video__AudioSettingsPanel.PopulateAudioSettings();
                    if (!VideoState.videoState.currentVideoFormat.group.Equals("audio_only"))
                    {
                        outputControllerPanel.video__VideoSettingsPanel.PopulateVideoSettings();
                        outputControllerPanel.video__ResolutionSettingsPanel.PopulateResolution();
                    }

                    break;
                case AdapterMediaMode.Audio:
                    outputControllerPanel.audio__DirectoryPanel.SetOutputFilePath();
                    outputControllerPanel.audio__AudioSettingsPanel.PopulateAudioSettings();
                    break;
                case AdapterMediaMode.Image:
                    outputControllerPanel.image__DirectoryPanel.SetOutputFilePath();
                    break;
                default:
                    break;
            }
        }

        private void btn_StartStop_Click(object sender, EventArgs e)
        {
            // When stopping, the flag is cleared before the buttons are reset; Add and Remove are
            // not re-enabled here.
            if (MainWindow.mainWindowCommonInstance.convertingFiles)
            {
                MainWindow.mainWindowCommonInstance.convertingFiles = false;
                this.ResetStartPause();
                stopButtonPressed = true;
            }
            else
            {
                // A conversion starts only when the source controller reports items ready. The
                // converting mode is recorded before files are prepared because SwitchMediaTab
                // uses it to lock this tab and disable Start on the other tabs.
                if (MainWindow.mainWindowCommonInstance.mediaViewController1.sourceFileController1.sourceItemsReady)
                {
                    conversionPauseState = ConversionPauseState.Conversion_ResumedOrRunning;
                    MainWindow.mainWindowCommonInstance.convertingFiles = true;
                    MainWindow.mainWindowCommonInstance.convertingMediaMode = MainWindow.mainWindowCommonInstance.currentMediaMode;
                    MainWindow.mainWindowCommonInstance.mediaViewController1.sourceFileController1.prepareFilesToConvert();
                    this.btn_Add.Enabled = false;
                    this.btn_Remove.Enabled = false;
                    this.btn_StartStop.Image = Resources.toolbarIcon_Stop32;
                    this.btn_StartStop.Text = "Stop";
                    this.btn_Pause.Enabled = true;
                }
                else
                {
                    MessageBox.Show("No source files are selected for conversion.");
                }
            }
        }

        /// <summary>
        /// Resets only the Start/Stop image and text and disables Pause; the pause state itself is
        /// reset when the next conversion starts.
        /// </summary>
        internal void ResetStartPause()
        {
            this.btn_StartStop.Image = Resources.toolbarIcon_Start32;
            this.btn_StartStop.Text = "Start";
            this.btn_Pause.Enabled = false;
        }

        /// <summary>
        /// Toggles between paused and running and relabels the button, so the same button pauses
        /// and resumes the source controller's conversions.
        /// </summary>
        private void btn_Pause_Click(object sender, EventArgs e)
        {
            if (conversionPauseState == ConversionPauseState.Conversion_ResumedOrRunning)
            {
                conversionPauseState = ConversionPauseState.Conversion_Paused;
                this.btn_Pause.Text = "Resume";
                MainWindow.mainWindowCommonInstance.mediaViewController1.sourceFileController1.pauseConversions();
            }
            else
            {
                conversionPauseState = ConversionPauseState.Conversion_ResumedOrRunning;
                this.btn_Pause.Text = "Pause";
                MainWindow.mainWindowCommonInstance.mediaViewController1.sourceFileController1.resumeConversions();
            }
        }
        #endregion

        #region Internal helper methods for toolbar buttons
        /// <summary>
        /// Lets other classes set a button's Enabled state by its field name as a string; names
        /// other than these three are ignored.
        /// </summary>
        internal void ToggleToolbarButton(bool enabled, string buttonName)
        {
            switch (buttonName)
            {
                case "btn_Add":
                    this.btn_Add.Enabled = enabled;
                    break;
                case "btn_Remove":
                    this.btn_Remove.Enabled = enabled;
                    break;
                case "btn_StartStop":
                    this.btn_StartStop.Enabled = enabled;
                    break;
                default:
                    break;
            }


        }
        #endregion
    }
}
