/*
 * Prepares the form's pages and shared state. InitializeManualComponents creates the native event
 * handles and callback delegates, builds the recognizer and microphone wrappers, resets the
 * recording and test flags, and loads strRecord, which InitRecordElements and
 * InitializeTextAndButtonSize later copy onto the record buttons. The page initializers fill text
 * and layout for the user, record and delete pages, and SecurityCheck decides whether Save is
 * enabled from the slider level and the pass flags set up here. Localized strings are pulled one
 * at a time into the shared lpstrText buffer and copied out before the next load overwrites it.
 * Most guarded methods handle failure the same way: log the exception and, unless the form is
 * already closing, show a localized error box, pick a restart mode in iRestart and close the form.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Media;
using System.Windows.Forms.VisualStyles;
using System.Xml;

namespace VelsaNo
{
    public unsafe partial class MainForm : Form
    {
             
        /// <summary>
        /// Sets up the state the rest of the form depends on inside one try block. If any step
        /// throws, every later assignment in the block is skipped, and the catch sends the user to
        /// the exit page.
        /// </summary>
        private void InitializeManualComponents()
        {
            Exception inner = null;

            try
            {
                // Delegate instances bound to this form's handlers for microphone-list changes and
                // peak-meter ticks, stored in fields so the same objects can be reused.
                this.uiUpdateCallback = new AsyncUpdateUIOnMicListChange(this.UpdateUIOnMicListChange);                
                this.uiUpdateOnPeakTick = new AsyncPeakMeterTick(this.PeakMeterTick);
                // Under the Win32 CreateEventW signature, the four zero arguments mean default
                // security, auto-reset, initially unsignaled and unnamed. Five separate events are
                // created, so each can be signaled and waited on independently.
                this.deviceEvent = Module1.CreateEventW(0, 0, 0, 0);
                this.hDetectionEvent = Module1.CreateEventW(0, 0, 0, 0);
                this.dataEvent = Module1.CreateEventW(0, 0, 0, 0);
                this.peakEvent = Module1.CreateEventW(0, 0, 0, 0);
                this.killEvent = Module1.CreateEventW(0, 0, 0, 0);

                // All five handles are required. If any one is null, the throw skips the rest of
                // the initialization and goes straight to the catch below.
                if (this.deviceEvent == null ||
                    this.hDetectionEvent == null || 
                    this.dataEvent == null ||
                    this.peakEvent == null || 
                    this.killEvent == null)
                {
                    throw new Exception("Couldn't create events!");
                }

                //user variables
                this.sSelectedUserName = "";

                //recording variables
                this.spPlayer = new System.Media.SoundPlayer();
                // The four mode flags start false, so no recording, scoring, enrollment or test
                // mode is active until a page sets one.
                this.bRecord = false; // recording flag
                this.stop_stream_ = false;
                this.bScore = false; //scoring/verification flag
                this.bEnroll = false; //enroll flag
                this.bTest = false; //test model flag, not store
                this.m_recordResult = (int)E_RecordResult.R_OK; // recording result, 0: recording OK, -1: too quiet
                this.iPhrase = 0; // the phrase that's being recorded
                                
                //security variables
                this.m_sensitivity = 0; //0: wov easier, 4: wov more secure

                //new recognition library
                this.recognitionLib = new RecognizerLibWrapper.ManagedRecogWrapper(IntelEventLogger.Instance);

                //new audio library
                this.micControlLib = new ManagedMicWrapper();
                // modelsController is left null here. InitDeleteProfilePage calls it without a
                // null check, so it must be assigned before that page is opened.
                this.modelsController = null;
                
                //misc flags
                this.bClosing = false;
                // bAnyonePassed and the five level flags record which sensitivity tests passed.
                // Low through High map to slider levels 0 to 4 in SecurityCheck, so clearing them
                // here keeps Save disabled until a test passes.
                this.bAnyonePassed = false;
                this.bLowPassed = false;
                this.bMediumLowPassed = false;
                this.bMediumPassed = false;
                this.bMediumHighPassed = false;
                this.bHighPassed = false;
                this.bWovWasEnabled = 0;
                this.bMouseRecord1ButtonEntered = false;
                this.bMouseRecord2ButtonEntered = false;
                this.bMouseRecord3ButtonEntered = false;

                // Loads the record-button caption once into strRecord. InitRecordElements and
                // InitializeTextAndButtonSize copy it onto the record buttons, so it must be set
                // before either of them runs. The text is copied out of lpstrText because the next
                // load reuses that buffer.
                UInt32 fid = Module1.LoadStringW(this.hString, (uint)Resource_properties.IDS_RECORD, this.lpstrText, 300);
                this.strRecord = new string(lpstrText);
            }
            catch (Exception e)
            {
                inner = e;
                // The exception is logged even when the form is closing; only the dialog depends
                // on bClosing.
                IntelEventLogger.Instance.LogException("InitializeManualComponents failed! Inner message: " + inner.ToString());
                if(!this.bClosing)
                {
                    // The error text joins two resources, a general error prefix followed by the
                    // internal-error body, with no separator between them.
                    UInt32 fid = Module1.LoadStringW(hString, (uint)Resource_properties.IDS_ERROR, lpstrText, 300);
                    this.sErrorMsg =  new string(lpstrText);
                    fid = Module1.LoadStringW(hString, (uint)Resource_properties.IDS_INTERNAL_ERROR, lpstrText, 300);
                    this.sErrorMsg += new string(lpstrText);
                    fid = Module1.LoadStringW(hString, (uint)Resource_properties.IDS_TITLE_ERROR, lpstrError, 150);
                    // This dialog is owned by the form, because the form is passed as the first
                    // argument; the page methods below show an unowned box instead.
                    MessageBox.Show(this, sErrorMsg, new string(lpstrError), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // Instead of setting iRestart and calling Close as the page initializers do,
                    // this asks UIUpdateFunc for the exit page.
                    UIUpdateFunc(false, (int)E_Page.E_EXIT);
                }
            }
        }

        /// <summary>
        /// Builds the profile chooser from the names returned for the current microphone. Up to
        /// five checkable buttons show existing names, and the new-profile text panel is moved into
        /// the first free button slot, so it appears as the next entry in the list.
        /// </summary>
        private void InitUserPage()
        {
            string[] user_name_list = null;
            Exception inner = null;
            try
            {
                this.userNameTextBox.GotFocus += new EventHandler(this.userNameTextBox_GotFocus);
                this.userNameTextBox.LostFocus += new EventHandler(this.userNameTextBox_LostFocus);
                // Runs before m_microphoneName is tested below. Profiles are loaded only when that
                // name is non-empty; otherwise user_name_list stays null and the no-profile layout
                // is used.
                GetOldestUsedMicrophoneName();
                UInt32 fid = Module1.LoadStringW(hString, (uint)Resource_properties.IDS_CREATENEWPROFILE, lpstrText, 300);
                // The text box starts out holding the create-new-profile prompt rather than being
                // empty.
                userNameTextBox.Text = new string(lpstrText);
                fid = Module1.LoadStringW(hString, (uint)Resource_properties.IDS_EDIT, lpstrText, 300);
                userEditButton.Text = new string(lpstrText);
                userPanel.Show();
            
                if (!String.IsNullOrEmpty(this.m_microphoneName))
                {
                    InitUsersInManaged();
                    user_name_list = modelsController.GetKeyPhrasesList();
                }
            
                // This is the no-profile case: a null list, zero names, or an empty microphone
                // name. The text panel takes user1Button's slot in the 17,17,17 colour, every name
                // button is hidden and unchecked, and Next is disabled with no selected name, so
                // the user has to enter a new profile first.
                if (user_name_list == null || user_name_list.Length == 0 || this.m_microphoneName.Length == 0)
                {
                    Color useBackColor = Color.FromArgb(17, 17, 17);
                    userNameTextPanel.BackColor = useBackColor;
                    Color textBoxBackColor = Color.FromArgb(17, 17, 17);
                    userNameTextBox.BackColor = textBoxBackColor;
                    Point userPanelLoc = user1Button.Location;
                    userNameTextPanel.Location = userPanelLoc;
                    userNameTextPanel.Show();
                    userNameTextBox.Focus();

                    user1Button.Checked = false;
                    user2Button.Checked = false;
                    user3Button.Checked = false;
                    user4Button.Checked = false;
                    user5Button.Checked = false;
                    user1Button.Hide();
                    user2Button.Hide();
                    user3Button.Hide();
                    user4Button.Hide();
                    user5Button.Hide();
                    userEditButton.Hide();

                    this.sSelectedUserName = "";
                    this.userNextButton.Enabled = false;
                }
                else // equal one or more user name
                {
                    // With profiles present, the entry panel uses the lighter 34,34,34 colour
                    // instead. The first name is checked and becomes sSelectedUserName, so a
                    // selection always exists in this branch.
                    Color useBackColor = Color.FromArgb(34, 34, 34);
                    this.userNameTextPanel.BackColor = useBackColor;
                    Color textBoxBackColor = Color.FromArgb(34, 34, 34);
                    this.userNameTextBox.BackColor = textBoxBackColor;
                    this.userEditButton.Show();

                    // Index 0 exists here because null and empty lists took the branch above.
                    user1Button.Text = user_name_list[0];
                    user1Button.Show();
                    user1Button.Checked = true;
                    user2Button.Checked = false;
                    user3Button.Checked = false;
                    user4Button.Checked = false;
                    user5Button.Checked = false;
                    this.sSelectedUserName = user1Button.Text;

                    // Each branch shows one button per name and places the text panel at the first
                    // unused button's location. For example, two names fill user1Button and
                    // user2Button, the panel moves to user3Button's spot, and buttons 3 to 5 are
                    // hidden.
                    if (user_name_list.Length == 1)
                    {
                        Point userPanelLoc = this.user2Button.Location;
                        this.userNameTextPanel.Location = userPanelLoc;
                        this.userNameTextPanel.Show();
                        this.user2Button.Hide();
                        this.user3Button.Hide();
                        this.user4Button.Hide();
                        this.user5Button.Hide();
                    }
                    else if (user_name_list.Length == 2)
                    {
                        Point userPanelLoc = this.user3Button.Location;
                        this.userNameTextPanel.Location = userPanelLoc;
                        this.userNameTextPanel.Show();
                        this.user2Button.Text = user_name_list[1];
                        this.user2Button.Show();
                        this.user3Button.Hide();
                        this.user4Button.Hide();
                        this.user5Button.Hide();
                    }
                    else if (user_name_list.Length == 3)
                    {
                        Point userPanelLoc = this.user4Button.Location;
                        this.userNameTextPanel.Location = userPanelLoc;
                        this.userNameTextPanel.Show();
                        this.user2Button.Text = user_name_list[1];
                        this.user3Button.Text = user_name_list[2];
                        this.user2Button.Show();
                        this.user3Button.Show();
                        this.user4Button.Hide();
                        this.user5Button.Hide();
                    }
                    else if (user_name_list.Length == 4)
                    {
                        Point userPanelLoc = this.user5Button.Location;
                        this.userNameTextPanel.Location = userPanelLoc;
                        this.userNameTextPanel.Show();
                        this.user2Button.Text = user_name_list[1];
                        this.user3Button.Text = user_name_list[2];
                        this.user4Button.Text = user_name_list[3];
                        this.user2Button.Show();
                        this.user3Button.Show();
                        this.user4Button.Show();
                        this.user5Button.Hide();
                    }
                    else if (user_name_list.Length > 4)
                    {
                        //hide the user name text panel
                        this.userNameTextPanel.Hide();
                        this.user2Button.Text = user_name_list[1];
                        this.user3Button.Text = user_name_list[2];
                        this.user4Button.Text = user_name_list[3];
                        this.user5Button.Text = user_name_list[4];
                        this.user2Button.Show();
                        this.user3Button.Show();
                        this.user4Button.Show();
                        this.user5Button.Show();
                    }

                    // Next is enabled for any non-empty list because the first name is already
                    // selected.
                    this.userNextButton.Enabled = true;
                }
            }
            catch (Exception e)
            {
                // Failure here sets kNoRestart before closing, whereas the record, text and
                // security methods choose kRestartVRComponent.
                inner = e;
                IntelEventLogger.Instance.LogException("Failed to initialize the user panel! Inner message: " + inner.ToString());
                if(!this.bClosing)
                {
                    UInt32 fid = Module1.LoadStringW(hString, (uint)Resource_properties.IDS_INTERNAL_ERROR2, lpstrText, 300);
                    sErrorMsg = new string(lpstrText);
                    fid = Module1.LoadStringW(hString, (uint)Resource_properties.IDS_TITLE_ERROR, lpstrError, 150);
                    // The message box is modal, so the form closes only after the user dismisses
                    // it.
                    MessageBox.Show(sErrorMsg, new string(lpstrError), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    iRestart = (int)restart_mode_.kNoRestart;
                    Close();
                }
            }
        }

        /// <summary>
        /// Resets the record page to its starting state. No phrase is marked recorded, all three
        /// record buttons are unchecked with the record caption and image, and only the first is
        /// enabled. Playback buttons and the result, warning and level indicators are hidden, and
        /// Next is disabled.
        /// </summary>
        private void InitRecordElements()
        {
            Exception inner = null;
            try
            {
                //init record page values
                this.fScore = 0.0f;
                this.RecordVoicePhrase1 = false;
                this.RecordVoicePhrase2 = false;
                this.RecordVoicePhrase3 = false;

                //init record page controls
                record1Button.Checked = false;
                record2Button.Checked = false;
                record3Button.Checked = false;
                // All three buttons get the same strRecord caption here. When this runs after
                // InitializeTextAndButtonSize, it overrides the RECORD2 and RECORD3 captions that
                // buttons 2 and 3 were given there.
                record1Button.Text = this.strRecord;
                record2Button.Text = this.strRecord;
                record3Button.Text = this.strRecord;
                record1Button.Image = (Image)(imageResources.GetObject("record"));
                record2Button.Image = (Image)(imageResources.GetObject("record"));
                record3Button.Image = (Image)(imageResources.GetObject("record"));
                recordHear1Button.Hide();
                recordHear2Button.Hide();
                recordHear3Button.Hide();

                // The speaker images are assigned while the playback buttons are hidden, so the
                // images are already in place whenever the buttons are shown.
                recordHear1Button.BackgroundImage = (Image)(imageResources.GetObject("speaker_on"));
                recordHear2Button.BackgroundImage = (Image)(imageResources.GetObject("speaker_on"));
                recordHear3Button.BackgroundImage = (Image)(imageResources.GetObject("speaker_on"));
                record1Button.Enabled = true;
                record2Button.Enabled = false;
                record3Button.Enabled = false;

                recordPhraseAcceptedPanel.Hide();
                recordPhraseRejectedPanel.Hide();
                recordWarningPanel.Hide(); 

                // The level meter is reset to its ml0 image and hidden, together with the quiet,
                // good and loud labels.
                recordVolumePictureBox.BackgroundImage = (Image)(imageResources.GetObject("ml0"));
                recordVolumePictureBox.Hide();
                recordQuietLabel.Hide();
                recordEnoughLabel.Hide();
                recordLoudLabel.Hide();

                // The ask prompt is reloaded on every reset, so the page always reopens with its
                // initial wording.
                UInt32 fid = Module1.LoadStringW(hString, (uint)Resource_properties.IDS_RECORD_ASK, lpstrText, 300);
                recordAskLabel.Text = new string(lpstrText);
                recordNextButton.Enabled = false;
                Color useBackColor = System.Drawing.Color.Transparent;
                recordNextButton.BackColor = useBackColor;
            }
            catch (Exception e)
            {
                inner = e;
                IntelEventLogger.Instance.LogException("Failed to initialize the recording panel elements! Inner message: " + inner.ToString());
                if(!this.bClosing)
                {
                    UInt32 fid = Module1.LoadStringW(hString, (uint)Resource_properties.IDS_INTERNAL_ERROR2, lpstrText, 300);
                    sErrorMsg = new string(lpstrText);
                    fid = Module1.LoadStringW(hString, (uint)Resource_properties.IDS_TITLE_ERROR, lpstrError, 150);
                    MessageBox.Show(sErrorMsg, new string(lpstrError), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // A failure here stores kRestartVRComponent in iRestart before the form
                    // closes.
                    iRestart = (int)restart_mode_.kRestartVRComponent;
                    Close();
                }
            }
        }

        /// <summary>
        /// Shows the record page. It first resets the controls through InitRecordElements, then
        /// opens or collapses the expert settings section based on xmlWoVconfig, and calls
        /// InitTempUser on the recognizer before making the panel visible.
        /// </summary>
        private void InitRecordPage()
        {
            Exception inner = null;
            XmlNodeList xml_elements = null;
            XmlNode root = null;
            try
            {
                // Controls are reset before the panel is shown, so state left from a previous
                // visit does not appear.
                this.InitRecordElements();
                root = this.xmlWoVconfig.DocumentElement;
                // Only the first ExpertSettings element is read. Its inner XML must be exactly "0"
                // for the section to stay collapsed; any other content, such as "1", opens it and
                // first refreshes the microphone list through MicrophoneNameComboBoxUpdate. If no
                // such element exists, the indexer yields null, reading InnerXml throws, and the
                // catch below runs.
                xml_elements = this.xmlWoVconfig.GetElementsByTagName("ExpertSettings");
                if (String.Compare(xml_elements[0].InnerXml, "0") == 0)
                {
                    recordExpertSettingsButton.Image = (Image)(imageResources.GetObject("dropdown_close"));
                    recordExpertSettingsPanel.Hide();
                }
                else
                {
                    MicrophoneNameComboBoxUpdate();
                    recordExpertSettingsButton.Image = (Image)(imageResources.GetObject("dropdown_open"));
                    recordExpertSettingsPanel.Show();
                }
                // InitTempUser is called on every visit to this page, after the controls have been
                // reset.
                this.recognitionLib.InitTempUser();
                recordPanel.Show();
            }
            catch (Exception e)
            {
                inner = e;
                if(!this.bClosing)
                {
                    // Here logging happens only inside the bClosing check, so an error raised
                    // while the form is closing is not logged, unlike the other handlers in this
                    // file.
                    IntelEventLogger.Instance.LogException("InitRecordPage failed! Inner message: " + inner.ToString());
                    UInt32 fid = Module1.LoadStringW(hString, (uint)Resource_properties.IDS_INTERNAL_ERROR2, lpstrText, 300);
                    sErrorMsg = new string(lpstrText);
                    fid = Module1.LoadStringW(hString, (uint)Resource_properties.IDS_TITLE_ERROR, lpstrError, 150);
                    MessageBox.Show(sErrorMsg, new string(lpstrError), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    iRestart = (int)restart_mode_.kRestartVRComponent;
                    Close();
                }
            }
        }

        /// <summary>
        /// Lists the microphones that have stored models in deleteMicrophoneSelectComboBox, then
        /// shows the delete panel. There is no try block, so any exception propagates to the
        /// caller.
        /// </summary>
        private void InitDeleteProfilePage()
        {
            string[] mic_list = null;
            int item;
            string[] items = null;
            string useMic = null;

            mic_list = this.modelsController.GetMicsList();

            // Clearing first stops repeat visits from adding duplicate entries. With a null or
            // empty list the box stays empty, its visibility is left as it was, and the panel is
            // still shown.
            this.deleteMicrophoneSelectComboBox.Items.Clear();
            if (mic_list != null && mic_list.Length > 0)
            {
                for (items = mic_list, item = 0; item < items.Length; item++)
                {
                    useMic = items[item];
                    this.deleteMicrophoneSelectComboBox.Items.Add(useMic);
                }

                this.deleteMicrophoneSelectComboBox.Show();
                // After Clear the index is -1, so setting it to 0 counts as a change and raises
                // SelectedIndexChanged, running any handler attached to it.
                this.deleteMicrophoneSelectComboBox.SelectedIndex = 0;
            }
            this.deletePanel.Show();
        }       

        /// <summary>
        /// Fills the captions of the title, privacy, main menu, record, security, delete and enable
        /// panels from localized resources, then sets minimum sizes so texts of different lengths
        /// line up. A label built from several resources appends each copied part, sometimes with a
        /// space between them.
        /// </summary>
        private void InitializeTextAndButtonSize()
        {
            int wth1, wth2;
            Exception inner = null;
            try
            {
                // One title string is copied into the window text and into each panel's title
                // label.
                UInt32 fid = Module1.LoadStringW(hString, (uint)Resource_properties.IDS_TITLE, lpstrText, 300);
                this.Text = new string(lpstrText);
                mainmenutitleLabel.Text = new string(lpstrText);
                usertitleLabel.Text = new string(lpstrText);
                recordtitleLabel.Text = new string(lpstrText);
                wovMasterEnabletitleLabel.Text = new string(lpstrText);
                securitytitleLabel.Text = new string(lpstrText);
                privacytitleLabel.Text = new string(lpstrText);
                deletetitleLabel.Text = new string(lpstrText);

                fid = Module1.LoadStringW(hString, (uint)Resource_properties.IDS_TERMS_AND_CONDITIONS, lpstrText, 300);
                privacypaneltitleLabel.Text = new string(lpstrText);
                fid = Module1.LoadStringW(hString, (uint)Resource_properties.IDS_WELCOME, lpstrText, 300);
                privacyMainLabel.Text = new string(lpstrText);
                fid = Module1.LoadStringW(hString, (uint)Resource_properties.IDS_WELCOME2, lpstrText, 300);
                // The welcome and agreement texts are concatenated from several resources with no
                // separator added between the parts.
                privacyMainLabel.Text += new string(lpstrText);
                fid = Module1.LoadStringW(hString, (uint)Resource_properties.IDS_PRIVACY6_EX, lpstrText, 300);
                privacyAgreementLabel.Text = new string(lpstrText);
                fid = Module1.LoadStringW(hString, (uint)Resource_properties.IDS_PRIVACY7_EX, lpstrText, 300);
                privacyAgreementLabel.Text += new string(lpstrText);
                fid = Module1.LoadStringW(hString, (uint)Resource_properties.IDS_PRIVACY8, lpstrText, 300);
                privacyAgreementLabel.Text += new string(lpstrText);
                fid = Module1.LoadStringW(hString, (uint)Resource_properties.IDS_DISAGREE, lpstrText, 300);
                privacyDisagreeButton.Text = new string(lpstrText);
                fid = Module1.LoadStringW(hString, (uint)Resource_properties.IDS_AGREE, lpstrText, 300);
                privacyAgreeButton.Text = new string(lpstrText);

                fid = Module1.LoadStringW(hString, (uint)Resource_properties.IDS_MAINMENU, lpstrText, 300);
                mainmenupaneltitleLabel.Text = new string(lpstrText);
                fid = Module1.LoadStringW(hString, (uint)Resource_properties.IDS_WELCOME3, lpstrText, 300);
                mainmenuMainLabel.Text = new string(lpstrText);
                fid = Module1.LoadStringW(hString, (uint)Resource_properties.IDS_IN_INTEL, lpstrText, 300);
                // The main menu greeting joins four resources with single spaces. The current-user
                // line appends the none text after four spaces.
                mainmenuMainLabel.Text += " " + new string(lpstrText);
                fid = Module1.LoadStringW(hString, (uint)Resource_properties.IDS_GREETING2, lpstrText, 300);
                mainmenuMainLabel.Text += " " + new string(lpstrText);
                fid = Module1.LoadStringW(hString, (uint)Resource_properties.IDS_GREETING3, lpstrText, 300);
                mainmenuMainLabel.Text += " " + new string(lpstrText);
                fid = Module1.LoadStringW(hString, (uint)Resource_properties.IDS_CURRENTUSERTITLE, lpstrText, 300);
                mainmenuCurrentLabel.Text = new string(lpstrText);
                fid = Module1.LoadStringW(hString, (uint)Resource_properties.IDS_NONE, lpstrText, 300);
                mainmenuCurrentLabel.Text += "    " + new string(lpstrText);
                fid = Module1.LoadStringW(hString, (uint)Resource_properties.IDS_RECORD_BUTTON, lpstrText, 300);
                recordButton.Text = new string(lpstrText);
                fid = Module1.LoadStringW(hString, (uint)Resource_properties.IDS_CONFIGURE, lpstrText, 300);
                securityButton.Text = new string(lpstrText);
                fid = Module1.LoadStringW(hString, (uint)Resource_properties.IDS_DEFAULTPHRASE, lpstrText, 300);
                defaultPhraseButton.Text = new string(lpstrText);
                fid = Module1.LoadStringW(hString, (uint)Resource_properties.IDS_DELETEPROFILE, lpstrText, 300);
                deleteButton.Text = new string(lpstrText);
                fid = Module1.LoadStringW(hString, (uint)Resource_properties.IDS_COMPLETE, lpstrText, 300);
                mainmenuExitButton.Text = new string(lpstrText);
                fid = Module1.LoadStringW(hString, (uint)Resource_properties.IDS_ENABLE_IN_BIOS, lpstrText, 300);
                wovMasterEnableButton.Text = new string(lpstrText);

                fid = Module1.LoadStringW(hString, (uint)Resource_properties.IDS_RECORDINGTITLE_EX, lpstrText, 300);
                recordpaneltitleLabel.Text = new string(lpstrText);
                fid = Module1.LoadStringW(hString, (uint)Resource_properties.IDS_RECORDINGSUBHEADING, lpstrText, 300);
                recordSubheadingLabel.Text = new string(lpstrText);
                fid = Module1.LoadStringW(hString, (uint)Resource_properties.IDS_RECORDINGMAIN_EX, lpstrText, 300);
                recordMainLabel.Text = new string(lpstrText);
                fid = Module1.LoadStringW(hString, (uint)Resource_properties.IDS_RECORD_ASK, lpstrText, 300);
                recordAskLabel.Text = new string(lpstrText);
                // record1Button reuses strRecord from InitializeManualComponents, while buttons 2
                // and 3 get their own RECORD2 and RECORD3 captions.
                record1Button.Text = this.strRecord;
                fid = Module1.LoadStringW(hString, (uint)Resource_properties.IDS_RECORD2, lpstrText, 300);
                record2Button.Text = new string(lpstrText);
                fid = Module1.LoadStringW(hString, (uint)Resource_properties.IDS_RECORD3, lpstrText, 300);
                record3Button.Text = new string(lpstrText);
                fid = Module1.LoadStringW(hString, (uint)Resource_properties.IDS_RECORD_AGAIN, lpstrText, 300);
                recordPhraseRejectedLabel.Text = new string(lpstrText);
                fid = Module1.LoadStringW(hString, (uint)Resource_properties.IDS_TOO_SIMILAR, lpstrText, 300);
                // The rejected message is the record-again text, then a space, then the
                // too-similar text.
                recordPhraseRejectedLabel.Text += " " + new string(lpstrText);
                fid = Module1.LoadStringW(hString, (uint)Resource_properties.IDS_GOOD_WORK, lpstrText, 300);
                recordPhraseAcceptedLabel.Text = new string(lpstrText);
                recordPhraseScoreLabel.Text = "";
                fid = Module1.LoadStringW(hString, (uint)Resource_properties.IDS_SHOW_ADVANCED_SETTING, lpstrText, 300);
                recordExpertSettingsButton.Text = new string(lpstrText);
                fid = Module1.LoadStringW(hString, (uint)Resource_properties.IDS_EXPERTSETTING2, lpstrText, 300);
                recordExpertSettingsLabel.Text = new string(lpstrText);
                fid = Module1.LoadStringW(hString, (uint)Resource_properties.IDS_EXPERTSETTING3, lpstrText, 300);
                recordExpertSettingsLabel.Text += new string(lpstrText);
                fid = Module1.LoadStringW(hString, (uint)Resource_properties.IDS_CANCEL, lpstrText, 300);
                recordCancelButton.Text = new string(lpstrText);
                fid = Module1.LoadStringW(hString, (uint)Resource_properties.IDS_NEXT, lpstrText, 300);
                recordNextButton.Text = new string(lpstrText);
                fid = Module1.LoadStringW(hString, (uint)Resource_properties.IDS_MIC_QUIET, lpstrText, 300);
                recordQuietLabel.Text = new string(lpstrText);
                fid = Module1.LoadStringW(hString, (uint)Resource_properties.IDS_MIC_GOOD, lpstrText, 300);
                recordEnoughLabel.Text = new string(lpstrText);
                fid = Module1.LoadStringW(hString, (uint)Resource_properties.IDS_MIC_TOO_LOUD, lpstrText, 300);
                recordLoudLabel.Text = new string(lpstrText);

                fid = Module1.LoadStringW(hString, (uint)Resource_properties.IDS_SECURITY_TITLE, lpstrText, 300);
                securitypaneltitleLabel.Text = new string(lpstrText);                
                fid = Module1.LoadStringW(hString, (uint)Resource_properties.IDS_SECURITY_SUBHEADING, lpstrText, 300);
                securitySubheading1Label.Text = new string(lpstrText);
                fid = Module1.LoadStringW(hString, (uint)Resource_properties.IDS_CONFIGURE_ON, lpstrText, 300);
                securityyesnoLabel.Text = new string(lpstrText);
                fid = Module1.LoadStringW(hString, (uint)Resource_properties.IDS_SECURITY_MAIN1, lpstrText, 300);
                securityMain1Label.Text = new string(lpstrText);
                fid = Module1.LoadStringW(hString, (uint)Resource_properties.IDS_SECURITY_MAIN2, lpstrText, 300);
                securityMain1Label.Text += " " + new string(lpstrText);
                fid = Module1.LoadStringW(hString, (uint)Resource_properties.IDS_SECURITY_SENSITIVITY, lpstrText, 300);
                securitySensitivityLabel.Text = new string(lpstrText);
                fid = Module1.LoadStringW(hString, (uint)Resource_properties.IDS_SECURITY_EASIER_SECURE, lpstrText, 300);
                securityEasierSecureLabel.Text = new string(lpstrText);
                fid = Module1.LoadStringW(hString, (uint)Resource_properties.IDS_SECURITY_MORE_SECURE, lpstrText, 300);
                securityMoreSecureLabel.Text = new string(lpstrText);
                fid = Module1.LoadStringW(hString, (uint)Resource_properties.IDS_SECURITY_SUBHEADING2, lpstrText, 300);
                securitySubheading2Label.Text = new string(lpstrText);
                fid = Module1.LoadStringW(hString, (uint)Resource_properties.IDS_SECURITY_MAIN3, lpstrText, 300);
                securityMain2Label.Text = new string(lpstrText);
                fid = Module1.LoadStringW(hString, (uint)Resource_properties.IDS_SECURITY_MAIN4, lpstrText, 300);
                securityMain2Label.Text += " " + new string(lpstrText);
                fid = Module1.LoadStringW(hString, (uint)Resource_properties.IDS_SPEAK_NOW, lpstrText, 300);
                securitySpeakLabel.Text = new string(lpstrText);
                fid = Module1.LoadStringW(hString, (uint)Resource_properties.IDS_SUCCESS, lpstrText, 300);
                securityTestSuccessLabel.Text = new string(lpstrText);
                fid = Module1.LoadStringW(hString, (uint)Resource_properties.IDS_FAILED, lpstrText, 300);
                securityTestFailedLabel.Text = new string(lpstrText);
                fid = Module1.LoadStringW(hString, (uint)Resource_properties.IDS_SECURITY_TRYAGAIN, lpstrText, 300);
                securityTestFailedLabel.Text += " " + new string(lpstrText);
                // securityTryButton first receives the test caption so its width can be measured
                // below, before the SENSITIVITY_TITLE_TEST_EX caption replaces it.
                fid = Module1.LoadStringW(hString, (uint)Resource_properties.IDS_TEST, lpstrText, 300);
                securityTryButton.Text = new string(lpstrText);
                fid = Module1.LoadStringW(hString, (uint)Resource_properties.IDS_BACK, lpstrText, 300);
                securityBackButton.Text = new string(lpstrText);
                fid = Module1.LoadStringW(hString, (uint)Resource_properties.IDS_SAVE, lpstrText, 300);
                securitySaveButton.Text = new string(lpstrText);
                fid = Module1.LoadStringW(hString, (uint)Resource_properties.IDS_MIC_QUIET, lpstrText, 300);
                securityQuietLabel.Text = new string(lpstrText);
                fid = Module1.LoadStringW(hString, (uint)Resource_properties.IDS_MIC_GOOD, lpstrText, 300);
                securityEnoughLabel.Text = new string(lpstrText);
                fid = Module1.LoadStringW(hString, (uint)Resource_properties.IDS_MIC_TOO_LOUD, lpstrText, 300);
                securityLoudLabel.Text = new string(lpstrText);

                fid = Module1.LoadStringW(hString, (uint)Resource_properties.IDS_PROFILE_DELETE_TITLE, lpstrText, 300);
                deletepaneltitleLabel.Text = new string(lpstrText);
                fid = Module1.LoadStringW(hString, (uint)Resource_properties.IDS_DELETE_TEXT1, lpstrText, 300);
                deleteMainLabel.Text = new string(lpstrText);
                fid = Module1.LoadStringW(hString, (uint)Resource_properties.IDS_DELETE_TEXT2, lpstrText, 300);
                // In the delete text, parts 1 and 2 are joined directly and part 3 is added after
                // a space.
                deleteMainLabel.Text += new string(lpstrText);
                fid = Module1.LoadStringW(hString, (uint)Resource_properties.IDS_DELETE_TEXT3, lpstrText, 300);
                deleteMainLabel.Text += " " + new string(lpstrText);
                fid = Module1.LoadStringW(hString, (uint)Resource_properties.IDS_CANCEL, lpstrText, 300);
                deleteCancelButton.Text = new string(lpstrText);
                fid = Module1.LoadStringW(hString, (uint)Resource_properties.IDS_DELETE_RP, lpstrText, 300);
                deleteProfileButton.Text = new string(lpstrText);

                fid = Module1.LoadStringW(hString, (uint)Resource_properties.IDS_ENABLE_IN_BIOS, lpstrText, 300);
                wovMasterEnablepaneltitleLabel.Text = new string(lpstrText);
                fid = Module1.LoadStringW(hString, (uint)Resource_properties.IDS_ENABLE_IN_BIOS_SUBHEADING, lpstrText, 300);
                wovMasterEnableSubheadingLabel.Text = new string(lpstrText);
                fid = Module1.LoadStringW(hString, (uint)Resource_properties.IDS_ENABLE_IN_BIOS_MAIN1, lpstrText, 300);
                wovMasterEnableMain1Label.Text = new string(lpstrText);
                fid = Module1.LoadStringW(hString, (uint)Resource_properties.IDS_ENABLE_IN_BIOS_MAIN2, lpstrText, 300);
                wovMasterEnableMain2Label.Text = new string(lpstrText);
                fid = Module1.LoadStringW(hString, (uint)Resource_properties.IDS_CANCEL, lpstrText, 300);
                wovMasterEnableBackButton.Text = new string(lpstrText);
                fid = Module1.LoadStringW(hString, (uint)Resource_properties.IDS_SAVE, lpstrText, 300);
                wovMasterEnableSaveButton.Text = new string(lpstrText);

                iSpace = mainmenutitleLabel.Location.X;

                // The on and off captions are set first because their resulting widths feed the
                // shared minimum width computed next.
                fid = Module1.LoadStringW(hString, (uint)Resource_properties.IDS_CONFIGURE_ON, lpstrText, 300);
                wovMasterEnableyesno1Label.Text = new string(lpstrText);
                fid = Module1.LoadStringW(hString, (uint)Resource_properties.IDS_CONFIGURE_OFF, lpstrText, 300);
                wovMasterEnableyesno2Label.Text = new string(lpstrText);
                // The on label, the off label and securityyesnoLabel get a common minimum width
                // equal to the wider of the two label widths measured after their texts are
                // assigned. For example, widths 40 and 55 give all three a minimum of 55, while
                // each keeps its existing minimum height.
                wth1 = wovMasterEnableyesno1Label.Width;

                if (wth1 < wovMasterEnableyesno2Label.Width)
                    wth1 = wovMasterEnableyesno2Label.Width;
                Size msSizeWovMasterEnableyesno1 = new Size(wth1, wovMasterEnableyesno1Label.MinimumSize.Height);
                wovMasterEnableyesno1Label.MinimumSize = msSizeWovMasterEnableyesno1;
                Size msSizeWovMasterEnableyesno2 = new Size(wth1, wovMasterEnableyesno2Label.MinimumSize.Height);
                wovMasterEnableyesno2Label.MinimumSize = msSizeWovMasterEnableyesno2;
                Size msSizesecurityyesnoL = new Size(wth1, securityyesnoLabel.MinimumSize.Height);
                securityyesnoLabel.MinimumSize = msSizesecurityyesnoL;

                // wth2 holds the button width with the first caption. After the second caption is
                // set, the larger of the two widths becomes the minimum, so 80 before and 95 after
                // gives 95; the minimum height is the current height.
                wth2 = securityTryButton.Width;
                fid = Module1.LoadStringW(hString, (uint)Resource_properties.IDS_SENSITIVITY_TITLE_TEST_EX, lpstrText, 300);
                securityTryButton.Text = new string(lpstrText);
                if (wth2 < securityTryButton.Width)
                    wth2 = securityTryButton.Width;
                Size msSizesecurityTryButton = new Size(wth2, securityTryButton.Height);
                securityTryButton.MinimumSize = msSizesecurityTryButton;
            }
            catch (Exception e)
            {
                inner = e;
                IntelEventLogger.Instance.LogException("InitializeTextAndButtonSize failed! Inner message: " + inner.ToString()); 
                if(!this.bClosing)
                {
                    UInt32 fid = Module1.LoadStringW(hString, (uint)Resource_properties.IDS_INTERNAL_ERROR2, lpstrText, 300);
                    sErrorMsg = new string(lpstrText);
                    fid = Module1.LoadStringW(hString, (uint)Resource_properties.IDS_TITLE_ERROR, lpstrError, 150);
                    MessageBox.Show(sErrorMsg, new string(lpstrError), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    iRestart = (int)restart_mode_.kRestartVRComponent;
                    Close();
                }
            }
            return;
        }

        /// <summary>
        /// Enables or disables securitySaveButton from the recorded test results, then hides the
        /// previous pass and fail labels. With the enable switch unchecked, a pass at any level is
        /// enough; with it checked, only a pass at the slider's current level counts.
        /// </summary>
        private void SecurityCheck()
        {
            int sensitivity;
            Exception inner = null;
            try
            {
                // With the switch off, Save depends only on bAnyonePassed, whatever position the
                // slider shows.
                if (!securityEnableButton.Checked)
                {
                    // DISABLED
                    // Enable the Save button if anyone's test passed
                    if (this.bAnyonePassed == true)
                        securitySaveButton.Enabled = true;
                    else
                        securitySaveButton.Enabled = false;
                }
                else
                {
                    // ENABLED
                    sensitivity = this.securitySensitivityTrackBar.Value;
                    // Slider values 0 to 4 map to bLowPassed, bMediumLowPassed, bMediumPassed,
                    // bMediumHighPassed and bHighPassed, matching m_sensitivity's scale of 0
                    // (easier) to 4 (more secure). For example, a slider at 3 enables Save only
                    // when bMediumHighPassed is true. Any other value matches no case and leaves
                    // Save as it was.
                    switch (sensitivity)
                    {
                        case 0:
                            // Enable the Save button only if we pass the tests at level 0
                            if (this.bLowPassed == true)
                                securitySaveButton.Enabled = true;
                            else
                                securitySaveButton.Enabled = false;
                            break;
                        case 1:
                            // Enable the Save button only if we pass the tests at level 1
                            if (this.bMediumLowPassed == true)
                                securitySaveButton.Enabled = true;
                            else
                                securitySaveButton.Enabled = false;
                            break;
                        case 2:
                            // Enable the Save button only if we pass the tests at level 2
                            if (this.bMediumPassed == true)
                                securitySaveButton.Enabled = true;
                            else
                                securitySaveButton.Enabled = false;
                            break;
                        case 3:
                            // Enable the Save button only if we pass the tests at level 3
                            if (this.bMediumHighPassed == true)
                                securitySaveButton.Enabled = true;
                            else
                                securitySaveButton.Enabled = false;
                            break;
                        case 4:
                            // Enable the Save button only if we pass the tests at level 4
                            if (this.bHighPassed == true)
                                securitySaveButton.Enabled = true;
                            else
                                securitySaveButton.Enabled = false;
                            break;
                    }
                }
                // The result labels are hidden each time the Save state is recomputed, so an
                // earlier success or failure message does not stay on screen.
                securityTestFailedLabel.Hide();
                securityTestSuccessLabel.Hide();
            }
            catch (Exception e)
            {
                inner = e;
                IntelEventLogger.Instance.LogException("Sensitivity check failed! Inner message: " + inner.ToString());
                if(!this.bClosing)
                {
                    UInt32 fid = Module1.LoadStringW(hString, (uint)Resource_properties.IDS_INTERNAL_ERROR2, lpstrText, 300);
                    sErrorMsg = new string(lpstrText);
                    fid = Module1.LoadStringW(hString, (uint)Resource_properties.IDS_TITLE_ERROR, lpstrError, 150);
                    MessageBox.Show(sErrorMsg, new string(lpstrError), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // Failure here sets kRestartVRComponent and closes the form, as the record and
                    // text setup methods do.
                    iRestart = (int)restart_mode_.kRestartVRComponent;
                    Close();
                }
            }
            return;
        }
    }
}
