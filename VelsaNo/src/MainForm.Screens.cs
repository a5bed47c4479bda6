/*
 * Builds and runs the main settings window. The constructor finds the program and data folders,
 * loads a native string module and an XML configuration, and creates the controls. All visible
 * text comes from that module through LoadStringW into two unmanaged character buffers, so every
 * text read shares hString, lpstrText and lpstrError. The Init methods fill a page and show its
 * panel, and the ElementsLocationArrange methods stack each panel's controls from the top. The
 * handlers cover closing, dragging the window by any page, hover colours and the security toggle,
 * and bClosing, set on closing, stops ShowInternalError from opening further dialogs.
 */
using System;
using System.Drawing;
using System.IO;
using System.Resources;
using System.Windows.Forms;
using System.Xml;
using IntelModelsControllerLib;

namespace VelsaNo
{
    public unsafe partial class MainForm
    {
        /// <summary>
        /// Shared by every MainForm instance; it stays null until LoadStringModule succeeds, so
        /// each later call reuses the first handle it loaded.
        /// </summary>
        private static unsafe HINSTANCE__* s_stringModule;

        /// <summary>
        /// The order matters: folders, the string module and the text buffers are set up before the
        /// configuration loads and before the controls are created, sized and filled with text.
        /// </summary>
        public unsafe MainForm()
        {
            // Published first so that code reaching the form through this field during
            // construction finds it.
            _mainform = this;
            string programDir = ProgramDir();
            // hString must be set before any LoadText or LoadStringW call, because those calls
            // read their strings from it.
            hString = LoadStringModule();
            // LoadStringW counts in UTF-16 chars, so 600 bytes hold the 300 chars that the text
            // calls allow, and the 300 bytes of lpstrError hold the 150 chars used for error
            // titles.
            lpstrText = (char*)Module1.operator_new(600ul);
            lpstrError = (char*)Module1.operator_new(300ul);
            // The trailing separator lets file names be appended by plain concatenation, as in
            // sDataDir + "WoVconfig.xml" below.
            sDataDir = Path.Combine(programDir, "data") + Path.DirectorySeparatorChar;
            // This save folder lives under the machine-wide application data folder, not the
            // program folder, and it also ends in a separator for concatenation.
            programDataSaveDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                "Intel", "Intel(R) Wake on Voice Setup", "save") + Path.DirectorySeparatorChar;
            xmlWoVconfig = new XmlDocument();
            // XmlDocument.Load throws if the file is missing or malformed, and that exception
            // leaves the constructor, so no window is created.
            xmlWoVconfig.Load(sDataDir + "WoVconfig.xml");
            imageResources = new ResourceManager("VelsaNo.Images", typeof(MainForm).Assembly);

            // The Designer controls must exist before InitializeManualComponents and
            // InitializeTextAndButtonSize work on them.
            InitializeComponent();
            InitializeManualComponents();
            modelsController = new ModelsController();
            InitializeTextAndButtonSize();
        }

        // The program's folder (its CodeBase, which stays put when the assembly is shadow-copied)
        private static string ProgramDir()
        {
            // CodeBase is a file URI; Uri.LocalPath turns it into a local path, and
            // GetDirectoryName drops the assembly's file name.
            return Path.GetDirectoryName(new Uri(typeof(MainForm).Assembly.CodeBase).LocalPath);
        }

        /// <summary>The UI string module (a plain string table beside the program), loaded once.</summary>
        internal static unsafe HINSTANCE__* LoadStringModule()
        {
            // A failed load leaves the field null, so the next call tries again instead of caching
            // the failure.
            if (s_stringModule == null)
            {
                string programDir = ProgramDir();
                // LOAD_LIBRARY_AS_DATAFILE maps the file for resource reading only and runs none
                // of its code, which is enough for LoadStringW to read the string table.
                s_stringModule = Module1.LoadLibraryExW(Path.Combine(programDir, "UIStrings.txt"), null, Module1.LOAD_LIBRARY_AS_DATAFILE);
            }
            return s_stringModule;
        }

