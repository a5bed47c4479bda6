/*
 * Drives page changes for a voice enrollment wizard. UIUpdateFunc is the single entry point that
 * lays out and refreshes the main menu, recording, score and exit screens, and it moves itself
 * onto the UI thread when asked. The layout code shrinks fonts and control sizes through
 * ResizeFont and Resizes until the form fits in 95% of the primary screen's working height, then
 * re-anchors the bottom buttons using the shared iSpace margin. The recording screen reads state
 * set elsewhere (m_recordResult, iPhrase, the RecordVoicePhrase flags and is_stream_running_), and
 * ActivateRecordPanel switches that screen into its recording look. InitUsersInManaged removes key
 * phrases whose model files are gone before handing the remaining files to the recognizer, and
 * WriteWaveDataToStream saves captured audio as a 16 kHz mono 16-bit WAV file.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using RecognizerLibWrapper;
using IntelModelsControllerLib;
using Microsoft.Win32;
using System.Runtime.InteropServices.ComTypes;
using System.Security.AccessControl;
using System.Security.Principal;

namespace VelsaNo
{
    public partial class MainForm : Form
    {
        //This function is for cross-thread invoke
        private unsafe void UIUpdateFunc([MarshalAs(UnmanagedType.U1)] bool bInvokeRequired, int iFunc)
        {
            // iFunc is an E_Page value cast to int. E_MAINMENU, E_RECORD, E_SCORE and E_EXIT
            // change the UI, while E_SECURITY and any other value fall through with no effect.
            // When mainThreadOn is false, only E_EXIT is handled. Any exception is logged and,
            // unless the form is closing, the form is reset to the bare main menu and an error box
            // is shown.
            Exception ex = null;
            MainForm.UIFuncDelegate method = null;
            try
            {
                if (bInvokeRequired && this != null)
                {
                    // The delegate points back at this same method, so the work runs again on the
                    // UI thread with bInvokeRequired set to false. That second call takes the
                    // branches below instead of invoking again.
                    method = new MainForm.UIFuncDelegate(this.UIUpdateFunc);
                    // Control.Invoke blocks the calling thread until the UI thread has run the
                    // call, so the UI is already updated when this returns.
                    this.Invoke(method, new object[] { false, iFunc });

                }
                else if (this.mainThreadOn)
                {
                    if (iFunc == (int)E_Page.E_MAINMENU)
                    {
                        // Each pass scales the whole form by the ratio that brings it to 95% of
                        // the working area height, then trims the height back to the lowest bottom
                        // button. The loop repeats because trimming and re-arranging can leave the
                        // form still too tall. Example: a working height of 1000 and a form height
                        // of 1200 give a factor of 950 / 1200 ≈ 0.79.
                        while (true)
                        {
                            double num = Screen.PrimaryScreen.WorkingArea.Height;
                            if (this.Height <= num * 0.95)
                            {
                                break;
                            }
                            double num2 = (float)(Screen.PrimaryScreen.WorkingArea.Height * 0.95) / (double)this.Height;
                            // Fonts and sizes, and the iSpace margin two lines below, are all
                            // scaled by the same factor so spacing stays in proportion to the
                            // controls.
                            this.ResizeFont(this.Controls, (float)num2);
                            this.Resizes(this.Controls, (float)num2);
                            this.iSpace = (float)(this.iSpace * num2);
                            Size size = new Size((int)(this.Width * num2), (int)(this.Height * num2));
                            this.Size = size;
                            // The arrange calls run after the resize because they place controls
                            // from the new sizes and iSpace, and the button positions read next
                            // depend on them.
                            this.mainmenuPanelElementsLocationArrange();
                            this.recordPanelElementsLocationArrange();
                            this.securityPanelElementsLocationArrange();
                            int num3;
                            // The new height is the largest bottom edge plus one iSpace among the
                            // main menu Exit, record Next and security Back buttons, so none of
                            // those panels loses its last button.
                            if (this.mainmenuExitButton.Location.Y + this.mainmenuExitButton.Height + (double)this.iSpace > this.recordNextButton.Location.Y + this.recordNextButton.Height + (double)this.iSpace)
                            {
                                num3 = (int)(this.mainmenuExitButton.Location.Y + this.mainmenuExitButton.Height + (double)this.iSpace);
                            }
                            else
                            {
                                num3 = (int)(this.recordNextButton.Location.Y + this.recordNextButton.Height + (double)this.iSpace);
                            }
                            int num4;
                            if (num3 > this.securityBackButton.Location.Y + this.securityBackButton.Height + (double)this.iSpace)
                            {
                                num4 = num3;
                            }
                            else
                            {
                                num4 = (int)(this.securityBackButton.Location.Y + this.securityBackButton.Height + (double)this.iSpace);
                            }
                            Size size2 = new Size(this.Width, num4);
                            this.Size = size2;
                        }
                        // The width is the wider of the main title and the security title, plus an
                        // iSpace margin on each side. Example: title widths 300 and 340 with
                        // iSpace 10 give a form width of 340 + 20 = 360.
                        int num5 = (int)(this.mainmenuMainLabel.Width + this.iSpace * 2f);
                        if (num5 < this.securitypaneltitleLabel.Width + this.iSpace * 2f)
                        {
                            num5 = (int)(this.securitypaneltitleLabel.Width + this.iSpace * 2f);
                        }
                        Size size3 = new Size(num5, this.Height);
                        this.Size = size3;
                        // All six panels are arranged for the final width before the height is
                        // measured, since their bottom buttons move with the layout.
                        this.mainmenuPanelElementsLocationArrange();
                        this.userPanelElementsLocationArrange();
                        this.recordPanelElementsLocationArrange();
                        this.securityPanelElementsLocationArrange();
                        this.wovMasterEnablePanelElementsLocationArrange();
                        this.deletePanelElementsLocationArrange();
                        int num6;
                        if (this.mainmenuExitButton.Location.Y + this.mainmenuExitButton.Height + (double)this.iSpace > this.recordNextButton.Location.Y + this.recordNextButton.Height + (double)this.iSpace)
                        {
                            num6 = (int)(this.mainmenuExitButton.Location.Y + this.mainmenuExitButton.Height + (double)this.iSpace);
                        }
                        else
                        {
                            num6 = (int)(this.recordNextButton.Location.Y + this.recordNextButton.Height + (double)this.iSpace);
                        }
                        int num7;
                        if (num6 > this.securityBackButton.Location.Y + this.securityBackButton.Height + (double)this.iSpace)
                        {
                            num7 = num6;
                        }
                        else
                        {
                            num7 = (int)(this.securityBackButton.Location.Y + this.securityBackButton.Height + (double)this.iSpace);
                        }
                        Size size4 = new Size(this.Width, num7);
                        this.Size = size4;
                        // The bottom buttons are now pinned to the final form size. Left-hand
                        // buttons go at x = iSpace and right-hand buttons at Width minus their
                        // width minus iSpace, each with its bottom edge iSpace above the form's
                        // bottom. Example: Width 360, an 80x30 button, iSpace 10 and Height 500
                        // put a right-hand button at (270, 460).
                        Point point = new Point((int)this.iSpace, (int)(this.Height - this.mainmenuExitButton.Height - (double)this.iSpace));
                        this.mainmenuExitButton.Location = point;
                        Point point2 = new Point((int)(this.Width - this.userNextButton.Width - (double)this.iSpace), (int)(this.Height - this.userNextButton.Height - (double)this.iSpace));
                        this.userNextButton.Location = point2;
                        Point point3 = new Point((int)this.iSpace, (int)(this.Height - this.userBackButton.Height - (double)this.iSpace));
                        this.userBackButton.Location = point3;
                        Point point4 = new Point((int)(this.Width - this.recordNextButton.Width - (double)this.iSpace), (int)(this.Height - this.recordNextButton.Height - (double)this.iSpace));
                        this.recordNextButton.Location = point4;
                        // The left-hand button on each page copies the Y of its right-hand
                        // partner, so the pair lines up even if their heights differ.
                        Point point5 = new Point((int)this.iSpace, this.recordNextButton.Location.Y);
                        this.recordCancelButton.Location = point5;
                        Point point6 = new Point((int)(this.Width - this.securitySaveButton.Width - (double)this.iSpace), (int)(this.Height - this.securitySaveButton.Height - (double)this.iSpace));
                        this.securitySaveButton.Location = point6;
                        Point point7 = new Point((int)this.iSpace, this.securitySaveButton.Location.Y);
                        this.securityBackButton.Location = point7;
                        Point point8 = new Point((int)(this.Width - this.wovMasterEnableSaveButton.Width - (double)this.iSpace), (int)(this.Height - this.wovMasterEnableSaveButton.Height - (double)this.iSpace));
                        this.wovMasterEnableSaveButton.Location = point8;
                        Point point9 = new Point((int)this.iSpace, this.wovMasterEnableSaveButton.Location.Y);
                        this.wovMasterEnableBackButton.Location = point9;
                        Point point10 = new Point((int)(this.Width - this.deleteProfileButton.Width - (double)this.iSpace), (int)(this.Height - this.deleteProfileButton.Height - (double)this.iSpace));
                        this.deleteProfileButton.Location = point10;
                        Point point11 = new Point((int)this.iSpace, this.deleteProfileButton.Location.Y);
                        this.deleteCancelButton.Location = point11;
                        // InitMainPage runs last, after every position is final.
                        this.InitMainPage();
                    }
                    else if (iFunc == (int)E_Page.E_RECORD)
                    {
                        // When refresh_ui_ is set, the three record buttons return to their idle
                        // look, with the hover image and color kept for any button the mouse is
                        // over. The volume meter is hidden and the controls that
                        // ActivateRecordPanel locked are enabled again.
                        if (this.refresh_ui_)
                        {
                            if (this.bMouseRecord1ButtonEntered)
                            {
                                Color color = Color.FromArgb(255, Color.FromArgb(39372));
                                this.record1Button.ForeColor = color;
                                this.record1Button.Image = (Image)this.imageResources.GetObject("record_over");
                            }
                            else
                            {
                                Color color2 = Color.FromArgb(255, Color.FromArgb(878983));
                                this.record1Button.ForeColor = color2;
                                this.record1Button.Image = (Image)this.imageResources.GetObject("record");
                            }
                            if (this.bMouseRecord2ButtonEntered)
                            {
                                Color color3 = Color.FromArgb(255, Color.FromArgb(39372));
                                this.record2Button.ForeColor = color3;
                                this.record2Button.Image = (Image)this.imageResources.GetObject("record_over");
                            }
                            else
                            {
                                Color color4 = Color.FromArgb(255, Color.FromArgb(878983));
                                this.record2Button.ForeColor = color4;
                                this.record2Button.Image = (Image)this.imageResources.GetObject("record");
                            }
                            if (this.bMouseRecord3ButtonEntered)
                            {
                                Color color5 = Color.FromArgb(255, Color.FromArgb(39372));
                                this.record3Button.ForeColor = color5;
                                this.record3Button.Image = (Image)this.imageResources.GetObject("record_over");
                            }
                            else
                            {
                                Color color6 = Color.FromArgb(255, Color.FromArgb(878983));
                                this.record3Button.ForeColor = color6;
                                this.record3Button.Image = (Image)this.imageResources.GetObject("record");
                            }
                            this.recordVolumePictureBox.BackgroundImage = (Image)this.imageResources.GetObject("ml0");
                            this.recordVolumePictureBox.Hide();
                            this.recordQuietLabel.Hide();
                            this.recordEnoughLabel.Hide();
                            this.recordLoudLabel.Hide();
                            this.recordExpertSettingsButton.Enabled = true;
                            this.recordMicrophoneSelectComboBox.Enabled = true;
                            this.recordCancelButton.Enabled = true;
                        }
                        // Results are handled only once the audio stream has stopped; while it
                        // runs, only the reset of m_recordResult at the end of this branch
                        // happens.
                        if (!this.is_stream_running_)
                        {
                            if (this.m_recordResult == (int)E_RecordResult.R_OK)
                            {
                                this.recordWarningPictureBox.Image = (Image)this.imageResources.GetObject("checkmark_success");
                                Color color7 = Color.FromArgb(255, Color.FromArgb(52224));
                                this.recordWarningLabel.ForeColor = color7;
                                this.recordWarningPanel.Show();
                                // The path is built by plain concatenation, so sDataDir must end
                                // with a directory separator.
                                this.spPlayer.SoundLocation = this.sDataDir + "stop.wav";
                                this.spPlayer.Play();
                                // iPhrase selects which of the three phrase flags this successful
                                // take marks as recorded; a value outside 0 to 2 marks none.
                                if (this.iPhrase == 0)
                                {
                                    this.RecordVoicePhrase1 = true;
                                }
                                else if (this.iPhrase == 1)
                                {
                                    this.RecordVoicePhrase2 = true;
                                }
                                else if (this.iPhrase == 2)
                                {
                                    this.RecordVoicePhrase3 = true;
                                }
                                // With all three phrases recorded, every record and navigation
                                // button is locked while the recognizer's score is checked.
                                if (this.RecordVoicePhrase1 && this.RecordVoicePhrase2 && this.RecordVoicePhrase3)
                                {
                                    this.record1Button.Enabled = false;
                                    this.record2Button.Enabled = false;
                                    this.record3Button.Enabled = false;
                                    this.recordCancelButton.Enabled = false;
                                    this.recordNextButton.Enabled = false;
                                    Module1.LoadStringW(this.hString, 292u, this.lpstrText, 300);
                                    this.recordWarningLabel.Text = new string(this.lpstrText);
                                    this.fScore = this.recognitionLib.ReturnScore();
                                    // A score below 0.5 discards the three takes. The record
                                    // elements and the temporary user are reset and the rejection
                                    // panel is shown. The method then returns early, so the
                                    // per-button caption updates below do not run.
                                    if (this.fScore < 0.5)
                                    {
                                        this.recordCancelButton.Enabled = true;
                                        this.InitRecordElements();
                                        this.recognitionLib.InitTempUser();
                                        Module1.LoadStringW(this.hString, 408u, this.lpstrText, 300);
                                        this.recordPhraseRejectedLabel.Text = new string(this.lpstrText);
                                        this.recordPhraseRejectedPanel.Show();
                                        this.m_recordResult = (int)E_RecordResult.R_NONE;
                                        return;
                                    }
                                    else
                                    {
                                        // Otherwise the enroll flag is set and hDetectionEvent is
                                        // signaled, which lets whatever waits on that event go on.
                                        this.bEnroll = true;
                                        Module1.SetEvent(this.hDetectionEvent);
                                    }
                                }
                            }
                            else if (this.m_recordResult == (int)E_RecordResult.R_TOO_QUIET)
                            {
                                this.spPlayer.SoundLocation = this.sDataDir + "rejected.wav";
                                this.spPlayer.Play();
                                this.recordWarningPictureBox.Image = (Image)this.imageResources.GetObject("warning");
                                Color color8 = Color.FromArgb(255, Color.FromArgb(16776960));
                                this.recordWarningLabel.ForeColor = color8;
                                this.recordWarningPanel.Show();
                                // After a too-quiet take, only the button for the same phrase
                                // stays enabled, so the user must record that phrase again.
                                if (this.iPhrase == 0)
                                {
                                    this.record1Button.Enabled = true;
                                    this.record2Button.Enabled = false;
                                    this.record3Button.Enabled = false;
                                }
                                else if (this.iPhrase == 1)
                                {
                                    this.record2Button.Enabled = true;
                                    this.record1Button.Enabled = false;
                                    this.record3Button.Enabled = false;
                                }
                                else if (this.iPhrase == 2)
                                {
                                    this.record3Button.Enabled = true;
                                    this.record1Button.Enabled = false;
                                    this.record2Button.Enabled = false;
                                }
                            }
                            else if (this.m_recordResult == (int)E_RecordResult.R_STOPPED)
                            {
                                // A stopped take unlocks Next and shows the accepted panel only
                                // when all three phrases are already recorded.
                                if (this.RecordVoicePhrase1 && this.RecordVoicePhrase2 && this.RecordVoicePhrase3)
                                {
                                    this.recordNextButton.Enabled = true;
                                    this.recordPhraseAcceptedPanel.Show();
                                }
                                if (this.iPhrase == 0)
                                {
                                    this.record1Button.Enabled = true;
                                    this.record2Button.Enabled = false;
                                    this.record3Button.Enabled = false;
                                }
                                else if (this.iPhrase == 1)
                                {
                                    this.record2Button.Enabled = true;
                                    this.record1Button.Enabled = false;
                                    this.record3Button.Enabled = false;
                                }
                                else if (this.iPhrase == 2)
                                {
                                    this.record3Button.Enabled = true;
                                    this.record1Button.Enabled = false;
                                    this.record2Button.Enabled = false;
                                }
                            }
                            // This block sets each record button's caption and unlocks the next
                            // phrase. Example: iPhrase 0 with R_OK sets RecordVoicePhrase1, so
                            // record1 gets caption 287 and both record1 and record2 become
                            // enabled, while record3 stays off.
                            if (this.RecordVoicePhrase1)
                            {
                                if (!this.RecordVoicePhrase2 && this.m_recordResult == (int)E_RecordResult.R_OK)
                                {
                                    Module1.LoadStringW(this.hString, 287u, this.lpstrText, 300);
                                    this.record1Button.Text = new string(this.lpstrText);
                                    this.record1Button.Enabled = true;
                                    if (this.m_recordResult == (int)E_RecordResult.R_OK)
                                    {
                                        this.record2Button.Enabled = true;
                                    }
                                }
                                this.recordHear1Button.Show();
                            }
                            else
                            {
                                this.record1Button.Text = this.strRecord;
                            }
                            if (this.RecordVoicePhrase2)
                            {
                                // Once phrase 3 is also recorded this condition is false, so the
                                // buttons locked for scoring are not enabled again here.
                                if (!this.RecordVoicePhrase3 && this.m_recordResult == (int)E_RecordResult.R_OK)
                                {
                                    Module1.LoadStringW(this.hString, 287u, this.lpstrText, 300);
                                    this.record2Button.Text = new string(this.lpstrText);
                                    this.record2Button.Enabled = true;
                                    if (this.m_recordResult == (int)E_RecordResult.R_OK)
                                    {
                                        this.record3Button.Enabled = true;
                                    }
                                }
                                this.recordHear2Button.Show();
                            }
                            else
                            {
                                this.record2Button.Text = this.strRecord;
                            }
                            if (this.RecordVoicePhrase3)
                            {
                                Module1.LoadStringW(this.hString, 287u, this.lpstrText, 300);
                                this.record3Button.Text = new string(this.lpstrText);
                                // Button 3 is enabled again only when the result was not R_OK, so
                                // after the final successful take it stays locked for the score
                                // check.
                                if (this.m_recordResult != (int)E_RecordResult.R_OK)
                                {
                                    this.record3Button.Enabled = true;
                                }
                                this.recordHear3Button.Show();
                            }
                            else
                            {
                                this.record3Button.Text = this.strRecord;
                            }
                            // All three buttons are unchecked so no phrase stays selected for the
                            // next take.
                            this.record1Button.Checked = false;
                            this.record2Button.Checked = false;
                            this.record3Button.Checked = false;
                        }
                        // Clearing the result means a later refresh of this page does not replay
                        // the sound or repeat the result handling.
                        this.m_recordResult = (int)E_RecordResult.R_NONE;
                    }
                    else if (iFunc == (int)E_Page.E_SCORE)
                    {
                        this.recordMicrophoneSelectComboBox.Enabled = true;
                        this.recordCancelButton.Enabled = true;
                        this.recordVolumePictureBox.Hide();
                        this.recordQuietLabel.Hide();
                        this.recordEnoughLabel.Hide();
                        this.recordLoudLabel.Hide();
                        this.recordWarningPanel.Hide();
                        // The displayed score picks one of three strings by band: below 0.7 in
                        // yellow, 0.7 up to but not including 0.9, and 0.9 or more. The last two
                        // bands use RGB(0, 204, 0).
                        if (this.fScore < 0.7)
                        {
                            Module1.LoadStringW(this.hString, 333u, this.lpstrText, 300);
                            this.recordPhraseScoreLabel.Text = new string(this.lpstrText);
                            Color yellow = Color.Yellow;
                            this.recordPhraseScoreLabel.ForeColor = yellow;
                        }
                        else if (this.fScore < 0.9)
                        {
                            Module1.LoadStringW(this.hString, 334u, this.lpstrText, 300);
                            this.recordPhraseScoreLabel.Text = new string(this.lpstrText);
                            Color color9 = Color.FromArgb(0, 204, 0);
                            this.recordPhraseScoreLabel.ForeColor = color9;
                        }
                        else
                        {
                            Module1.LoadStringW(this.hString, 335u, this.lpstrText, 300);
                            this.recordPhraseScoreLabel.Text = new string(this.lpstrText);
                            Color color10 = Color.FromArgb(0, 204, 0);
                            this.recordPhraseScoreLabel.ForeColor = color10;
                        }
                        // The score label sits under the accepted label with a gap of a third of
                        // iSpace. Example: a label at Y 100 with height 20 and iSpace 12 puts the
                        // score at Y 124.
                        this.recordPhraseScoreLabel.Location = new Point(this.recordPhraseAcceptedLabel.Location.X, (int)(this.recordPhraseAcceptedLabel.Location.Y + this.recordPhraseAcceptedLabel.Height + this.iSpace / 3f));
                        this.recordAskLabel.Text = "";
                        // Scoring is finished at this point: all three playback buttons are shown,
                        // recording is locked and only Next moves on.
                        this.recordHear1Button.BackgroundImage = (Image)this.imageResources.GetObject("speaker_on");
                        this.recordHear2Button.BackgroundImage = (Image)this.imageResources.GetObject("speaker_on");
                        this.recordHear3Button.BackgroundImage = (Image)this.imageResources.GetObject("speaker_on");
                        this.recordHear1Button.Show();
                        this.recordHear2Button.Show();
                        this.recordHear3Button.Show();
                        this.record1Button.Enabled = false;
                        this.record2Button.Enabled = false;
                        this.record3Button.Enabled = false;
                        this.recordNextButton.Enabled = true;
                        this.recordPhraseAcceptedPanel.Show();
                    }
                    else if (iFunc != (int)E_Page.E_SECURITY)
                    {
                        // E_EXIT strips the form back to the main menu title and the Exit button.
                        if (iFunc == (int)E_Page.E_EXIT)
                        {
                            this.userPanel.Hide();
                            this.recordPanel.Hide();
                            this.securityPanel.Hide();
                            this.deletePanel.Hide();
                            this.wovMasterEnablePanel.Hide();
                            this.recordButton.Hide();
                            this.defaultPhraseButton.Hide();
                            this.securityButton.Hide();
                            this.deleteButton.Hide();
                            this.wovMasterEnableButton.Hide();
                            this.mainmenuCurrentLabel.Hide();
                            this.mainmenuMainLabel.Show();
                            this.mainmenuExitButton.Enabled = true;
                            this.mainmenuExitButton.Show();
                            // Unlike the main menu layout, this shrinks the form at most once, by
                            // the factor that brings it to 95% of the working height.
                            if (this.Height > Screen.PrimaryScreen.WorkingArea.Height * 0.95)
                            {
                                double num8 = (float)(Screen.PrimaryScreen.WorkingArea.Height * 0.95) / (double)this.Height;
                                this.ResizeFont(this.Controls, (float)num8);
                                this.Resizes(this.Controls, (float)num8);
                                this.iSpace = (float)(this.iSpace * num8);
                                Size size5 = new Size((int)(this.Width * num8), (int)(this.Height * num8));
                                this.Size = size5;
                            }
                            this.mainmenuPanelElementsLocationArrange();
                            Point point12 = new Point((int)this.iSpace, (int)(this.Height - this.mainmenuExitButton.Height - (double)this.iSpace));
                            this.mainmenuExitButton.Location = point12;
                            // Clearing the form's controls leaves mainmenuPanel as its only child,
                            // so the other panels are not shown even if later code calls Show on
                            // them.
                            this.Controls.Clear();
                            this.Controls.Add(this.mainmenuPanel);
                            this.mainmenuPanel.Show();
                        }
                    }
                }
                else if (iFunc == (int)E_Page.E_EXIT)
                {
                    // This repeats the E_EXIT reset for the case where mainThreadOn is false.
                    this.userPanel.Hide();
                    this.recordPanel.Hide();
                    this.securityPanel.Hide();
                    this.deletePanel.Hide();
                    this.wovMasterEnablePanel.Hide();
                    this.recordButton.Hide();
                    this.defaultPhraseButton.Hide();
                    this.securityButton.Hide();
                    this.deleteButton.Hide();
                    this.wovMasterEnableButton.Hide();
                    this.mainmenuCurrentLabel.Hide();
                    this.mainmenuMainLabel.Show();
                    this.mainmenuExitButton.Enabled = true;
                    this.mainmenuExitButton.Show();
                    if (this.Height > Screen.PrimaryScreen.WorkingArea.Height * 0.95)
                    {
                        double num9 = (float)(Screen.PrimaryScreen.WorkingArea.Height * 0.95) / (double)this.Height;
                        this.ResizeFont(this.Controls, (float)num9);
                        this.Resizes(this.Controls, (float)num9);
                        this.iSpace = (float)(this.iSpace * num9);
                        Size size6 = new Size((int)(this.Width * num9), (int)(this.Height * num9));
                        this.Size = size6;
                    }
                    this.mainmenuPanelElementsLocationArrange();
                    Point point13 = new Point((int)this.iSpace, (int)(this.Height - this.mainmenuExitButton.Height - (double)this.iSpace));
                    this.mainmenuExitButton.Location = point13;
                    this.Controls.Clear();
                    this.Controls.Add(this.mainmenuPanel);
                    this.mainmenuPanel.Show();
                }
            }
            catch (Exception ex2)
            {
                ex = ex2;
                IntelEventLogger.Instance.LogException("UIUpdateFunc failed! Inner message: " + ex.ToString());
                // When the form is already closing, no layout is done and no message box is shown;
                // the exception is only logged.
                if (!this.bClosing)
                {
                    this.userPanel.Hide();
                    this.recordPanel.Hide();
                    this.securityPanel.Hide();
                    this.deletePanel.Hide();
                    this.wovMasterEnablePanel.Hide();
                    this.recordButton.Hide();
                    this.defaultPhraseButton.Hide();
                    this.securityButton.Hide();
                    this.deleteButton.Hide();
                    this.wovMasterEnableButton.Hide();
                    this.mainmenuCurrentLabel.Hide();
                    this.mainmenuMainLabel.Show();
                    this.mainmenuExitButton.Enabled = true;
                    this.mainmenuExitButton.Show();
                    if (this.Height > Screen.PrimaryScreen.WorkingArea.Height * 0.95)
                    {
                        double num10 = (float)(Screen.PrimaryScreen.WorkingArea.Height * 0.95) / (double)this.Height;
                        this.ResizeFont(this.Controls, (float)num10);
                        this.Resizes(this.Controls, (float)num10);
                        this.iSpace = (float)(this.iSpace * num10);
                        Size size7 = new Size((int)(this.Width * num10), (int)(this.Height * num10));
                        this.Size = size7;
                    }
                    this.mainmenuPanelElementsLocationArrange();
                    Point point14 = new Point((int)this.iSpace, (int)(this.Height - this.mainmenuExitButton.Height - (double)this.iSpace));
                    this.mainmenuExitButton.Location = point14;
                    this.Controls.Clear();
                    this.Controls.Add(this.mainmenuPanel);
                    this.mainmenuPanel.Show();
                    // The message joins the IDS_ERROR and IDS_INTERNAL_ERROR strings with a space.
                    // lpstrText is reused, so each string is copied out with new string before the
                    // next load. The title is loaded into lpstrError with a 150-character limit.
                    Module1.LoadStringW(this.hString, (uint)Resource_properties.IDS_ERROR, this.lpstrText, 300);
                    this.sErrorMsg = new string(this.lpstrText);
                    Module1.LoadStringW(this.hString, (uint)Resource_properties.IDS_INTERNAL_ERROR, this.lpstrText, 300);
                    this.sErrorMsg = this.sErrorMsg + " " + new string(this.lpstrText);
                    Module1.LoadStringW(this.hString, (uint)Resource_properties.IDS_TITLE_ERROR, this.lpstrError, 150);
                    MessageBox.Show(this.sErrorMsg, new string(this.lpstrError), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
        }

        /// <summary>
        /// Each key phrase whose models directory or recognizer file is missing is deleted from the
        /// models controller before the list is read again. This way the recognizer is only given
        /// phrases whose files are on disk. A null phrase list skips this pruning, but the files
        /// are still requested.
        /// </summary>
        private void InitUsersInManaged()
        {
            string[] keyPhrases = null;
            int i;
            string recogPath;
            string modelsDir;
            string[,] files = null;
            modelsDir = null;
            recogPath = null;
            int count;
            string searchPath = null;
            keyPhrases = modelsController.GetKeyPhrasesList();
            files = null;
            if (keyPhrases != null)
            {
                for (i = 0; i < keyPhrases.Length; i++)
                {
                    modelsDir = "";
                    recogPath = "";
                    searchPath = "";
                    // The three paths come back through ref parameters. They are reset to empty
                    // strings on each pass so one phrase's paths cannot carry over to the next.
                    modelsController.GetUserModelsPaths(keyPhrases[i], ref modelsDir, ref recogPath, ref searchPath);
                    // The directory is checked first; the recognizer file is checked only when the
                    // directory exists.
                    if (!Directory.Exists(modelsDir))
                    {
                        modelsController.DeleteKeyPhraseModels(keyPhrases[i]);
                    }
                    else if (!File.Exists(recogPath))
                    {
                        modelsController.DeleteKeyPhraseModels(keyPhrases[i]);
                    }
                }
            }
            // keyPhrases and files are both refilled by reference after the deletions, and the
            // returned count is passed along with them to InitUsers.
            count = modelsController.GetKeyPhrasesFiles(ref keyPhrases, ref files);
            recognitionLib.InitUsers(count, files, keyPhrases);
        }

        /// <summary>
        /// Writes a 44-byte PCM WAV header followed by byteArray into stream, then copies the whole
        /// stream to a file under programDataSaveDir. The header records data_size, so it must
        /// equal byteArray.Length for the file to be consistent. stream must be seekable and
        /// writable.
        /// </summary>
        private void WriteWaveDataToStream(Stream stream, uint data_size, byte[] byteArray, int sessionId)
        {
            FileStream fileStream = null;

            // Writing starts at offset 0 so the header lands at the start even if the stream was
            // used before.
            stream.Seek(0L, SeekOrigin.Begin);
            stream.Write(Encoding.ASCII.GetBytes("RIFF"), 0, 4);
            // The RIFF chunk size is data_size plus the 36 header bytes that follow this field.
            // Example: one second of audio is 32000 bytes, giving 32036 here and a 32044-byte
            // file.
            stream.Write(BitConverter.GetBytes(data_size + 36U), 0, 4);
            stream.Write(Encoding.ASCII.GetBytes("WAVE"), 0, 4);
            stream.Write(Encoding.ASCII.GetBytes("fmt "), 0, 4);
            // The fmt chunk is 16 bytes long and declares format 1 (PCM), 1 channel and 16000
            // samples per second.
            stream.Write(BitConverter.GetBytes(16), 0, 4);
            stream.Write(BitConverter.GetBytes((UInt16)1), 0, 2);
            stream.Write(BitConverter.GetBytes((UInt16)1), 0, 2);
            stream.Write(BitConverter.GetBytes(16000), 0, 4);
            // The byte rate is 16000 samples × 2 bytes = 32000. Block align 2 and 16 bits per
            // sample describe one 16-bit mono sample per frame.
            stream.Write(BitConverter.GetBytes(16000 * 2), 0, 4);
            stream.Write(BitConverter.GetBytes((UInt16)(2)), 0, 2);
            stream.Write(BitConverter.GetBytes((UInt16)16), 0, 2);
            stream.Write(Encoding.ASCII.GetBytes("data"), 0, 4);
            stream.Write(BitConverter.GetBytes(data_size), 0, 4);
            stream.Write(byteArray, 0, byteArray.Length);
            // CopyTo copies from the current position, so the stream is rewound to include the
            // header.
            stream.Position = 0;

            // The file name combines the microphone name, the selected user name and the session
            // id. FileMode.Create replaces any existing file with the same name.
            fileStream = new FileStream(programDataSaveDir + "audio_data_" + m_microphoneName + "_" + sSelectedUserName + "_" + sessionId + ".wav", FileMode.Create);
            try
            {
                stream.CopyTo(fileStream);
                fileStream.Flush();
            }
            finally
            {
                // Closing in finally releases the file handle even when the copy fails; the
                // exception still reaches the caller.
                fileStream.Close();
            }
        }

        /// <summary>
        /// Switches the recording page into its recording look. Settings, Cancel, Next, the
        /// microphone selector, the playback buttons and the result panels are locked or hidden,
        /// and the volume meter starts at its lowest image. The active phrase's button shows string
        /// 286 and the stop image. The phrase 1 button is chosen when iPhrase is 0; the phrase 2
        /// and 3 buttons are chosen by which one is checked.
        /// </summary>
        private unsafe void ActivateRecordPanel()
        {
            Exception ex = null;
            try
            {
                recordExpertSettingsButton.Enabled = false;
                recordCancelButton.Enabled = false;
                recordNextButton.Enabled = false;
                recordHear1Button.Hide();
                recordHear2Button.Hide();
                recordHear3Button.Hide();
                recordWarningPanel.Hide();
                recordPhraseAcceptedPanel.Hide();
                recordPhraseRejectedPanel.Hide();
                recordMicrophoneSelectComboBox.Enabled = false;
                recordVolumePictureBox.BackgroundImage = (Image)imageResources.GetObject("ml0");
                recordVolumePictureBox.Show();
                recordQuietLabel.Show();
                recordEnoughLabel.Show();
                recordLoudLabel.Show();
                if (iPhrase == 0)
                {
                    Module1.LoadStringW(hString, 286u, lpstrText, 300);
                    Color color = Color.FromArgb(255, Color.FromArgb(878983));
                    record1Button.ForeColor = color;
                    record1Button.Text = new string(lpstrText);
                    record1Button.Image = (Image)imageResources.GetObject("record_stop");
                    record1Button.Enabled = true;
                }
                else if (record2Button.Checked)
                {
                    Module1.LoadStringW(hString, 286u, lpstrText, 300);
                    Color color2 = Color.FromArgb(255, Color.FromArgb(878983));
                    record2Button.ForeColor = color2;
                    record2Button.Text = new string(lpstrText);
                    record2Button.Image = (Image)imageResources.GetObject("record_stop");
                    record2Button.Enabled = true;
                }
                else if (record3Button.Checked)
                {
                    Module1.LoadStringW(hString, 286u, lpstrText, 300);
                    Color color3 = Color.FromArgb(255, Color.FromArgb(878983));
                    record3Button.ForeColor = color3;
                    record3Button.Text = new string(lpstrText);
                    record3Button.Image = (Image)imageResources.GetObject("record_stop");
                    record3Button.Enabled = true;
                }
            }
            catch (Exception ex2)
            {
                ex = ex2;
                IntelEventLogger.Instance.LogException("Failed to activate the recording panel! Inner message: " + ex.ToString());
                // On failure while the form is not closing, the user sees the IDS_INTERNAL_ERROR2
                // message, iRestart is set to kRestartVRComponent and the form is closed.
                if (!bClosing)
                {
                    Module1.LoadStringW(hString, (uint)Resource_properties.IDS_INTERNAL_ERROR2, lpstrText, 300);
                    sErrorMsg = new string(lpstrText);
                    Module1.LoadStringW(hString, (uint)Resource_properties.IDS_TITLE_ERROR, lpstrError, 150);
                    MessageBox.Show(sErrorMsg, new string(lpstrError), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    iRestart = (int)restart_mode_.kRestartVRComponent;
                    Close();
                }
            }
        }

        /// <summary>
        /// Walks the control tree depth first. Only controls with no children get a new font;
        /// containers are recursed into and keep their own font. The family name and style are
        /// kept. Example: a 12 pt font with factor 0.8 becomes 9.6 pt.
        /// </summary>
        private void ResizeFont(Control.ControlCollection coll, float scaleFactor)
        {
            Control control = null;
            IEnumerator enumerator = null;
            control = null;
            enumerator = coll.GetEnumerator();
            try
            {
                while (enumerator.MoveNext())
                {
                    control = (Control)enumerator.Current;
                    if (control.HasChildren)
                    {
                        this.ResizeFont(control.Controls, scaleFactor);
                    }
                    else
                    {
                        control.Font = new Font(control.Font.FontFamily.Name, (float)(control.Font.Size * (double)scaleFactor), control.Font.Style);
                    }
                }
            }
            finally
            {
                // Disposing the enumerator in finally matches what a foreach loop does.
                IDisposable disposable = enumerator as IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
            }
        }

        /// <summary>
        /// Scales every control's minimum, maximum and current size by scaleFactor, handling
        /// children before their container. Locations are not touched; UIUpdateFunc repositions
        /// controls with its arrange calls afterwards.
        /// </summary>
        private void Resizes(Control.ControlCollection coll, float scaleFactor)
        {
            Control control = null;
            IEnumerator enumerator = null;
            
            control = null;
            enumerator = coll.GetEnumerator();
            try
            {
                while (enumerator.MoveNext())
                {
                    control = (Control)enumerator.Current;
                    if (control.HasChildren)
                    {
                        this.Resizes(control.Controls, scaleFactor);
                        // The limits are scaled together with the size so they stay in proportion
                        // to it. A zero limit, which WinForms treats as no limit, stays zero. The
                        // int casts truncate, so 101 × 0.8 = 80.8 becomes 80.
                        Size minimumSize = control.MinimumSize;
                        Size maximumSize = control.MaximumSize;
                        control.MinimumSize = new Size((int)(control.MinimumSize.Width * (double)scaleFactor), (int)(minimumSize.Height * (double)scaleFactor));
                        control.MaximumSize = new Size((int)(control.MaximumSize.Width * (double)scaleFactor), (int)(maximumSize.Height * (double)scaleFactor));
                        Size size = new Size((int)(control.Width * (double)scaleFactor), (int)(control.Height * (double)scaleFactor));
                        control.Size = size;
                    }
                    else
                    {
                        // Leaf controls get the same minimum, maximum and size scaling as
                        // containers, without the recursion.
                        Size minimumSize2 = control.MinimumSize;
                        Size maximumSize2 = control.MaximumSize;
                        control.MinimumSize = new Size((int)(control.MinimumSize.Width * (double)scaleFactor), (int)(minimumSize2.Height * (double)scaleFactor));
                        control.MaximumSize = new Size((int)(control.MaximumSize.Width * (double)scaleFactor), (int)(maximumSize2.Height * (double)scaleFactor));
                        Size size2 = new Size((int)(control.Width * (double)scaleFactor), (int)(control.Height * (double)scaleFactor));
                        control.Size = size2;
                    }
                }
            }
            finally
            {
                // The enumerator is disposed in finally, as in ResizeFont, even if a resize
                // throws.
                IDisposable disposable = enumerator as IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
            }
        }
    }
}
