using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Drawing;
using System.Media;
using System.Windows.Forms;
using System.Resources;

namespace VelsaNo
{
    public partial class MainForm : Form
    {
        // This method updates the UI for mic list change
        // It will also validate the microphone used changes
        private unsafe void UpdateUIOnMicListChange()
        {
            recordButton.Enabled = true;
            securityButton.Enabled = true;
            recordMicrophoneSelectComboBox.Show();
            record1Button.Enabled = true;
            securityTryButton.Enabled = true;
            // For Voice Register enrollment section
            if (recordPanel.Visible)
            {
                // In case there are already at least one checked buttons
                if (record1Button.Checked || record2Button.Checked || record3Button.Checked)
                {
                    // Hide the volume image
                    recordVolumePictureBox.Hide();
                    recordQuietLabel.Hide();
                    recordEnoughLabel.Hide();
                    recordLoudLabel.Hide();
                }
                if (RecordVoicePhrase1)
                {
                    record2Button.Enabled = true;
                }
                if (RecordVoicePhrase2)
                {
                    record3Button.Enabled = true;
                }
                if (RecordVoicePhrase1 || RecordVoicePhrase2 || RecordVoicePhrase3)
                {
                    if (micControlLib.HasUsedMicrophoneChanged())
                    {
                        // Show the message and return
                        Module1.LoadStringW(hString, 113, lpstrText, 300);
                        sErrorMsg = new string(lpstrText);
                        Module1.LoadStringW(hString, 114, lpstrText, 300);
                        sErrorMsg += new string(lpstrText);
                        Module1.LoadStringW(hString, 277, lpstrError, 150);
                        System.Windows.Forms.MessageBox.Show(this, sErrorMsg, new string(lpstrError),
                            MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                }
                MicrophoneNameComboBoxUpdate();
            }
            else if (securityPanel.Visible)
            {
                if (securityTryButton.Checked)
                {
                    securityTryButton.Checked = false;
                }
                SecurityCheck();
            }
            // In 'User' part, we have to refresh the UI accordingly
            // that is why calling the following function because
            // 'User' part is depending on the data validity
            else if (userPanel.Visible)
            {
                GetOldestUsedMicrophoneName();
            }
        }

        /* This method will test the enrollment results and then
           determine whether the voice data is stolen or not*/
        private unsafe void TestEnrollmentResult(float threshold, float result)
        {
            Exception tempException = null;
            try
            {
                securitySpeakLabel.Hide();
                // Check first whether this is a first test
                if (threshold == 0)
                {
                    // We should share the first test voice phrase regardless of sensitivity
                    securityTestFailedLabel.Hide();
                    securityTestSuccessLabel.Show();
                    if (securityEnableButton.Checked)
                    {
                        if (securitySensitivityTrackBar.Value == 0)
                        {
                            // High Sensitivity
                            bLowPassed = true;
                        }
                        else if (securitySensitivityTrackBar.Value == 1)
                        {
                            // Medium High Sensitivity
                            bMediumLowPassed = true;
                        }
                        else if (securitySensitivityTrackBar.Value == 2)
                        {
                            // Medium Sensitivity
                            bMediumPassed = true;
                        }
                        else if (securitySensitivityTrackBar.Value == 3)
                        {
                            // Medium Low Sensitivity
                            bMediumHighPassed = true;
                        }
                        else if (securitySensitivityTrackBar.Value == 4)
                        {
                            // Low Sensitivity
                            bHighPassed = true;
                        }
                    }
                    else
                    {
                        bAnyonePassed = true;
                    }
                    securitySaveButton.Enabled = true;
                    spPlayer.SoundLocation = sDataDir + @"accepted.wav";
                    spPlayer.Play();
                }
                else if (result >= threshold)
                {
                    securityTestFailedLabel.Hide();
                    securityTestSuccessLabel.Show();
                    if (securityEnableButton.Checked)
                    {
                        if (securitySensitivityTrackBar.Value == 0)
                        {
                            // High Sensitivity
                            bLowPassed = true;
                        }
                        else if (securitySensitivityTrackBar.Value == 1)
                        {
                            // Medium High Sensitivity
                            bMediumLowPassed = true;
                        }
                        else if (securitySensitivityTrackBar.Value == 2)
                        {
                            // Medium Sensitivity
                            bMediumPassed = true;
                        }
                        else if (securitySensitivityTrackBar.Value == 3)
                        {
                            // Medium Low Sensitivity
                            bMediumHighPassed = true;
                        }
                        else if (securitySensitivityTrackBar.Value == 4)
                        {
                            // Low Sensitivity
                            bHighPassed = true;
                        }
                    }
                    else
                    {
                        bAnyonePassed = true;
                    }
                    securitySaveButton.Enabled = true;
                    spPlayer.SoundLocation = sDataDir + @"accepted.wav";
                    spPlayer.Play();
                }
                else
                {
                    securityTestSuccessLabel.Hide();
                    securityTestFailedLabel.Show();
                    spPlayer.SoundLocation = sDataDir + @"rejected.wav";
                    spPlayer.Play();
                }
                refresh_ui_ = true;
                UIUpdateFunc(false, (int)E_Page.E_SECURITY);
            }
            catch (Exception ex)
            {
                tempException = ex;
                IntelEventLogger.Instance.LogException("Testing enrollment results failed! " +
                    "Inner message: " + tempException.ToString());
                refresh_ui_ = true;
                // We have to check whether this app is on closing
                // because there is no need to show this when the app is on closing
                if (!bClosing)
                {
                    Module1.LoadStringW(hString, (uint)Resource_properties.IDS_INTERNAL_ERROR2, lpstrText, 300);
                    sErrorMsg = new string(lpstrText);
                    Module1.LoadStringW(hString, (uint)Resource_properties.IDS_TITLE_ERROR, lpstrError, 150);
                    System.Windows.Forms.MessageBox.Show(sErrorMsg, new string(lpstrError), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // Set up restart flag for easy restart
                    iRestart = (int)restart_mode_.kRestartVRComponent;
                    this.Close();
                }
            }
        }

        // This method will mark the test button as stopped
        private unsafe void MarkTestAsStopped()
        {
            securityTryButton.Checked = false;
            securityVolumePictureBox.Hide();
            securityQuietLabel.Hide();
            securityEnoughLabel.Hide();
            securityLoudLabel.Hide();

            securityEnableButton.Enabled = true;

            Module1.LoadStringW(hString, (uint)Resource_properties.IDS_TEST, lpstrText, 300);
            securityTryButton.Text = new string(lpstrText);
            securityTryButton.Image = (Image)imageResources.GetObject("mic");
            securitySpeakLabel.Hide();
        }

        // This method will get the microphone which has an LPE package
        private unsafe void GetOldestUsedMicrophoneName()
        {
            try
            {
                // Check whether any LPE package exists
                if (modelsController.LpePackageExists(m_microphoneName) == false)
                {
                    // Get the list of microphones
                    string[] micsList = modelsController.GetMicsList();
                    if (micsList != null)
                    {
                        for (int i = 0; i < micsList.Length; ++i)
                        {
                            // Check whether LPE package exists
                            if (modelsController.LpePackageExists(micsList[i]))
                            {
                                m_microphoneName = micsList[i];
                                break;
                            }
                        }
                    }
                }
                if (!String.IsNullOrEmpty(m_microphoneName))
                {
                    // Configure the microphone
                    modelsController.SelectMicrophone(m_microphoneName);
                }
            }
            catch (Exception ex)
            {
                Exception tempException = null;
                tempException = ex;
                IntelEventLogger.Instance.LogException("GetOldestUsedMicrophoneName failed! " +
                    "Inner message: " + tempException.ToString());
                // We have to check whether this app is on closing
                // because there is no need to show this when the app is on closing
                if (!bClosing)
                {
                    Module1.LoadStringW(hString, 155, lpstrText, 300);
                    sErrorMsg = new string(lpstrText);
                    Module1.LoadStringW(hString, 156, lpstrText, 300);
                    sErrorMsg += new string(lpstrText);
                    Module1.LoadStringW(hString, (uint)Resource_properties.IDS_TITLE_ERROR, lpstrError, 150);
                    System.Windows.Forms.MessageBox.Show(this, sErrorMsg, new string(lpstrError),
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // Set up restart flag for easy restart
                    iRestart = (int)restart_mode_.kRestartVRComponent;
                    this.Close();
                }
            }
        }

        // This method gets device name
        private unsafe void GetUsedMicrophoneName()
        {
            Exception tempException = null;
            try
            {
                m_microphoneName = micControlLib.GetUsedMicrophoneName();
            }
            catch (Exception ex)
            {
                tempException = ex;
                // We have to check whether this app is on closing
                // because there is no need to show this when the app is on closing
                if (!bClosing)
                {
                    IntelEventLogger.Instance.LogException("GetUsedMicrophoneName failed! " +
                    "Inner message: " + tempException.ToString());

                    Module1.LoadStringW(hString, (uint)Resource_properties.IDS_ERROR, lpstrText, 300);
                    sErrorMsg = new string(lpstrText);
                    Module1.LoadStringW(hString, (uint)Resource_properties.IDS_INTERNAL_ERROR, lpstrText, 300);
                    // Adding space after error message
                    sErrorMsg += " " + new string(lpstrText);
                    Module1.LoadStringW(hString, (uint)Resource_properties.IDS_TITLE_ERROR, lpstrError, 150);
                    System.Windows.Forms.MessageBox.Show(this, sErrorMsg, new string(lpstrError),
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // Set device state to disabled
                    UIUpdateFunc(false, (int)E_Page.E_EXIT);
                    mainThreadOn = false;
                }
            }
        }

        // This method updates Microphone name combo box
        private unsafe void MicrophoneNameComboBoxUpdate()
        {
            Exception tempException = null;
            int itemSelected;
            try
            {
                recordMicrophoneSelectComboBox.Items.Clear();
                itemSelected = 0;            
                List<String> namesList = new List<string>();
                itemSelected = micControlLib.GetMicrophonesNamesList(m_listUnsupportedMicrophones, ref namesList);
                if (itemSelected == -1)
                {
                    IntelEventLogger.Instance.LogException(
                        "No device supports WoV!\n\rCheck whether audio controller and audio devices are running properly and have a proper drives.");
                    Module1.LoadStringW(hString, 153, lpstrText, 300);
                    sErrorMsg = new string(lpstrText);
                    Module1.LoadStringW(hString, 156, lpstrText, 300);
                    sErrorMsg += new string(lpstrText);
                    Module1.LoadStringW(hString, (uint)Resource_properties.IDS_TITLE_ERROR, lpstrError, 150);
                    System.Windows.Forms.MessageBox.Show(this, sErrorMsg, new string(lpstrError),
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // Set device state to disabled
                    UIUpdateFunc(false, (int)E_Page.E_EXIT);
                    mainThreadOn = false;
                }
                else
                {
                    for (int i = 0; i < namesList.Count; ++i)
                    {
                        IntelEventLogger.Instance.LogMessage("Adding device: " + namesList[i],
                            System.Diagnostics.EventLogEntryType.Information);
                        recordMicrophoneSelectComboBox.Items.Add(namesList[i]);
                    }
                    recordMicrophoneSelectComboBox.SelectedIndex = itemSelected;
                }
            }
            catch (Exception ex)
            {
                tempException = ex;
                IntelEventLogger.Instance.LogException("Mic combo box update failed! " +
                    "Inner message: " + tempException.ToString());
                // We have to check whether this app is on closing
                // because there is no need to show this when the app is on closing
                if (!bClosing)
                {
                    Module1.LoadStringW(hString, 155, lpstrText, 300);
                    sErrorMsg = new string(lpstrText);
                    Module1.LoadStringW(hString, 156, lpstrText, 300);
                    sErrorMsg += new string(lpstrText);
                    Module1.LoadStringW(hString, (uint)Resource_properties.IDS_TITLE_ERROR, lpstrError, 150);
                    System.Windows.Forms.MessageBox.Show(this, sErrorMsg, new string(lpstrError),
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // Set device state to disabled
                    UIUpdateFunc(false, (int)E_Page.E_EXIT);
                    mainThreadOn = false;
                }
            }
        }
    }
}