        /// <summary>
        /// Each call overwrites lpstrText, so the text is copied into a managed string at once, and
        /// a string read earlier is not changed by later calls.
        /// </summary>
        private unsafe string LoadText(Resource_properties id)
        {
            // 300 is the buffer size in chars, terminator included, so longer strings are cut to
            // 299 chars.
            Module1.LoadStringW(hString, (uint)id, lpstrText, 300);
            // new string(char*) reads up to the first null char, which LoadStringW writes after
            // the text.
            return new string(lpstrText);
        }

        /// <summary>
        /// The exception is always logged; the dialog, the restart request and Close happen only
        /// while the form is not already closing.
        /// </summary>
        private unsafe void ShowInternalError(string where, Exception ex)
        {
            IntelEventLogger.Instance.LogException(where + " Inner message: " + ex.ToString());
            // FormClosing sets bClosing, so an error raised during shutdown is logged only and
            // does not open a dialog or call Close again.
            if (!bClosing)
            {
                Module1.LoadStringW(hString, (uint)Resource_properties.IDS_INTERNAL_ERROR2, lpstrText, 300);
                sErrorMsg = new string(lpstrText);
                // lpstrError is used for the title because lpstrText already holds the message,
                // and 150 chars fit its 300 bytes.
                Module1.LoadStringW(hString, (uint)Resource_properties.IDS_TITLE_ERROR, lpstrError, 150);
                MessageBox.Show(sErrorMsg, new string(lpstrError), MessageBoxButtons.OK, MessageBoxIcon.Error);
                // The restart mode is set before Close so that code running as the form closes
                // sees which component to restart.
                iRestart = (int)restart_mode_.kRestartVRComponent;
                Close();
            }
        }

        // MAIN MENU, SECURITY AND WOV ENABLE PAGES

        private void InitMainPage()
        {
            try
            {
                GetOldestUsedMicrophoneName();
                // The key phrases are fetched only when m_microphoneName is non-empty after the
                // call above; otherwise users stays null and the label shows the none text.
                string[] users = String.IsNullOrEmpty(m_microphoneName) ? null : modelsController.GetKeyPhrasesList();
                // For users {"A", "B"} the label reads the title text, four spaces, then "A, B"; a
                // null or empty list shows the IDS_NONE text instead.
                mainmenuCurrentLabel.Text = LoadText(Resource_properties.IDS_CURRENTUSERTITLE) + "    " +
                    (users == null || users.Length == 0 ? LoadText(Resource_properties.IDS_NONE) : String.Join(", ", users));
                mainmenuCurrentLabel.Show();
                recordButton.Show();
                securityButton.Show();
                defaultPhraseButton.Show();
                deleteButton.Show();
                wovMasterEnableButton.Show();
                mainmenuExitButton.Enabled = true;
                mainmenuExitButton.Show();
                // Checking userPanel alone stands for the whole set, since the six panels are
                // always added together, and the check keeps a second call from adding them twice.
                if (!Controls.Contains(userPanel))
                {
                    // The disabled state left only the main menu in the window
                    Controls.AddRange(new Control[] { userPanel, privacyPanel, recordPanel, securityPanel, wovMasterEnablePanel, deletePanel });
                }
                mainmenuPanel.Show();
            }
            catch (Exception ex)
            {
                // Any failure while building the page reaches ShowInternalError, which closes the
                // window when it is not already closing.
                ShowInternalError("Failed to initialize the main menu!", ex);
            }
        }

        private void InitSecurityPage()
        {
            // A test left running from an earlier visit is turned off, and then marked stopped,
            // before the page is shown again.
            if (securityTryButton.Checked)
            {
                securityTryButton.Checked = false;
            }
            MarkTestAsStopped();
            // The handlers are called directly so that the page reflects the toggle's and slider's
            // current values before the panel appears.
            securityEnableButton_CheckedChanged(this, EventArgs.Empty);
            securitySensitivityTrackBar_ValueChanged(this, EventArgs.Empty);
            securityEnableButton_MouseLeave(this, EventArgs.Empty);
            securityPanel.Show();
        }

