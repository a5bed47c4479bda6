/*
 * Runs the setup's worker thread and the jobs it serves for the form. MainThread resolves the
 * microphone on the UI thread, gives it a language package through modelsController, reads the
 * current enable flags and shows the main menu. It then waits on the kill and detection events: a
 * signal on hDetectionEvent with bRecord, bEnroll or bTest set runs one recording, enrollment or
 * test, and each 500 ms timeout compares a snapshot of the microphones and asks the UI to refresh
 * when it has changed. RecordPhrase and TestPhrase share stop_stream_ and is_stream_running_ with
 * the UI, and PeakLevel feeds the meter drawn by PeakMeterTick. UpdateDriver hands the registered
 * models and the enable flags to the native setup library, and DeleteUser and the Save button rely
 * on it.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using MicrophoneEndpoints;
using RecognizerLibWrapper;
using WoVSetupNative;

namespace VelsaNo
{
    public unsafe partial class MainForm
    {
        // The test thresholds of the sensitivity levels (m_sensitivity): 0 = no voice-only matching.
        private static readonly float[] s_testThresholds = { 0f, 0.5f, 0.6f, 0.7f, 0.8f, 0.9f };

        // The worker thread: checks the microphone and the models, brings up the main menu (or the
        // disabled state), then serves the record/enroll/test requests the pages signal through
        // hDetectionEvent, and tells the UI when the microphones change.
        private unsafe void MainThread()
        {
            try
            {
                // Set before the UI-thread calls; if they clear it, the thread returns below
                // before any model files are touched.
                mainThreadOn = true;
                // Invoke blocks until the UI thread has run the method, so whatever it sets is in
                // place before the next steps read it.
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
                    // The box is shown through Invoke, so the worker waits for the user to close
                    // it before requesting the exit page.
                    Invoke(new MethodInvoker(() => MessageBox.Show(this, LoadText(Resource_properties.IDS_ERROR) + " " + LoadText(Resource_properties.IDS_INTERNAL_ERROR),
                        LoadText(Resource_properties.IDS_TITLE_ERROR), MessageBoxButtons.OK, MessageBoxIcon.Error)));
                    UIUpdateFunc(true, (int)E_Page.E_EXIT);
                    mainThreadOn = false;
                    return;
                }
                bool enabled, script;
                // A status of 0 means the flags were read; on any other status bWovWasEnabled and
                // bSpeechMasterYes keep their previous values.
                if (Module1.WSGetWovEnable(out enabled, out script) == 0u)
                {
                    bWovWasEnabled = enabled ? 1 : 0;
                    bSpeechMasterYes = script;
                }
                UIUpdateFunc(true, (int)E_Page.E_MAINMENU);

                Microphones watcher = new Microphones();
                // Baseline for the change check made on each idle tick of the loop.
                string micState = MicrophonesState(watcher);
                // Order matters: a wait result of 0 means killEvent and a result of 1 means
                // hDetectionEvent.
                void*[] events = new void*[] { killEvent, hDetectionEvent };
                // Pinned for the whole loop, so the native wait gets a stable address for the two
                // handles on every call.
                fixed (void** handles = events)
                {
                    while (mainThreadOn && !bClosing)
                    {
                        // Waits for either event, not both, for at most 500 ms; a timeout gives a
                        // result that is neither 0 nor 1.
                        uint wait = Module1.WaitForMultipleObjects(2, handles, 0, 500);
                        if (wait == 0 || bClosing)
                        {
                            break;
                        }
                        // Any result other than the detection event, such as a timeout, counts as
                        // an idle tick.
                        if (wait != 1)
                        {
                            // The microphones stand still between requests: look for a change
                            string state = MicrophonesState(watcher);
                            if (state != micState)
                            {
                                micState = state;
                                // BeginInvoke queues the refresh without making the worker wait
                                // for the UI thread.
                                BeginInvoke(uiUpdateCallback);
                            }
                            continue;
                        }
                        // One request is served per signal, checked in this order; a flag that is
                        // still set is served on the next signal.
                        if (bRecord)
                        {
                            RecordPhrase();
                        }
                        else if (bEnroll)
                        {
                            // Cleared before the enrollment runs, so the next signal does not
                            // repeat it.
                            bEnroll = false;
                            recognitionLib.Enroll();
                            UIUpdateFunc(true, (int)E_Page.E_SCORE);
                        }
                        else if (bTest)
                        {
                            TestPhrase();
                        }
                        // Reset after each request, so a stop pressed after the job ended does not
                        // cut short the next one.
                        stop_stream_ = false;
                    }
                }
            }
            catch (Exception ex)
            {
                // The stream is marked stopped; the exit page is skipped when the form is already
                // closing.
                is_stream_running_ = false;
                IntelEventLogger.Instance.LogException("MainThread failed! Inner message: " + ex.ToString());
                if (!bClosing)
                {
                    UIUpdateFunc(true, (int)E_Page.E_EXIT);
                }
            }
        }

        private static string MicrophonesState(Microphones watcher)
        {
            // For microphones A and B with B in use this gives "A|B>B"; any change in names, their
            // order or the used microphone gives a different string.
            return String.Join("|", Microphones.GetNames(true)) + ">" + watcher.GetUsedName();
        }

        // Records phrase iPhrase of the enrollment; its WAV is what Hear plays.
        private void RecordPhrase()
        {
            byte[] audio;
            stop_stream_ = false;
            is_stream_running_ = true;
            // Record polls the lambda to end early and reports levels through PeakLevel while it
            // runs.
            RecordResult result = recognitionLib.Record(() => stop_stream_ || bClosing, PeakLevel, out audio);
            is_stream_running_ = false;
            // Cleared only after the capture, so the flag stays set for the whole recording.
            bRecord = false;
            // While closing, no result is stored and no page update is made.
            if (bClosing)
            {
                return;
            }
            if (result == RecordResult.Ok)
            {
                // Only a successful recording replaces the enrollment phrase at index iPhrase.
                recognitionLib.SetEnrollmentPhrase(iPhrase, audio);
                Directory.CreateDirectory(programDataSaveDir);
                using (MemoryStream stream = new MemoryStream())
                {
                    WriteWaveDataToStream(stream, (uint)audio.Length, audio, iPhrase);
                }
            }
            // Stored as an int for the record page; failed and stopped recordings land here too.
            m_recordResult = (int)result;
            // refresh_ui_ lets the record and hear buttons' hover handlers change their look
            // again.
            refresh_ui_ = true;
            UIUpdateFunc(true, (int)E_Page.E_RECORD);
        }

        // Listens for one phrase and marks the test passed or failed at the chosen level.
        private void TestPhrase()
        {
            byte[] audio;
            // Cleared at once, unlike bRecord, so the request is consumed whatever the recording
            // gives.
            bTest = false;
            stop_stream_ = false;
            is_stream_running_ = true;
            RecordResult result = recognitionLib.Record(() => stop_stream_ || bClosing, PeakLevel, out audio);
            is_stream_running_ = false;
            // A user stop or closing ends silently, without marking the test as stopped.
            if (result == RecordResult.Stopped || bClosing)
            {
                return;
            }
            // For example m_sensitivity 3 gives 0.7; the index must lie in 0..5.
            float threshold = s_testThresholds[m_sensitivity];
            if (result == RecordResult.Ok)
            {
                float score = recognitionLib.Test(audio, testOnlyOneUser);
                IntelEventLogger.Instance.LogMessage("Test score " + score + " at threshold " + threshold,
                    System.Diagnostics.EventLogEntryType.Information);
                // Invoke waits until the result is shown, so it always comes before the stopped
                // mark.
                Invoke(new MethodInvoker(() => TestEnrollmentResult(threshold, score)));
            }
            // Nothing was heard when too quiet; the test stops either way
            Invoke(new MethodInvoker(MarkTestAsStopped));
        }

        private void PeakLevel(float peak)
        {
            fPeak = peak;
            // BeginInvoke needs a window handle, so peaks that arrive before the handle exists or
            // during closing only update fPeak.
            if (!bClosing && IsHandleCreated)
            {
                BeginInvoke(uiUpdateOnPeakTick);
            }
        }

        // bSaving false: userName's models go, the recognizer and the driver keep the remaining ones.
        // bSaving true (Save over a registered user): userName is that user's models folder, whose
        // models a new enrollment replaces; with none (Configure) they stay.
        private void DeleteUser(string userName, bool bSaving)
        {
            if (bSaving)
            {
                // Only when a new enrollment exists: the files directly in that folder are deleted
                // and the recognizer adds the folder as the user.
                if (recognitionLib.HasEnrolledUser)
                {
                    foreach (string file in Directory.GetFiles(userName))
                    {
                        File.Delete(file);
                    }
                    recognitionLib.AddUser(userName);
                }
                return;
            }
            // The folder goes first so the reload and UpdateDriver see only the remaining key
            // phrases; the driver keeps the current security toggle and the last known enable
            // state.
            modelsController.DeleteKeyPhraseModels(userName);
            InitUsersInManaged();
            UpdateDriver(true, securityEnableButton.Checked, bWovWasEnabled != 0);
        }

        private void PlayAudioData(int sessionId)
        {
            // programDataSaveDir must end with a separator; microphone Mic, user Bob and session 2
            // give audio_data_Mic_Bob_2.wav.
            spPlayer.SoundLocation = programDataSaveDir + "audio_data_" + m_microphoneName + "_" + sSelectedUserName + "_" + sessionId + ".wav";
            // SoundPlayer.Play plays on another thread, so this returns at once.
            spPlayer.Play();
            refresh_ui_ = true;
        }

        // Hands the driver settings to the setup library: with bModels the microphone's user models
        // and the voice-only matching sensitivity (none when bSvEnabled is off), then the enable flags.
        private void UpdateDriver(bool bModels, bool bSvEnabled, bool bWovEnabled)
        {
            uint status;
            if (bModels)
            {
                string[] keyPhrases = null;
                string[,] files = null;
                // count covers only key phrases that have both model files; files has at least
                // MaxKeyPhrases rows, and the rows past count stay null.
                int count = modelsController.GetKeyPhrasesFiles(ref keyPhrases, ref files);
                // With no complete models a zero handle is passed.
                long userModels = count > 0 ? WoVSetup.AllocUserModels(files, count) : 0L;
                try
                {
                    // With security on and a level above 0 the threshold is scaled by 256, so 0.7
                    // gives 179; otherwise 0x7FFFFFFF is passed.
                    status = Module1.WSSetUserModelsAndSv(bSvEnabled && m_sensitivity > 0 ? (uint)(s_testThresholds[m_sensitivity] * 256) : 0x7FFFFFFFu, userModels);
                }
                finally
                {
                    // In finally, so the allocation is released even when the native call throws.
                    WoVSetup.FreeUserModels(userModels);
                }
                if (status != 0u)
                {
                    throw new Exception("WSSetUserModelsAndSv FAILED! CalrinoWovSetupStatus: " + status.ToString());
                }
            }
            // The second flag can be true only while wake on voice itself is being turned on.
            status = Module1.WSSetWovEnable(bWovEnabled, bWovEnabled && bSpeechMasterYes);
            if (status != 0u)
            {
                throw new Exception("WSSetWovEnable FAILED! CalrinoWovSetupStatus: " + status.ToString());
            }
            // Updated only after both native calls succeed; a throw leaves the old value.
            bWovWasEnabled = bWovEnabled ? 1 : 0;
        }

        private void PeakMeterTick()
        {
            // The peak is scaled to 0..10 and clamped: 0.37 picks ml3 and 1.2 picks ml10.
            int level = Math.Max(0, Math.Min(10, (int)(fPeak * 10)));
            Image meter = (Image)imageResources.GetObject("ml" + level);
            // Only the visible one of the two panels gets the meter; with neither visible the
            // image is dropped.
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
                // false sends only the enable flags; the stored models are left as they are.
                UpdateDriver(false, securityEnableButton.Checked, wovMasterEnableServiceButton.Checked);
                wovMasterEnablePanel.Hide();
                InitMainPage();
            }
            catch (Exception ex)
            {
                // On failure the panel stays open and the main page is not rebuilt.
                ShowInternalError("Failed to save the WoV enable settings!", ex);
            }
        }
    }
}
