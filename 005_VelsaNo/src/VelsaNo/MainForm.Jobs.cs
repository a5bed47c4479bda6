using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace VelsaNo
{
    public unsafe partial class MainForm
    {
        // The worker thread: checks the microphone and the models, brings up the main menu (or the
        // disabled state), then serves the record/enroll/test requests the pages signal.
        private unsafe void MainThread()
        {
            try
            {
                mainThreadOn = true;
                Invoke(new MethodInvoker(GetUsedMicrophoneName));
                if (mainThreadOn)
                {
                    // No microphone with wake-on-voice: the message and the disabled state
                    Invoke(new MethodInvoker(MicrophoneNameComboBoxUpdate));
                }
                if (!mainThreadOn)
                {
                    return;
                }
                try
                {
                    // The microphone gets its copy of the installed language package
                    modelsController.SelectMicrophone(m_microphoneName);
                }
                catch (Exception ex)
                {
                    IntelEventLogger.Instance.LogException("No wake-on-voice models! Inner message: " + ex.ToString());
                    UIUpdateFunc(true, (int)E_Page.E_EXIT);
                    mainThreadOn = false;
                    return;
                }
                UIUpdateFunc(true, (int)E_Page.E_MAINMENU);

                void*[] events = new void*[] { killEvent, hDetectionEvent };
                fixed (void** handles = events)
                {
                    while (mainThreadOn && !bClosing)
                    {
                        uint wait = Module1.WaitForMultipleObjects(2, handles, 0, 0xFFFFFFFF);
                        if (wait == 0 || bClosing)
                        {
                            break;
                        }
                        bRecord = false;
                        bEnroll = false;
                        bTest = false;
                        stop_stream_ = false;
                    }
                }
            }
            catch (Exception ex)
            {
                IntelEventLogger.Instance.LogException("MainThread failed! Inner message: " + ex.ToString());
                if (!bClosing)
                {
                    UIUpdateFunc(true, (int)E_Page.E_EXIT);
                }
            }
        }

        private void DeleteUser(string userName, bool bSaving)
        {
            modelsController.DeleteKeyPhraseModels(userName);
            InitUsersInManaged();
        }

        private void PlayAudioData(int sessionId)
        {
            spPlayer.SoundLocation = programDataSaveDir + "audio_data_" + m_microphoneName + "_" + sSelectedUserName + "_" + sessionId + ".wav";
            spPlayer.Play();
            refresh_ui_ = true;
        }

        private void UpdateDriver(bool bWoVEnabled, bool bSvEnabled, bool bUpdateModels)
        {
            uint status = Module1.WSSetUserModelsAndSv(bSvEnabled ? (uint)m_sensitivity : 0x7FFFFFFFu, 0L);
            if (status != 0u)
            {
                throw new Exception("WSSetUserModelsAndSv FAILED! CalrinoWovSetupStatus: " + status.ToString());
            }
        }

        private void PeakMeterTick()
        {
            int level = Math.Max(0, Math.Min(10, (int)(fPeak * 10)));
            Image meter = (Image)imageResources.GetObject("ml" + level);
            if (recordPanel.Visible)
            {
                recordVolumePictureBox.BackgroundImage = meter;
            }
            else if (securityPanel.Visible)
            {
                securityVolumePictureBox.BackgroundImage = meter;
            }
        }

        private void wovMasterEnableSaveButton_Click(object sender, EventArgs e)
        {
            try
            {
                bWovWasEnabled = wovMasterEnableServiceButton.Checked ? 1 : 0;
                bSpeechMasterYes = wovMasterEnableScriptButton.Checked;
                uint status = Module1.WSSetWovEnable(bWovWasEnabled != 0, bSpeechMasterYes);
                if (status != 0u)
                {
                    throw new Exception("WSSetWovEnable FAILED! CalrinoWovSetupStatus: " + status.ToString());
                }
                wovMasterEnablePanel.Hide();
                InitMainPage();
            }
            catch (Exception ex)
            {
                ShowInternalError("Failed to save the WoV enable settings!", ex);
            }
        }
    }
}