        private void InitWoVEnablePage()
        {
            bool masterEnable, useStartupScript;
            // A zero result means the query worked; on failure the fields keep the values from an
            // earlier read.
            if (Module1.WSGetWovEnable(out masterEnable, out useStartupScript) == 0u)
            {
                bWovWasEnabled = masterEnable ? 1 : 0;
                bSpeechMasterYes = useStartupScript;
            }
            // The toggle follows bWovWasEnabled, so after a failed query it shows the last known
            // state, and calling the Click handler makes the rest of the page match it.
            wovMasterEnableServiceButton.Checked = bWovWasEnabled != 0;
            wovMasterEnableServiceButton_Click(this, EventArgs.Empty);
            wovMasterEnableServiceButton_MouseLeave(this, EventArgs.Empty);
            wovMasterEnablePanel.Show();
        }

        // PANEL LAYOUT: the elements are stacked from the top, iSpace apart, the buttons last

        private int Below(Control c, float gap)
        {
            // Returns the y just below the bottom edge of c plus gap, truncated to int. With Y 20,
            // Height 30 and a gap of iSpace / 3 with iSpace 15, it returns 55.
            return (int)(c.Location.Y + c.Height + gap);
        }

        private int RightAligned(Control c)
        {
            // Uses the form's width and leaves iSpace as the right margin. With Width 500, c.Width
            // 100 and iSpace 20, the control starts at x 380.
            return (int)(Width - c.Width - iSpace);
        }

        /// <summary>
        /// Each line places a control from the position and size of the one above it, so the lines
        /// must keep this order; a moved line would read a stale position.
        /// </summary>
        private void mainmenuPanelElementsLocationArrange()
        {
            mainmenutitleLabel.Location = new Point((int)iSpace, (int)iSpace);
            mainmenupaneltitleLabel.Location = new Point((int)iSpace, Below(mainmenutitleLabel, iSpace / 3));
            mainmenuMainLabel.Location = new Point((int)iSpace, Below(mainmenupaneltitleLabel, iSpace));
            mainmenuCurrentLabel.Location = new Point((int)iSpace, Below(mainmenuMainLabel, iSpace));
            mainmenuCurrentLabel.Width = mainmenuMainLabel.Width; // room for the users' names
            recordButton.Location = new Point((int)iSpace, Below(mainmenuCurrentLabel, iSpace));
            securityButton.Location = new Point((int)iSpace, Below(recordButton, iSpace / 3));
            defaultPhraseButton.Location = new Point((int)iSpace, Below(securityButton, iSpace / 3));
            deleteButton.Location = new Point((int)iSpace, Below(defaultPhraseButton, iSpace / 3));
            wovMasterEnableButton.Location = new Point((int)iSpace, Below(deleteButton, iSpace / 3));
            mainmenuExitButton.Location = new Point((int)iSpace, Below(wovMasterEnableButton, iSpace));
        }

        private void userPanelElementsLocationArrange()
        {
            usertitleLabel.Location = new Point((int)iSpace, (int)iSpace);
            userEditButton.Location = new Point(RightAligned(userEditButton), (int)iSpace);
            userpaneltitleLabel.Location = new Point((int)iSpace, Below(usertitleLabel, iSpace / 3));
            userMainLabel.Location = new Point((int)iSpace, Below(userpaneltitleLabel, iSpace));
            user1Button.Location = new Point((int)iSpace, Below(userMainLabel, iSpace));
            user2Button.Location = new Point((int)iSpace, Below(user1Button, iSpace / 3));
            user3Button.Location = new Point((int)iSpace, Below(user2Button, iSpace / 3));
            user4Button.Location = new Point((int)iSpace, Below(user3Button, iSpace / 3));
            user5Button.Location = new Point((int)iSpace, Below(user4Button, iSpace / 3));
            userBackButton.Location = new Point((int)iSpace, Below(user5Button, iSpace));
            // The Next button shares the Back button's row, and its x comes from the right edge
            // instead of the left.
            userNextButton.Location = new Point(RightAligned(userNextButton), userBackButton.Location.Y);
        }

