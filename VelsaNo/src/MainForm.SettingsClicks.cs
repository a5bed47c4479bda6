/*
 * Click and change handlers for the record, security, main-menu, delete and WoV-enable pages of
 * the form. Most navigation handlers hide the current panel and call an Init...Page method to show
 * the next one. The others flip toggles and labels, or set shared fields such as m_sensitivity,
 * bTest, stop_stream_, bSpeechMasterYes and the b...Passed flags, which other parts of MainForm
 * read. The field m_phrase_settings_configuration records whether the security page was reached
 * from the record page (false) or from the main menu (true), and the security back button uses it
 * to choose where to return. Most handlers share one catch pattern: log the exception, and unless
 * bClosing is already set, show a localized error box, set iRestart to kRestartVRComponent and
 * close the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Security.AccessControl;
using System.Media;
using RecognizerLibWrapper;
using System.Resources;
using IntelModelsControllerLib;
using System.Xml;
using System.Security.Principal;
using Win = System.Windows.Forms;

namespace VelsaNo
{
    public partial class MainForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Plays back the first recorded phrase, which is index 0 of the recordings PlayAudioData
        /// takes. refresh_ui_ is cleared before playback starts. In this method only the failure
        /// path sets it back to true, so on success it stays false here.
        /// </summary>
        private unsafe void recordHear1Button_Click(object sender, EventArgs e)
        {
            Exception ex = null;
            try {
                refresh_ui_ = false;
                PlayAudioData(0);
            }
            catch (Exception e2) {
                ex = e2;
                // The full exception text, including its stack trace, goes to the event log before
                // any UI is shown, so the failure is recorded even when the form is already
                // closing.
                IntelEventLogger.Instance.LogException("Playing first phrase error! Inner message: " + ex.ToString());
                refresh_ui_ = true;
                // When the form is already shutting down, the failure is only logged, so no second
                // error box and no nested Close call happen during teardown.
                if (!bClosing) {
                    // Both strings come from the string table through hString. The last argument
                    // is the size of the target buffer: 300 characters for the shared lpstrText
                    // and 150 for the caption buffer lpstrError.
                    Module1.LoadStringW(hString, (uint)Resource_properties.IDS_INTERNAL_ERROR2, lpstrText, 300);
                    sErrorMsg = new string(lpstrText);
                    Module1.LoadStringW(hString, (uint)Resource_properties.IDS_TITLE_ERROR, lpstrError, 150);
                    System.Windows.Forms.MessageBox.Show(sErrorMsg, new string(lpstrError), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                    // iRestart is set before Close so the closing path can see which restart mode
                    // was requested when the form shuts down.
                    iRestart = (int)restart_mode_.kRestartVRComponent;
                    Close();
                }
            }
        }

        /// <summary>
        /// Same flow as the first phrase button, but plays the recording at index 1. The log text
        /// names the second phrase.
        /// </summary>
        private unsafe void recordHear2Button_Click(object sender, EventArgs e)
        {
            Exception ex = null;
            try {
                refresh_ui_ = false;
                PlayAudioData(1);
            }
            catch (Exception e2) {
                ex = e2;
                IntelEventLogger.Instance.LogException("Playing second phrase error! Inner message: " + ex.ToString());
                refresh_ui_ = true;
                if (!bClosing) {
                    Module1.LoadStringW(hString, (uint)Resource_properties.IDS_INTERNAL_ERROR2, lpstrText, 300);
                    sErrorMsg = new string(lpstrText);
                    Module1.LoadStringW(hString, (uint)Resource_properties.IDS_TITLE_ERROR, lpstrError, 150);
                    System.Windows.Forms.MessageBox.Show(sErrorMsg, new string(lpstrError), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                    iRestart = (int)restart_mode_.kRestartVRComponent;
                    Close();
                }
            }
        }

        /// <summary>
        /// Same flow again for the recording at index 2, the third phrase.
        /// </summary>
        private unsafe void recordHear3Button_Click(object sender, EventArgs e)
        {
            Exception ex = null;
            try {
                refresh_ui_ = false;
                PlayAudioData(2);
            }
            catch (Exception e2) {
                ex = e2;
                IntelEventLogger.Instance.LogException("Playing third phrase error! Inner message: " + ex.ToString());
                refresh_ui_ = true;
                if (!bClosing) {
                    Module1.LoadStringW(hString, (uint)Resource_properties.IDS_INTERNAL_ERROR2, lpstrText, 300);
                    sErrorMsg = new string(lpstrText);
                    Module1.LoadStringW(hString, (uint)Resource_properties.IDS_TITLE_ERROR, lpstrError, 150);
                    System.Windows.Forms.MessageBox.Show(sErrorMsg, new string(lpstrError), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                    iRestart = (int)restart_mode_.kRestartVRComponent;
                    Close();
                }
            }
        }

        /// <summary>
        /// Shows or hides the expert-settings panel on each click and saves the new state in the
        /// ExpertSettings element of xmlWoVconfig: "1" for open, "0" for closed. The dropdown image
        /// switches between its open and closed pictures to match.
        /// </summary>
        private unsafe void recordExpertSettingsButton_Clicked(object sender, EventArgs e)
        {
            XmlNodeList saveNode = null;
            Exception ex = null;
            XmlNode xRoot = null;
            try {
                xRoot = xmlWoVconfig.DocumentElement;
                // Only the first ExpertSettings element is written. If the document has none,
                // saveNode[0] is null, the InnerXml assignment throws, and the catch below shows
                // the error box and closes the form.
                saveNode = xmlWoVconfig.GetElementsByTagName("ExpertSettings");
                if (recordExpertSettingsPanel.Visible) {
                    recordExpertSettingsButton.Image = (Image)imageResources.GetObject("dropdown_close");
                    recordExpertSettingsPanel.Hide();
                    saveNode[0].InnerXml = "0";
                }
                else {
                    // The microphone list is rebuilt before the panel becomes visible, so the
                    // combo box lists the current devices when the user first sees it.
                    MicrophoneNameComboBoxUpdate();
                    recordExpertSettingsButton.Image = (Image)imageResources.GetObject("dropdown_open");
                    recordExpertSettingsPanel.Show();
                    saveNode[0].InnerXml = "1";
                }
                // The file is written on every click, whichever branch ran, so the stored panel
                // state always matches what is on screen after a successful toggle.
                xmlWoVconfig.Save(sDataDir + "WoVconfig.xml");
            }
            catch (Exception e2) {
                ex = e2;
                IntelEventLogger.Instance.LogException("Export setting error! Inner message: " + ex.ToString());
                if (!bClosing) {
                    Module1.LoadStringW(hString, (uint)Resource_properties.IDS_INTERNAL_ERROR2, lpstrText, 300);
                    sErrorMsg = new string(lpstrText);
                    Module1.LoadStringW(hString, (uint)Resource_properties.IDS_TITLE_ERROR, lpstrError, 150);
                    System.Windows.Forms.MessageBox.Show(sErrorMsg, new string(lpstrError), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                    iRestart = (int)restart_mode_.kRestartVRComponent;
                    Close();
                }
            }
        }

        /// <summary>
        /// Runs only when the user commits a new choice in the combo box. Selection changes made by
        /// code do not trigger it.
        /// </summary>
        private unsafe void recordMicrophoneSelectComboBox_SelectionChangeCommitted(object sender, EventArgs e)
        {
            Exception ex = null;
            try {
                // The combo index is cast to uint. A SelectedIndex of -1, meaning nothing is
                // selected, would become uint.MaxValue after the cast.
                micControlLib.SetUsedMicByIndex((uint)recordMicrophoneSelectComboBox.SelectedIndex);
                // The recordings, models and driver settings follow the chosen microphone
                GetUsedMicrophoneName();
                // m_microphoneName is passed on right after GetUsedMicrophoneName. That call
                // therefore has to come first so the models controller and InitUsersInManaged work
                // with the newly chosen device.
                modelsController.SelectMicrophone(m_microphoneName);
                InitUsersInManaged();
            }
            catch (Exception e2) {
                ex = e2;
                IntelEventLogger.Instance.LogException("Selected mic change failed! Inner message: " + ex.ToString());
                if (!bClosing) {
                    // Unlike the other handlers, this error text joins two table strings, 155
                    // followed by 156, into sErrorMsg. The box is also shown owned by this form.
                    Module1.LoadStringW(hString, 155, lpstrText, 300);
                    sErrorMsg = new string(lpstrText);
                    Module1.LoadStringW(hString, 156, lpstrText, 300);
                    sErrorMsg = sErrorMsg + new string(lpstrText);
                    Module1.LoadStringW(hString, (uint)Resource_properties.IDS_TITLE_ERROR, lpstrError, 150);
                    MessageBox.Show(this, sErrorMsg, new string(lpstrError), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                    iRestart = (int)restart_mode_.kRestartVRComponent;
                    Close();
                }
            }
        }

        /// <summary>
        /// Leaves the recording page without keeping anything and returns to the user page that
        /// InitUserPage sets up.
        /// </summary>
        private unsafe void recordCancelButton_Click(object sender, System.EventArgs e)
        {
            Exception ex = null;
            try {
                recordPanel.Hide();
                InitUserPage();
            }
            catch (Exception e2) {
                ex = e2;
                IntelEventLogger.Instance.LogException("Record cancel failed! CalrinoWovSetupStatus: " + ex.ToString());
                if (!bClosing) {
                    Module1.LoadStringW(hString, (uint)Resource_properties.IDS_INTERNAL_ERROR2, lpstrText, 300);
                    sErrorMsg = new string(lpstrText);
                    Module1.LoadStringW(hString, (uint)Resource_properties.IDS_TITLE_ERROR, lpstrError, 150);
                    System.Windows.Forms.MessageBox.Show(sErrorMsg, new string(lpstrError), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                    iRestart = (int)restart_mode_.kRestartVRComponent;
                    Close();
                }
            }
        }

        /// <summary>
        /// Rebuilds the microphone list each time the combo box is clicked, so devices plugged in
        /// after the page opened appear before the user picks one.
        /// </summary>
        private void recordMicrophoneSelectComboBox_Click(object sender, EventArgs e)
        {
            MicrophoneNameComboBoxUpdate();
        }

        private unsafe void recordNextButton_Click(object sender, System.EventArgs e)
        {
            Exception ex = null;
            try {

                // The record panel is hidden before the security page is built, so the two pages
                // are never on screen together.
                recordPanel.Hide();

                InitSecurityPage();

                // The flag is cleared only after InitSecurityPage succeeds. False means the
                // security page was reached from recording, so its back button returns to the
                // record page.
                m_phrase_settings_configuration = false;
            }
            catch (Exception e2) { 
                ex = e2;
                IntelEventLogger.Instance.LogException("Record next failed! CalrinoWovSetupStatus: " + ex.ToString());
                if (!bClosing)
                {
                    Module1.LoadStringW(hString, (uint)Resource_properties.IDS_INTERNAL_ERROR2, lpstrText, 300);
                    sErrorMsg = new string(lpstrText);
                    Module1.LoadStringW(hString, (uint)Resource_properties.IDS_TITLE_ERROR, lpstrError, 150);
                    System.Windows.Forms.MessageBox.Show(sErrorMsg, new string(lpstrError), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                    iRestart = (int)restart_mode_.kRestartVRComponent;
                    Close();
                }
            }
        }


        // SECURITY PAGE METHODS

        private unsafe void securityTryButton_CheckedChanged(object sender, EventArgs e)
        {
            // Starts or stops a live detection test, depending on the new Checked state of the try
            // button.
            Exception ex = null;
            try {
                // Starting a test: the old pass/fail labels are hidden, and m_sensitivity is set
                // to the track bar value plus one when speaker verification is on, or 0 when it is
                // off. For example, a track bar at 2 gives 3. With the 0–4 positions the
                // sensitivity handler maps, this yields 1–5, which leaves 0 for disabled.
                if (securityTryButton.Checked) {
                    securityTestFailedLabel.Hide();
                    securityTestSuccessLabel.Hide();
                    if (securityEnableButton.Checked) {
                        m_sensitivity = securitySensitivityTrackBar.Value + 1;
                    }
                    else {
                        m_sensitivity = 0;
                    }
                    securityVolumePictureBox.Show();
                    securityQuietLabel.Show();
                    securityEnoughLabel.Show();
                    securityLoudLabel.Show();
                    // The button caption and image change to their stop versions, so pressing it
                    // again clears Checked and takes the else branch.
                    Module1.LoadStringW(hString, (uint)Resource_properties.IDS_SENSITIVITY_TITLE_TEST_EX, lpstrText, 300);
                    securityTryButton.Text = new string(lpstrText);
                    securityTryButton.Image = (Image)imageResources.GetObject("test_stop");
                    securitySpeakLabel.Show();
                    // SoundPlayer.Play plays start.wav asynchronously, so the UI does not wait for
                    // the cue to finish.
                    spPlayer.SoundLocation = sDataDir + "start.wav";
                    spPlayer.Play();
                    // bTest is set before hDetectionEvent is signalled, so the flag is already in
                    // place when whatever waits on the event wakes up.
                    bTest = true;
                    Module1.SetEvent(hDetectionEvent);
                }
                else {
                    // Stopping a test: stop.wav plays asynchronously, the UI is reset by
                    // MarkTestAsStopped, and stop_stream_ is set before the same event is
                    // signalled, again so the flag is visible when the waiting side wakes.
                    spPlayer.SoundLocation = sDataDir + "stop.wav";
                    spPlayer.Play();
                    MarkTestAsStopped();
                    stop_stream_ = true;
                    Module1.SetEvent(hDetectionEvent);
                }
            }
            catch (Exception ex2) {
                ex = ex2;
                IntelEventLogger.Instance.LogException("Failed to test user recognition! Inner message: " + ex.ToString());
                if(!bClosing)
                {
                    Module1.LoadStringW(hString, (uint)Resource_properties.IDS_INTERNAL_ERROR2, lpstrText, 300);
                    sErrorMsg = new string(lpstrText);
                    Module1.LoadStringW(hString, (uint)Resource_properties.IDS_TITLE_ERROR, lpstrError, 150);
                    System.Windows.Forms.MessageBox.Show(sErrorMsg, new string(lpstrError), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                    iRestart = (int)restart_mode_.kRestartVRComponent;
                    Close();
                }
            }
       }

        /// <summary>
        /// Updates the speaker-verification toggle image, the sensitivity panel and the description
        /// labels to match the new Checked state, then calls SecurityCheck in both cases.
        /// </summary>
        private unsafe void securityEnableButton_CheckedChanged(object sender, System.EventArgs e)
        {
            Exception ex = null;
            try {
                if (securityEnableButton.Checked == true) {
                    securityEnableButton.BackgroundImage = (Image)imageResources.GetObject("toggle_over_on");
                    securitySensitivityPanel.Show();
                    Module1.LoadStringW(hString, (uint)Resource_properties.IDS_CONFIGURE_ON, lpstrText, 300);
                    securityyesnoLabel.Text = new string(lpstrText);
                    // When verification is on, securityMain2Label shows two table strings joined
                    // by one space: IDS_SECURITY_MAIN3 first, then IDS_SECURITY_MAIN4.
                    Module1.LoadStringW(hString, (uint)Resource_properties.IDS_SECURITY_MAIN3, lpstrText, 300);
                    securityMain2Label.Text = new string(lpstrText);
                    Module1.LoadStringW(hString, (uint)Resource_properties.IDS_SECURITY_MAIN4, lpstrText, 300);
                    securityMain2Label.Text = securityMain2Label.Text + " " + new string(lpstrText);
                }
                else {
                    securityEnableButton.BackgroundImage = (Image)imageResources.GetObject("toggle_over_off");
                    securitySensitivityPanel.Hide();
                    // When verification is off, the same label shows only string 323 from the
                    // table, and the sensitivity panel is hidden.
                    Module1.LoadStringW(hString, 323, lpstrText, 300);
                    securityMain2Label.Text = new string(lpstrText);
                    Module1.LoadStringW(hString, (uint)Resource_properties.IDS_CONFIGURE_OFF, lpstrText, 300);
                    securityyesnoLabel.Text = new string(lpstrText);
                }
                SecurityCheck();
            }
            catch (Exception e2) {
                ex = e2;
                IntelEventLogger.Instance.LogException("Failed to turn on/off SV! Inner message: " + ex.ToString());
                if (!bClosing) {
                    Module1.LoadStringW(hString, (uint)Resource_properties.IDS_INTERNAL_ERROR2, lpstrText, 300);
                    sErrorMsg = new string(lpstrText);
                    Module1.LoadStringW(hString, (uint)Resource_properties.IDS_TITLE_ERROR, lpstrError, 150);
                    System.Windows.Forms.MessageBox.Show(sErrorMsg, new string(lpstrError), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);

                    iRestart = (int)restart_mode_.kRestartVRComponent;
                    Close();
                }
            }
        }

        /// <summary>
        /// Leaves the security page without saving.
        /// </summary>
        private unsafe void securityBackButton_Click(object sender, EventArgs e)
        {
            Exception ex = null;
            try {
                // A running detection test is switched off before the page is left.
                if (securityTryButton.Checked) {
                    securityTryButton.Checked = false;
                }
                // All six pass flags are reset so the next visit to the security page starts with
                // no levels marked as passed.
                bAnyonePassed        = false;
                bLowPassed           = false;
                bMediumLowPassed     = false;
                bMediumPassed        = false;
                bMediumHighPassed    = false;
                bHighPassed          = false;
                securityPanel.Hide();
                // The route back depends on how the page was opened. From the record page (false)
                // it returns there. From the main menu (true) it clears the flag and returns to
                // the main page.
                if (!m_phrase_settings_configuration) {
                    InitRecordPage();
                } else {
                    m_phrase_settings_configuration = false;
                    InitMainPage();
                }
            }
            catch (Exception e2) {
                ex = e2;
                // This catch logs only ex.Message, not the full exception text, and then writes a
                // second, fixed log line before showing the box.
                IntelEventLogger.Instance.LogException("Security back button flow failed! Inner message: " + ex.Message);
                if (!bClosing) {
                    Module1.LoadStringW(hString, (uint)Resource_properties.IDS_INTERNAL_ERROR2, lpstrText, 300);
                    IntelEventLogger.Instance.LogException("Security flow reversal failed!");
                    sErrorMsg = new string(lpstrText);
                    Module1.LoadStringW(hString, (uint)Resource_properties.IDS_TITLE_ERROR, lpstrError, 150);
                    System.Windows.Forms.MessageBox.Show(sErrorMsg, new string(lpstrError), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                    iRestart = (int)restart_mode_.kRestartVRComponent;
                    Close();
                }
            }
        }

        /// <summary>
        /// Saves the security settings and finishes the setup flow. It stops any running test,
        /// refreshes the microphone name, and for a selected user either registers new key-phrase
        /// models and adds them to the recognizer, or calls DeleteUser on the existing models
        /// directory. It then pushes the sensitivity and enable state to the driver and returns to
        /// the main page.
        /// </summary>
        private unsafe void securitySaveButton_Click(object sender, EventArgs e)
        {
            string sModelsDir = null;
            string sRecogPath = null;
            string sSearchPath = null;
            Exception ex3 = null;
            Exception ex4 = null;
            Exception ex5 = null;
            try {
                m_phrase_settings_configuration = false;
                if (securityTryButton.Checked) {
                    securityTryButton.Checked = false;
                }
                // The microphone name is refreshed before any model lookup, so the paths below are
                // resolved for the microphone in use now.
                GetUsedMicrophoneName();
                // ADD USER
                if (sSelectedUserName.Length > 0) {
                    modelsController.GetUserModelsPaths(sSelectedUserName, ref sModelsDir, ref sRecogPath, ref sSearchPath);
                    // No models directory for this user means no models exist yet. The key phrase
                    // is registered, and the paths are read again so sModelsDir now points at the
                    // new models before recognitionLib.AddUser receives it.
                    if (string.IsNullOrEmpty(sModelsDir)) {
                        try {
                            modelsController.RegisterKeyPhrase(sSelectedUserName);
                            modelsController.GetUserModelsPaths(sSelectedUserName, ref sModelsDir, ref sRecogPath, ref sSearchPath);
                        }
                        catch (Exception ex6) {
                            // A failed registration or path lookup deletes whatever models were
                            // created for the user, so no partial set remains. The exception is
                            // then rethrown to the outer catch, which shows the error box and
                            // closes the form.
                            ex3 = ex6;
                            modelsController.DeleteKeyPhraseModels(sSelectedUserName);
                            throw ex3;
                        }
                        recognitionLib.AddUser(sModelsDir);
                    }
                    else {
                        DeleteUser(sModelsDir, true);
                    }
                    try {
                        testOnlyOneUser = false;
                        // On save, sensitivity is always the track bar value plus one, whatever
                        // the enable state. For example, position 4 gives 5. Whether verification
                        // is on goes to UpdateDriver separately as securityEnableButton.Checked.
                        m_sensitivity = securitySensitivityTrackBar.Value + 1;
                    }
                    catch (Exception ex7) {
                        // Same cleanup as above: the user's key-phrase models are removed before
                        // the error propagates to the outer catch.
                        ex4 = ex7;
                        modelsController.DeleteKeyPhraseModels(sSelectedUserName);
                        throw ex4;
                    }
                    UpdateDriver(true, securityEnableButton.Checked, true);
                }
                else {
                    m_sensitivity = securitySensitivityTrackBar.Value + 1;
                    UpdateDriver(true, securityEnableButton.Checked, true);
                }
                // The pass flags are reset as in the back handler, so a later visit to the
                // security page starts clean.
                bAnyonePassed        = false;
                bLowPassed           = false;
                bMediumLowPassed     = false;
                bMediumPassed        = false;
                bMediumHighPassed    = false;
                bHighPassed          = false;
                securityPanel.Hide();
                InitMainPage();
            }
            catch (Exception ex8) {
                ex5 = ex8;
                IntelEventLogger.Instance.LogException("Failed to save user data! Inner message: " + ex5.ToString());
                // testOnlyOneUser is cleared on the failure path as well, so it reads false after
                // any save attempt that reached this catch.
                testOnlyOneUser = false;
                if (!bClosing) {
                    Module1.LoadStringW(hString, (uint)Resource_properties.IDS_INTERNAL_ERROR2, lpstrText, 300);
                    sErrorMsg = new string(lpstrText);
                    Module1.LoadStringW(hString, (uint)Resource_properties.IDS_TITLE_ERROR, lpstrError, 150);
                    System.Windows.Forms.MessageBox.Show(sErrorMsg, new string(lpstrError), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                    iRestart = (int)restart_mode_.kRestartVRComponent;
                    Close();
                }
            }
        }

        /// <summary>
        /// Shows the label text for the chosen sensitivity position, then re-runs SecurityCheck.
        /// </summary>
        private unsafe void securitySensitivityTrackBar_ValueChanged(object sender, EventArgs e)
        {
            int tb_value;
            Exception ex = null;
            try {
                tb_value = securitySensitivityTrackBar.Value;
                // Positions 0 to 4 map to string IDs 316 to 320 in order. For example, position 3
                // loads 319. Any other value loads nothing, so the label gets whatever text
                // lpstrText last held from an earlier LoadStringW call.
                switch (tb_value) {
                    case 0:
                        Module1.LoadStringW(hString, 316, lpstrText, 300);
                        break;
                    case 1:
                        Module1.LoadStringW(hString, 317, lpstrText, 300);
                        break;
                    case 2:
                        Module1.LoadStringW(hString, 318, lpstrText, 300);
                        break;
                    case 3:
                        Module1.LoadStringW(hString, 319, lpstrText, 300);
                        break;
                    case 4:
                        Module1.LoadStringW(hString, 320, lpstrText, 300);
                        break;
                }
                securitySensitivityLabel.Text = new string(lpstrText);
                SecurityCheck();
            }
            catch (Exception e2) {
                ex = e2;
                IntelEventLogger.Instance.LogException("Failed to switch sensitivity! Inner message: " + ex.ToString());
                if (!bClosing) {
                    Module1.LoadStringW(hString, (uint)Resource_properties.IDS_INTERNAL_ERROR2, lpstrText, 300);
                    sErrorMsg = new string(lpstrText);
                    Module1.LoadStringW(hString, (uint)Resource_properties.IDS_TITLE_ERROR, lpstrError, 150);
                    System.Windows.Forms.MessageBox.Show(sErrorMsg, new string(lpstrError), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                    iRestart = (int)restart_mode_.kRestartVRComponent;
                    Close();
                }
            }
        }

        // MAIN PAGE METHODS

        private unsafe void securityButton_Click(object sender, EventArgs e)
        {
            // Opens the security page from the main menu.
            Exception ex = null;
            try {
                mainmenuPanel.Hide();
                InitSecurityPage();
                // Setting the flag to true makes the security back button return to the main page
                // instead of the record page.
                m_phrase_settings_configuration = true;
            }
            catch (Exception e2) {
                ex = e2;
                IntelEventLogger.Instance.LogException("Failed to open detection test panel! Inner message: " + ex.ToString());
                if(!bClosing)
                {
                    Module1.LoadStringW(hString, (uint)Resource_properties.IDS_INTERNAL_ERROR2, lpstrText, 300);
                    sErrorMsg = new string(lpstrText);
                    Module1.LoadStringW(hString, (uint)Resource_properties.IDS_TITLE_ERROR, lpstrError, 150);
                    System.Windows.Forms.MessageBox.Show(sErrorMsg, new string(lpstrError), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                    iRestart = (int)restart_mode_.kRestartVRComponent;
                    Close();
                } 
            }
        }

        /// <summary>
        /// Clicking the On/Off text flips the toggle and then calls the toggle's handler directly,
        /// passing this as sender, so images and labels update the same way as a click on the
        /// toggle itself.
        /// </summary>
        private void securityyesnoLabel_Click(object sender, System.EventArgs e)
        {
            securityEnableButton.Checked = (securityEnableButton.Checked == false);
            securityEnableButton_CheckedChanged(this, e);
        }

        /// <summary>
        /// Hides the main menu and builds the delete-profile page.
        /// </summary>
        private unsafe void deleteButton_Click(object sender, System.EventArgs e)
        {
            Exception ex = null;
            try {
                mainmenuPanel.Hide();
                InitDeleteProfilePage();
            }
            catch (Exception e2) {
                ex = e2;
                IntelEventLogger.Instance.LogException("Failed to initialize the delete panel! Inner message: " + ex.ToString());
                if(!bClosing)
                {
                    Module1.LoadStringW(hString, (uint)Resource_properties.IDS_INTERNAL_ERROR2, lpstrText, 300);
                    sErrorMsg = new string(lpstrText);
                    Module1.LoadStringW(hString, (uint)Resource_properties.IDS_TITLE_ERROR, lpstrError, 150);
                    System.Windows.Forms.MessageBox.Show(sErrorMsg, new string(lpstrError), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                    iRestart = (int)restart_mode_.kRestartVRComponent;
                    Close();
                }
            }
        }

        // DELETE PAGE METHODS

        private unsafe void deleteProfileButton_Click(object sender, System.EventArgs e)
        {
            Exception ex = null;
            try {

                // The confirmation text comes from string 346 and its caption from string 345. The
                // caption goes into the smaller lpstrError buffer.
                Module1.LoadStringW(hString, 346, lpstrText, 300);
                Module1.LoadStringW(hString, 345, lpstrError, 150);
                // Only a Yes answer deletes anything. With No the page stays open and nothing
                // changes.
                if (System.Windows.Forms.MessageBox.Show(this, new string(lpstrText), new string(lpstrError), System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Exclamation) == System.Windows.Forms.DialogResult.Yes) {
                    // The models to delete are chosen by the text of the selected microphone in
                    // the delete combo box. If no item is selected, SelectedItem is null, and the
                    // resulting exception is handled by the catch below.
                    modelsController.DeleteModelsForMicrophone(deleteMicrophoneSelectComboBox.SelectedItem.ToString());
                    deletePanel.Hide();
                    InitMainPage();
                }
            }
            catch (Exception e2) {
                ex = e2;
                IntelEventLogger.Instance.LogException("Failed to delete profile! Inner message: " + ex.ToString());
                if (!bClosing) {
                    Module1.LoadStringW(hString, (uint)Resource_properties.IDS_INTERNAL_ERROR2, lpstrText, 300);
                    sErrorMsg = new string(lpstrText);
                    Module1.LoadStringW(hString, (uint)Resource_properties.IDS_TITLE_ERROR, lpstrError, 150);
                    System.Windows.Forms.MessageBox.Show(sErrorMsg, new string(lpstrError), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                    iRestart = (int)restart_mode_.kRestartVRComponent;
                    Close();
                }
            }
        }

        /// <summary>
        /// The main form is dimmed to 80% opacity while the modal HelpForm, created with 4, is
        /// open. Full opacity is restored after the dialog closes and is disposed.
        /// </summary>
        private unsafe void deleteHelpButton_Click(object sender, System.EventArgs e)
        {
            Exception ex = null;
            HelpForm hf = null;
            try {
                this.Opacity = 0.8;
                hf = new HelpForm(4);
                hf.ShowDialog(this);
                hf.Dispose();
                this.Opacity = 1.0;
            }
            catch (Exception e2) {
                ex = e2;
                IntelEventLogger.Instance.LogException("Failed to load the delete help! Inner message: " + ex.ToString());
                // Unlike the other handlers, this catch does not check bClosing. It always shows
                // the error box and closes the form.
                Module1.LoadStringW(hString, (uint)Resource_properties.IDS_INTERNAL_ERROR2, lpstrText, 300);
                sErrorMsg = new string(lpstrText);
                Module1.LoadStringW(hString, (uint)Resource_properties.IDS_TITLE_ERROR, lpstrError, 150);
                System.Windows.Forms.MessageBox.Show(sErrorMsg, new string(lpstrError), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                iRestart = (int)restart_mode_.kRestartVRComponent;
                Close();
            }
        }

        /// <summary>
        /// Leaves the delete page without deleting anything and returns to the main page.
        /// </summary>
        private unsafe void deleteCancelButton_Click(object sender, EventArgs e)
        {
            Exception ex = null;
            try {
                deletePanel.Hide();
                InitMainPage();
            }
            catch (Exception e2) {
                ex = e2;
                IntelEventLogger.Instance.LogException("Failed to cancel deletion! Inner message: " + ex.ToString());
                if (!bClosing) {
                    Module1.LoadStringW(hString, (uint)Resource_properties.IDS_INTERNAL_ERROR2, lpstrText, 300);
                    sErrorMsg = new string(lpstrText);
                    Module1.LoadStringW(hString, (uint)Resource_properties.IDS_TITLE_ERROR, lpstrError, 150);
                    System.Windows.Forms.MessageBox.Show(sErrorMsg, new string(lpstrError), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                    iRestart = (int)restart_mode_.kRestartVRComponent;
                    Close();
                }
            }
        }

        /// <summary>
        /// Asks for confirmation in ConfirmDefaultForm, and the dialog result decides the outcome.
        /// OK resets the recognizer users and rebuilds the main page. Abort requests a restart and
        /// closes the form. Any other result changes nothing.
        /// </summary>
        private unsafe void defaultPhraseButton_Click(object sender, System.EventArgs e)
        {
            DialogResult result;
            Exception ex = null;
            string[,] arrPhrases = null;
            string[]  arrIds = null;
            ConfirmDefaultForm form = null;
            try {
                this.Opacity = 0.8;

                form = new ConfirmDefaultForm();

                result = form.ShowDialog(this);
                form.Dispose();
                if (result == DialogResult.OK) {
                    // InitUsers receives a count of 0 with a 5-entry ID array and a 5-by-2 phrase
                    // array. Every element of both arrays is still null when they are passed.
                    arrIds     = new string[5];
                    arrPhrases = new string[5, 2];
                    recognitionLib.InitUsers(0, arrPhrases, arrIds);
                    InitMainPage();
                }
                else if (result == DialogResult.Abort) {
                    iRestart = (int)restart_mode_.kRestartVRComponent;
                    Close();
                }

                // Opacity is restored after OK, Abort or any other result. Only an exception skips
                // this line.
                this.Opacity = 1.0;
            }
            catch (Exception e2) {
                ex = e2;
                IntelEventLogger.Instance.LogException("Failed to switch to a default phrase! Inner message: " + ex.ToString());
                if (!bClosing) {
                    Module1.LoadStringW(hString, (uint)Resource_properties.IDS_INTERNAL_ERROR2, lpstrText, 300);
                    sErrorMsg = new string(lpstrText);
                    Module1.LoadStringW(hString, (uint)Resource_properties.IDS_TITLE_ERROR, lpstrError, 150);
                    System.Windows.Forms.MessageBox.Show(sErrorMsg, new string(lpstrError), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                    iRestart = (int)restart_mode_.kRestartVRComponent;
                    Close();
                }
            }
        }

        /// <summary>
        /// Hides the main menu and opens the WoV enable page.
        /// </summary>
        private unsafe void wovMasterEnableButton_Click(object sender, System.EventArgs e)
        {
            Exception ex = null;
            try {
                mainmenuPanel.Hide();
                InitWoVEnablePage();
            }
            catch (Exception e2) {
                ex = e2;
                IntelEventLogger.Instance.LogException("Failed to open the WoV enable panel! Inner message: " + ex.ToString());
                if(!bClosing)
                {
                    Module1.LoadStringW(hString, (uint)Resource_properties.IDS_INTERNAL_ERROR2, lpstrText, 300);
                    sErrorMsg = new string(lpstrText);
                    Module1.LoadStringW(hString, (uint)Resource_properties.IDS_TITLE_ERROR, lpstrError, 150);
                    System.Windows.Forms.MessageBox.Show(sErrorMsg, new string(lpstrError), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                    iRestart = (int)restart_mode_.kRestartVRComponent;
                    Close();
                }
            }
        }

        // WOV ENABLE METHODS

        private unsafe void wovMasterEnableBackButton_Click(object sender, System.EventArgs e)
        {
            // Returns from the WoV enable page to the main page.
            Exception ex = null;
            try {
                wovMasterEnablePanel.Hide();
                InitMainPage();
            }
            catch (Exception e2) {
                ex = e2;
                IntelEventLogger.Instance.LogException("WoV master enable back button failed! Inner message: " + ex.ToString());
                if(!bClosing)
                {
                    Module1.LoadStringW(hString, (uint)Resource_properties.IDS_INTERNAL_ERROR2, lpstrText, 300);
                    sErrorMsg = new string(lpstrText);
                    Module1.LoadStringW(hString, (uint)Resource_properties.IDS_TITLE_ERROR, lpstrError, 150);
                    System.Windows.Forms.MessageBox.Show(sErrorMsg, new string(lpstrError), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                    iRestart = (int)restart_mode_.kRestartVRComponent;
                    Close();
                }
            }
        }


        /// <summary>
        /// Updates the second toggle's label and image to match its new Checked state.
        /// </summary>
        private unsafe void wovMasterEnableScriptButton_Click(object sender, EventArgs e)
        {
            Exception ex = null;
            try {
                if (wovMasterEnableScriptButton.Checked) {
                    Module1.LoadStringW(hString, (uint)Resource_properties.IDS_CONFIGURE_ON, lpstrText, 300);
                    wovMasterEnableyesno2Label.Text = new string(lpstrText);
                    wovMasterEnableScriptButton.BackgroundImage = (Image)imageResources.GetObject("toggle_over_on");
                    // bSpeechMasterYes keeps the user's choice for this toggle, so the service
                    // handler can restore it when the service is turned back on.
                    bSpeechMasterYes = true;
                }
                else {
                    Module1.LoadStringW(hString, (uint)Resource_properties.IDS_CONFIGURE_OFF, lpstrText, 300);
                    wovMasterEnableyesno2Label.Text = new string(lpstrText);
                    wovMasterEnableScriptButton.BackgroundImage = (Image)imageResources.GetObject("toggle_over_off");
                    bSpeechMasterYes = false;
                }
            }
            catch (Exception e2) {
                ex = e2;
                IntelEventLogger.Instance.LogException("Handling script button click failed! Inner message: " + ex.ToString());
                if (!bClosing) {
                    Module1.LoadStringW(hString, (uint)Resource_properties.IDS_INTERNAL_ERROR2, lpstrText, 300);
                    sErrorMsg = new string(lpstrText);
                    Module1.LoadStringW(hString, (uint)Resource_properties.IDS_TITLE_ERROR, lpstrError, 150);
                    System.Windows.Forms.MessageBox.Show(sErrorMsg, new string(lpstrError), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                    iRestart = (int)restart_mode_.kRestartVRComponent;
                    Close();
                }
            }
        }

        /// <summary>
        /// Updates the service toggle and makes the second toggle depend on it. Turning the service
        /// on re-enables the second toggle with the state saved in bSpeechMasterYes. Turning it off
        /// forces the second toggle to Off and disables it.
        /// </summary>
        private unsafe void wovMasterEnableServiceButton_Click(object sender, EventArgs e)
        {
            Exception ex = null;
            try {
                if (wovMasterEnableServiceButton.Checked) {
                    Module1.LoadStringW(hString, (uint)Resource_properties.IDS_CONFIGURE_ON, lpstrText, 300);
                    wovMasterEnableyesno1Label.Text = new string(lpstrText);
                    wovMasterEnableServiceButton.BackgroundImage = (Image)imageResources.GetObject("toggle_over_on");
                    // The second toggle uses its "normal" images here. lpstrText ends up holding
                    // On or Off to match its restored state, and the yesno2 label takes that text
                    // after the branch.
                    if (bSpeechMasterYes) {
                        Module1.LoadStringW(hString, (uint)Resource_properties.IDS_CONFIGURE_ON, lpstrText, 300);
                        wovMasterEnableScriptButton.BackgroundImage = (Image)imageResources.GetObject("toggle_normal_on");
                        wovMasterEnableScriptButton.Checked = true;
                    }
                    else {
                        Module1.LoadStringW(hString, (uint)Resource_properties.IDS_CONFIGURE_OFF, lpstrText, 300);
                        wovMasterEnableScriptButton.BackgroundImage = (Image)imageResources.GetObject("toggle_normal_off");
                        wovMasterEnableScriptButton.Checked = false;
                    }
                    wovMasterEnableScriptButton.Enabled = true;
                    wovMasterEnableyesno2Label.Text = new string(lpstrText);
                }
                else {
                    Module1.LoadStringW(hString, (uint)Resource_properties.IDS_CONFIGURE_OFF, lpstrText, 300);
                    wovMasterEnableyesno1Label.Text = new string(lpstrText);
                    wovMasterEnableServiceButton.BackgroundImage = (Image)imageResources.GetObject("toggle_over_off");
                    // bSpeechMasterYes is not changed here. For example, with the second toggle
                    // On, switching the service Off shows it Off and disabled, and switching the
                    // service On again restores it to On.
                    wovMasterEnableyesno2Label.Text = new string(lpstrText);
                    wovMasterEnableScriptButton.BackgroundImage = (Image)imageResources.GetObject("toggle_normal_off_disabled");
                    wovMasterEnableScriptButton.Checked = false;
                    wovMasterEnableScriptButton.Enabled = false;
                }
            }
            catch (Exception e2) {
                ex = e2;
                IntelEventLogger.Instance.LogException("Failed to handle service button click! Inner message: " + ex.ToString());
                if (!bClosing) {
                    Module1.LoadStringW(hString, (uint)Resource_properties.IDS_INTERNAL_ERROR2, lpstrText, 300);
                    sErrorMsg = new string(lpstrText);
                    Module1.LoadStringW(hString, (uint)Resource_properties.IDS_TITLE_ERROR, lpstrError, 150);
                    System.Windows.Forms.MessageBox.Show(sErrorMsg, new string(lpstrError), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                    iRestart = (int)restart_mode_.kRestartVRComponent;
                    Close();
                }
            }
        }

        /// <summary>
        /// Clicking the first On/Off label flips the service toggle and runs its handler directly,
        /// so the dependent second toggle is updated too.
        /// </summary>
        private void wovMasterEnableyesno1Label_Click(object sender, System.EventArgs e)
        {
            wovMasterEnableServiceButton.Checked = (wovMasterEnableServiceButton.Checked == false);
            wovMasterEnableServiceButton_Click(this, e);
        }

        /// <summary>
        /// Clicking the second On/Off label flips the second toggle and runs its handler directly,
        /// which also updates bSpeechMasterYes.
        /// </summary>
        private void wovMasterEnableyesno2Label_Click(object sender, System.EventArgs e)
        {
            wovMasterEnableScriptButton.Checked = (wovMasterEnableScriptButton.Checked == false);
            wovMasterEnableScriptButton_Click(this, e);
        }
    }
}