        /// <summary>
        /// The three result panels share one spot, and everything below them is placed under the
        /// tallest of the three so that none of them overlaps the controls that follow.
        /// </summary>
        private void recordPanelElementsLocationArrange()
        {
            recordtitleLabel.Location = new Point((int)iSpace, (int)iSpace);
            recordHelpButton.Location = new Point(RightAligned(recordHelpButton), (int)iSpace);
            recordpaneltitleLabel.Location = new Point((int)iSpace, Below(recordtitleLabel, iSpace / 3));
            recordSubheadingLabel.Location = new Point((int)iSpace, Below(recordpaneltitleLabel, iSpace));
            recordMainLabel.Location = new Point((int)iSpace, Below(recordSubheadingLabel, iSpace / 3));
            recordAskLabel.Location = new Point((int)iSpace, Below(recordMainLabel, iSpace / 3));
            recordAskLabel.Width = recordMainLabel.Width; // the whole request on one line
            record1Button.Location = new Point((int)iSpace, Below(recordAskLabel, iSpace));
            record2Button.Location = new Point((int)iSpace, Below(record1Button, iSpace / 3));
            record3Button.Location = new Point((int)iSpace, Below(record2Button, iSpace / 3));
            int hearX = (int)(record1Button.Location.X + record1Button.Width + iSpace / 3);
            // Each play button is centred on its record button: with heights 40 and 30 it sits 5
            // pixels below the record button's top, using integer division.
            recordHear1Button.Location = new Point(hearX, record1Button.Location.Y + (record1Button.Height - recordHear1Button.Height) / 2);
            recordHear2Button.Location = new Point(hearX, record2Button.Location.Y + (record2Button.Height - recordHear2Button.Height) / 2);
            recordHear3Button.Location = new Point(hearX, record3Button.Location.Y + (record3Button.Height - recordHear3Button.Height) / 2);
            recordVolumePictureBox.Location = new Point((int)iSpace, Below(record3Button, iSpace / 2));
            int levelY = Below(recordVolumePictureBox, 0);
            recordQuietLabel.Location = new Point((int)iSpace, levelY);
            // Quiet sits at the left edge of the volume picture, Enough is centred under it, and
            // Loud is flush with its right edge, all on one row.
            recordEnoughLabel.Location = new Point((int)(iSpace + (recordVolumePictureBox.Width - recordEnoughLabel.Width) / 2), levelY);
            recordLoudLabel.Location = new Point((int)(iSpace + recordVolumePictureBox.Width - recordLoudLabel.Width), levelY);
            Point resultLocation = new Point((int)iSpace, Below(recordQuietLabel, iSpace / 2));
            recordWarningPanel.Location = resultLocation;
            recordPhraseAcceptedPanel.Location = resultLocation;
            recordPhraseRejectedPanel.Location = resultLocation;
            // Math.Max picks the tallest result panel, so the expert settings button clears
            // whichever panel is shown.
            int resultHeight = Math.Max(recordWarningPanel.Height, Math.Max(recordPhraseAcceptedPanel.Height, recordPhraseRejectedPanel.Height));
            recordExpertSettingsButton.Location = new Point((int)iSpace, (int)(resultLocation.Y + resultHeight + iSpace / 2));
            recordExpertSettingsPanel.Location = new Point((int)iSpace, Below(recordExpertSettingsButton, 0));
            recordCancelButton.Location = new Point((int)iSpace, Below(recordExpertSettingsPanel, iSpace));
            recordNextButton.Location = new Point(RightAligned(recordNextButton), recordCancelButton.Location.Y);
        }

        /// <summary>
        /// The toggle and its yes/no label sit on the subheading's row, and the text below starts
        /// under whichever of the two is lower.
        /// </summary>
        private void securityPanelElementsLocationArrange()
        {
            securitytitleLabel.Location = new Point((int)iSpace, (int)iSpace);
            securitypaneltitleLabel.Location = new Point((int)iSpace, Below(securitytitleLabel, iSpace / 3));
            securitySubheading1Label.Location = new Point((int)iSpace, Below(securitypaneltitleLabel, iSpace));
            securityEnableButton.Location = new Point(RightAligned(securityEnableButton), securitySubheading1Label.Location.Y);
            securityyesnoLabel.Location = new Point((int)(securityEnableButton.Location.X - securityyesnoLabel.Width - iSpace / 3),
                securityEnableButton.Location.Y + (securityEnableButton.Height - securityyesnoLabel.Height) / 2);
            // Math.Max keeps this label below both the subheading and the toggle, whichever
            // reaches lower.
            securityMain1Label.Location = new Point((int)iSpace, Math.Max(Below(securitySubheading1Label, iSpace / 3), Below(securityEnableButton, iSpace / 3)));
            securitySensitivityPanel.Location = new Point((int)iSpace, Below(securityMain1Label, iSpace / 2));
            // These coordinates are relative to securitySensitivityPanel, which holds these
            // controls, so they start at 0 and not at iSpace.
            securitySensitivityLabel.Location = new Point(0, 0);
            securitySensitivityTrackBar.Location = new Point(0, Below(securitySensitivityLabel, iSpace / 3));
            securityEasierSecureLabel.Location = new Point(0, Below(securitySensitivityTrackBar, 0));
            securityMoreSecureLabel.Location = new Point(securitySensitivityTrackBar.Location.X + securitySensitivityTrackBar.Width - securityMoreSecureLabel.Width,
                securityEasierSecureLabel.Location.Y);
            securitySubheading2Label.Location = new Point((int)iSpace, Below(securitySensitivityPanel, iSpace / 2));
            securityMain2Label.Location = new Point((int)iSpace, Below(securitySubheading2Label, iSpace / 3));
            securityTryButton.Location = new Point((int)iSpace, Below(securityMain2Label, iSpace / 2));
            int volumeX = (int)(securityTryButton.Location.X + securityTryButton.Width + iSpace / 3);
            securityVolumePictureBox.Location = new Point(volumeX, securityTryButton.Location.Y);
            int levelY = Below(securityVolumePictureBox, 0);
            securityQuietLabel.Location = new Point(volumeX, levelY);
            securityEnoughLabel.Location = new Point(volumeX + (securityVolumePictureBox.Width - securityEnoughLabel.Width) / 2, levelY);
            securityLoudLabel.Location = new Point(volumeX + securityVolumePictureBox.Width - securityLoudLabel.Width, levelY);
            securityLoudLabel.Height = securityQuietLabel.Height; // the Designer's height is 0
            // The speak, success and failed labels share this one row, which lies below both the
            // try button and the level labels.
            int resultY = Math.Max(Below(securityTryButton, iSpace / 3), Below(securityQuietLabel, iSpace / 3));
            securitySpeakLabel.Location = new Point((int)iSpace, resultY);
            securityTestSuccessLabel.Location = new Point((int)iSpace, resultY);
            securityTestFailedLabel.Location = new Point((int)iSpace, resultY);
            // Any of the three result labels would do here, since all of them share the same y.
            securityBackButton.Location = new Point((int)iSpace, Below(securityTestFailedLabel, iSpace));
            securitySaveButton.Location = new Point(RightAligned(securitySaveButton), securityBackButton.Location.Y);
        }

        /// <summary>
        /// Each toggle row starts below whichever of the text above it and the toggle above it ends
        /// lower.
        /// </summary>
        private void wovMasterEnablePanelElementsLocationArrange()
        {
            wovMasterEnabletitleLabel.Location = new Point((int)iSpace, (int)iSpace);
            wovMasterEnablepaneltitleLabel.Location = new Point((int)iSpace, Below(wovMasterEnabletitleLabel, iSpace / 3));
            wovMasterEnableMain1Label.Location = new Point((int)iSpace, Below(wovMasterEnablepaneltitleLabel, iSpace));
            wovMasterEnableServiceButton.Location = new Point(RightAligned(wovMasterEnableServiceButton), wovMasterEnableMain1Label.Location.Y);
            wovMasterEnableyesno1Label.Location = new Point((int)(wovMasterEnableServiceButton.Location.X - wovMasterEnableyesno1Label.Width - iSpace / 3),
                wovMasterEnableServiceButton.Location.Y + (wovMasterEnableServiceButton.Height - wovMasterEnableyesno1Label.Height) / 2);
            // Math.Max keeps the second row clear of both the first text and the first toggle.
            wovMasterEnableMain2Label.Location = new Point((int)iSpace, Math.Max(Below(wovMasterEnableMain1Label, iSpace), Below(wovMasterEnableServiceButton, iSpace)));
            wovMasterEnableScriptButton.Location = new Point(RightAligned(wovMasterEnableScriptButton), wovMasterEnableMain2Label.Location.Y);
            wovMasterEnableyesno2Label.Location = new Point((int)(wovMasterEnableScriptButton.Location.X - wovMasterEnableyesno2Label.Width - iSpace / 3),
                wovMasterEnableScriptButton.Location.Y + (wovMasterEnableScriptButton.Height - wovMasterEnableyesno2Label.Height) / 2);
            wovMasterEnableSubheadingLabel.Location = new Point((int)iSpace, Math.Max(Below(wovMasterEnableMain2Label, iSpace), Below(wovMasterEnableScriptButton, iSpace)));
            wovMasterEnableBackButton.Location = new Point((int)iSpace, Below(wovMasterEnableSubheadingLabel, iSpace));
            wovMasterEnableSaveButton.Location = new Point(RightAligned(wovMasterEnableSaveButton), wovMasterEnableBackButton.Location.Y);
        }

        /// <summary>
        /// This panel has one text, a microphone list and a row with two buttons.
        /// </summary>
        private void deletePanelElementsLocationArrange()
        {
            deletetitleLabel.Location = new Point((int)iSpace, (int)iSpace);
            deleteHelpButton.Location = new Point(RightAligned(deleteHelpButton), (int)iSpace);
            deletepaneltitleLabel.Location = new Point((int)iSpace, Below(deletetitleLabel, iSpace / 3));
            deleteMainLabel.Location = new Point((int)iSpace, Below(deletepaneltitleLabel, iSpace));
            // The width comes from the main menu's label, so both pages wrap their text at the
            // same width.
            deleteMainLabel.Width = mainmenuMainLabel.Width; // the whole text on one line
            deleteMicrophoneSelectComboBox.Location = new Point((int)iSpace, Below(deleteMainLabel, iSpace));
            deleteCancelButton.Location = new Point((int)iSpace, Below(deleteMicrophoneSelectComboBox, iSpace));
            deleteProfileButton.Location = new Point(RightAligned(deleteProfileButton), deleteCancelButton.Location.Y);
        }

        private void privacyPanelElementsLocationArrange()
        {
            privacytitleLabel.Location = new Point((int)iSpace, (int)iSpace);
            privacypaneltitleLabel.Location = new Point((int)iSpace, Below(privacytitleLabel, iSpace / 3));
            privacyMainLabel.Location = new Point((int)iSpace, Below(privacypaneltitleLabel, iSpace));
            privacyAgreementPanel.Location = new Point((int)iSpace, Below(privacyMainLabel, iSpace));
            // The label is placed inside the agreement panel, two thirds of iSpace from its
            // corner.
            privacyAgreementLabel.Location = new Point((int)(iSpace * 2 / 3), (int)(iSpace * 2 / 3));
            privacyDisagreeButton.Location = new Point((int)iSpace, Below(privacyAgreementPanel, iSpace));
            privacyAgreeButton.Location = new Point(RightAligned(privacyAgreeButton), privacyDisagreeButton.Location.Y);
        }

        // HANDLERS THE DESIGNER WIRES

        private void exitButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void privacyDisagreeButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// The flags are set before the event is signalled, so any code woken by killEvent already
        /// sees that the form is closing and that the threads should stop.
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            bClosing = true;
            mainThreadOn = false;
            stop_stream_ = true;
            // SetEvent signals killEvent so that anything waiting on it wakes up.
            Module1.SetEvent(killEvent);
        }

        // Dragging any page moves the window (same scheme as the dialogs)
        private void StartDrag(Control panel, MouseEventArgs e)
        {
            // The press point is kept in the panel's own coordinates, and each move shifts the
            // window by how far the mouse has moved from that point.
            iMouseX = e.Location.X;
            iMouseY = e.Location.Y;
            panel.MouseMove += new MouseEventHandler(panel_MouseMove);
        }

        private void panel_MouseMove(object sender, MouseEventArgs e)
        {
            // Moving the window carries the panel with it, so the next event is again measured
            // from the stored press point and the window follows the mouse.
            Location = new Point(Location.X + e.Location.X - iMouseX, Location.Y + e.Location.Y - iMouseY);
        }

        private void EndDrag(Control panel)
        {
            // Removing a new delegate works because delegates with the same target and method are
            // equal, which detaches the handler added in StartDrag.
            panel.MouseMove -= new MouseEventHandler(panel_MouseMove);
        }

        /// <summary>
        /// Each page's MouseDown and MouseUp pair starts and ends the drag for that panel only.
        /// </summary>
        private void mainmenuPanel_MouseDown(object sender, MouseEventArgs e) { StartDrag(mainmenuPanel, e); }
        private void mainmenuPanel_MouseUp(object sender, MouseEventArgs e) { EndDrag(mainmenuPanel); }
        private void userPanel_MouseDown(object sender, MouseEventArgs e) { StartDrag(userPanel, e); }
        private void userPanel_MouseUp(object sender, MouseEventArgs e) { EndDrag(userPanel); }
        private void recordPanel_MouseDown(object sender, MouseEventArgs e) { StartDrag(recordPanel, e); }
        private void recordPanel_MouseUp(object sender, MouseEventArgs e) { EndDrag(recordPanel); }
        private void securityPanel_MouseDown(object sender, MouseEventArgs e) { StartDrag(securityPanel, e); }
        private void securityPanel_MouseUp(object sender, MouseEventArgs e) { EndDrag(securityPanel); }
        private void wovMasterEnablePanel_MouseDown(object sender, MouseEventArgs e) { StartDrag(wovMasterEnablePanel, e); }
        private void wovMasterEnablePanel_MouseUp(object sender, MouseEventArgs e) { EndDrag(wovMasterEnablePanel); }
        private void deletePanel_MouseDown(object sender, MouseEventArgs e) { StartDrag(deletePanel, e); }
        private void deletePanel_MouseUp(object sender, MouseEventArgs e) { EndDrag(deletePanel); }
        private void privacyPanel_MouseDown(object sender, MouseEventArgs e) { StartDrag(privacyPanel, e); }
        private void privacyPanel_MouseUp(object sender, MouseEventArgs e) { EndDrag(privacyPanel); }

        /// <summary>
        /// Color.FromArgb(int) takes the alpha from the top byte, which is 0 in these values, so
        /// the outer call forces alpha to 255; MouseEnter sets the hover shade and MouseLeave
        /// restores the normal one.
        /// </summary>
        private void deleteCancelButton_MouseEnter(object sender, EventArgs e) { deleteCancelButton.ForeColor = Color.FromArgb(255, Color.FromArgb(0x0099CC)); }
        private void deleteCancelButton_MouseLeave(object sender, EventArgs e) { deleteCancelButton.ForeColor = Color.FromArgb(255, Color.FromArgb(0x0D6987)); }
        private void deleteProfileButton_MouseEnter(object sender, EventArgs e) { deleteProfileButton.ForeColor = Color.FromArgb(255, Color.FromArgb(0x0099CC)); }
        private void deleteProfileButton_MouseLeave(object sender, EventArgs e) { deleteProfileButton.ForeColor = Color.FromArgb(255, Color.FromArgb(0x0D6987)); }
        private void privacyAgreeButton_MouseEnter(object sender, EventArgs e) { privacyAgreeButton.ForeColor = Color.FromArgb(255, Color.FromArgb(0x0099CC)); }
        private void privacyAgreeButton_MouseLeave(object sender, EventArgs e) { privacyAgreeButton.ForeColor = Color.FromArgb(255, Color.FromArgb(0x0D6987)); }
        private void privacyDisagreeButton_MouseEnter(object sender, EventArgs e) { privacyDisagreeButton.ForeColor = Color.FromArgb(255, Color.FromArgb(0x0099CC)); }
        private void privacyDisagreeButton_MouseLeave(object sender, EventArgs e) { privacyDisagreeButton.ForeColor = Color.FromArgb(255, Color.FromArgb(0x0D6987)); }
        private void securityBackButton_MouseEnter(object sender, EventArgs e) { securityBackButton.ForeColor = Color.FromArgb(255, Color.FromArgb(0x0099CC)); }
        private void securityBackButton_MouseLeave(object sender, EventArgs e) { securityBackButton.ForeColor = Color.FromArgb(255, Color.FromArgb(0x0D6987)); }
        private void securitySaveButton_MouseEnter(object sender, EventArgs e) { securitySaveButton.ForeColor = Color.FromArgb(255, Color.FromArgb(0x0099CC)); }
        private void securitySaveButton_MouseLeave(object sender, EventArgs e) { securitySaveButton.ForeColor = Color.FromArgb(255, Color.FromArgb(0x0D6987)); }

        /// <summary>
        /// The background depends only on the Enabled value, so it updates whenever the code
        /// enables or disables Save.
        /// </summary>
        private void securitySaveButton_EnabledChanged(object sender, EventArgs e)
        {
            if (securitySaveButton.Enabled == true)
            {
                securitySaveButton.BackColor = Color.FromArgb(0x222222);
            }
            else
            {
                securitySaveButton.BackColor = Color.FromArgb(0xFFFFFF);
            }
        }

        /// <summary>
        /// The pressed picture shows the toggle's state before the click, on or off.
        /// </summary>
        private void securityEnableButton_MouseDown(object sender, MouseEventArgs e)
        {
            if (securityEnableButton.Checked == true)
            {
                securityEnableButton.BackgroundImage = (Image)imageResources.GetObject("toggle_click_on");
            }
            else
            {
                securityEnableButton.BackgroundImage = (Image)imageResources.GetObject("toggle_click_off");
            }
        }

        private void securityEnableButton_MouseUp(object sender, MouseEventArgs e)
        {
            // Cursor.Position is in screen coordinates and is compared with the form's location
            // plus the toggle's x. Releasing left of that span turns the toggle off, releasing
            // right of it turns it on, and releasing over the toggle changes nothing here.
            if (Cursor.Position.X < this.Location.X + securityEnableButton.Location.X)
            {
                securityEnableButton.Checked = false;
            }
            else if (Cursor.Position.X > this.Location.X + securityEnableButton.Location.X + securityEnableButton.Width)
            {
                securityEnableButton.Checked = true;
            }
        }

        /// <summary>
        /// The yes/no label forwards presses and mouse-leave to the toggle only while the toggle is
        /// enabled, so clicking the label acts like clicking the toggle.
        /// </summary>
        private void securityyesnoLabel_MouseDown(object sender, MouseEventArgs e)
        {
            if (securityEnableButton.Enabled == true)
                securityEnableButton_MouseDown(this, e);
        }

        private void securityyesnoLabel_MouseLeave(object sender, EventArgs e)
        {
            if (securityEnableButton.Enabled == true)
                securityEnableButton_MouseLeave(this, e);
        }

        /// <summary>
        /// Next is enabled only when the typed name is not blank and differs from the
        /// create-new-profile text shown as a hint.
        /// </summary>
        private unsafe void userNameTextBox_TextChanged(object sender, EventArgs e)
        {
            if (!String.IsNullOrEmpty(sSelectedUserName))
            {
                return; // a listed user is chosen; the box shows its hint
            }
            Module1.LoadStringW(hString, (uint)Resource_properties.IDS_CREATENEWPROFILE, lpstrText, 300);
            // String.Compare here is case-sensitive and culture-aware, so only an exact match of
            // the hint text disables Next, while "   " fails the whitespace test and disables it
            // too.
            userNextButton.Enabled = !String.IsNullOrWhiteSpace(userNameTextBox.Text) &&
                String.Compare(userNameTextBox.Text, new string(lpstrText)) != 0;
        }
    }
}
