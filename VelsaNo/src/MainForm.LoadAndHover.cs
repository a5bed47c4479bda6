/*
 * Prepares the form on load and gives its buttons their hover, press and enabled looks.
 * MainForm_Load hides every panel, then reads the PrivacyAgreement element of xmlWoVconfig: with
 * "0" it lays out and shows the privacy panel, shrinking fonts, controls and spacing when the form
 * would exceed 95% of the screen's working area, and with any other value it starts MainThread at
 * once. privacyAgreeButton_Click stores "1", saves the configuration, lays out the other panels
 * and then starts MainThread, so the worker starts from load only when agreement was already
 * given. The remaining handlers swap text colors, background colors and resource images as the
 * pointer enters, leaves or presses a control, and the toggle handlers also set Checked when the
 * pointer is released beside the toggle.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.Xml;

namespace VelsaNo
{
    public partial class MainForm : System.Windows.Forms.Form
    {
        private unsafe void MainForm_Load(object sender, System.EventArgs e)
        {
            // Any failure below, including a missing PrivacyAgreement element, ends in the error
            // box and the exit page.
            try
            {
                // All panels start hidden, so the privacy panel or the worker's first page is the
                // only one shown.
                privacyPanel.Hide();
                mainmenuPanel.Hide();
                userPanel.Hide();
                recordPanel.Hide();
                securityPanel.Hide();
                wovMasterEnablePanel.Hide();
                deletePanel.Hide();

                XmlNode root = xmlWoVconfig.DocumentElement; // Retrieve root node of Xml doc.
                // elem_list[0] is read below, so the configuration must hold at least one
                // PrivacyAgreement element.
                XmlNodeList elem_list = xmlWoVconfig.GetElementsByTagName("PrivacyAgreement");

                // Exactly "0" shows the privacy panel; any other text, not only "1", counts as
                // agreed and skips it.
                if (String.Compare(elem_list[0].InnerXml, "0") == 0)
                {
                    // Layout runs first so the disagree button's final position is known when the
                    // height is computed.
                    privacyPanelElementsLocationArrange();

                    // The height ends at the disagree button's bottom plus one iSpace margin.
                    this.Size = new Size(this.Width, (int)(privacyDisagreeButton.Location.Y + privacyDisagreeButton.Height + iSpace));

                    Rectangle workingArea = Screen.PrimaryScreen.WorkingArea;

                    // Shrinking happens only when the form would take more than 95% of the working
                    // area's height.
                    if (this.Height > workingArea.Height * 0.95)
                    {                        
                        // Work out the ratio to scale by
                        workingArea = Screen.PrimaryScreen.WorkingArea;
                        // For example a working area 1000 pixels high and a form 1100 pixels high
                        // give 950 / 1100, about 0.864.
                        double ratio = (float)(workingArea.Height * 0.95) / (float)this.Height;

                        // Fonts and control sizes are scaled by the same ratio, so text shrinks
                        // along with its controls.
                        ResizeFont(this.Controls, (float)ratio);
                        Resizes(Controls, (float)ratio);

                        // The margin shrinks as well, so the second layout pass uses the scaled
                        // spacing.
                        iSpace = (float)(iSpace * ratio);

                        // Resize the form
                        this.Size = new Size((int)(this.Width * ratio), (int)(this.Height * ratio));

                        // Layout and height fitting run again because the controls and the margin
                        // have changed size.
                        privacyPanelElementsLocationArrange();
                        this.Size = new Size(this.Width, (int)(privacyDisagreeButton.Location.Y + privacyDisagreeButton.Height + iSpace));
                    }

                    privacyPanel.Show();
                }
                else
                {
                    // With agreement already given the worker starts right away; it is a
                    // foreground thread, as Thread is by default.
                    Thread thread = new Thread(new ThreadStart(this.MainThread));
                    thread.Start();
                }
            }
            catch (Exception ex)
            {
                // The full exception text is logged before the message is shown.
                IntelEventLogger.Instance.LogException("Loading main form failed! Inner message: " + ex.ToString());

                // The message is built from string resources, error then internal error joined by
                // a space, with the error title as caption.
                Module1.LoadStringW(hString, (uint)Resource_properties.IDS_ERROR, lpstrText, 300);
                sErrorMsg = new String(lpstrText);

                Module1.LoadStringW(hString, (uint)Resource_properties.IDS_INTERNAL_ERROR, lpstrText, 300);
                sErrorMsg = sErrorMsg + " " + new String(lpstrText);

                // The title buffer is read with a limit of 150 characters, the text buffer with
                // 300.
                Module1.LoadStringW(hString, (uint)Resource_properties.IDS_TITLE_ERROR, lpstrError, 150);
                MessageBox.Show(this, sErrorMsg, new String(lpstrError), MessageBoxButtons.OK, MessageBoxIcon.Error);

                // The exit page is requested with false as first argument, where the worker's
                // calls pass true.
                UIUpdateFunc(false, (int)E_Page.E_EXIT);
            }
        }

        private void privacyAgreeButton_Click(object sender, System.EventArgs e)
        {
            XmlNode root = xmlWoVconfig.DocumentElement; // Retrieve root node of Xml doc.
            // Same element that load checks; setting it to "1" makes the next start skip the
            // privacy panel.
            XmlNodeList elem_list = xmlWoVconfig.GetElementsByTagName("PrivacyAgreement");

            elem_list[0].InnerXml = "1";
            // sDataDir must end with a separator for the file to land inside that folder.
            xmlWoVconfig.Save(sDataDir + "WoVconfig.xml");

            privacyPanel.Hide();

            // The width only grows, to fit the security title plus an iSpace margin on each side;
            // a 400-pixel title with iSpace 20 needs 440.
            int iWidth = Width;
            if (iWidth < securitypaneltitleLabel.Width + iSpace * 2.0f)
            {
                iWidth = (int)(securitypaneltitleLabel.Width + iSpace * 2.0f);
            }
            Size = new Size(iWidth, Height);

            // Every remaining panel is laid out after the width has been set.
            mainmenuPanelElementsLocationArrange();
            userPanelElementsLocationArrange();
            recordPanelElementsLocationArrange();
            securityPanelElementsLocationArrange();
            wovMasterEnablePanelElementsLocationArrange();
            deletePanelElementsLocationArrange();

            // The height is the largest bottom of the main menu Exit, record Next and security
            // Back buttons, plus iSpace.
            int iTemp = (int)(mainmenuExitButton.Location.Y + mainmenuExitButton.Height + iSpace);
            if (iTemp < recordNextButton.Location.Y + recordNextButton.Height + iSpace)
            {
                iTemp = (int)(recordNextButton.Location.Y + recordNextButton.Height + iSpace);
            }
            if (iTemp < securityBackButton.Location.Y + securityBackButton.Height + iSpace)
            {
                iTemp = (int)(securityBackButton.Location.Y + securityBackButton.Height + iSpace);
            }

            this.Size = new Size(this.Width, iTemp);

            // On this path the worker starts only after agreement, so no model or driver work runs
            // while the privacy panel is up.
            Thread thread = new Thread(new ThreadStart(this.MainThread));
            thread.Start();
        }

        /// <summary>
        /// Exit hovers with 0x0099CC and leaves with 0x0D6987, the pair the text buttons use; the
        /// menu buttons use 0x00BFFF and 0x0099CC instead.
        /// </summary>
        private void mainmenuExitButton_MouseEnter(System.Object sender, System.EventArgs e)
        {
            // Color.FromArgb(int) takes alpha from the top byte, which is 0 for 0x0099CC, so the
            // two-argument overload sets alpha to 255 to get an opaque color.
            Color newColor = Color.FromArgb(255, Color.FromArgb(0x0099CC));
            // Set hover color for mainmenuExitButton
            mainmenuExitButton.ForeColor = newColor;
        }

        private void mainmenuExitButton_MouseLeave(System.Object sender, System.EventArgs e)
        {
            Color newColor = Color.FromArgb(255, Color.FromArgb(0x0D6987));
            // Set non-hover color for mainmenuExitButton
            mainmenuExitButton.ForeColor = newColor;
        }

        /// <summary>
        /// Menu buttons such as this one hover with the brighter 0x00BFFF and return to 0x0099CC.
        /// </summary>
        private void wovMasterEnableButton_MouseEnter(System.Object sender, System.EventArgs e)
        {
            Color newColor = Color.FromArgb(255, Color.FromArgb(0x00BFFF));
            // Set hover color for wovMasterEnableButton
            wovMasterEnableButton.ForeColor = newColor;
        }

        private void wovMasterEnableButton_MouseLeave(System.Object sender, System.EventArgs e)
        {
            Color newColor = Color.FromArgb(255, Color.FromArgb(0x0099CC));
            // Set non-hover color for wovMasterEnableButton
            wovMasterEnableButton.ForeColor = newColor;
        }

        /// <summary>
        /// The background follows Enabled: RGB 17,17,17 while enabled and the 0xFFFFFF value while
        /// disabled; the record, security, default phrase and delete buttons repeat this.
        /// </summary>
        private void wovMasterEnableButton_EnabledChanged(object sender, System.EventArgs e)
        {
            if (wovMasterEnableButton.Enabled == true)
            {
                wovMasterEnableButton.BackColor = Color.FromArgb(17, 17, 17);
            }
            else
            {
                wovMasterEnableButton.BackColor = Color.FromArgb(0xFFFFFF);
            }
        }

        /// <summary>
        /// Only ForeColor changes on hover; the background is left to the EnabledChanged handler.
        /// </summary>
        private void recordButton_MouseEnter(System.Object sender, System.EventArgs e)
        {
            Color newColor = Color.FromArgb(255, Color.FromArgb(0x00BFFF));
            // Set hover color for recordButton
            recordButton.ForeColor = newColor;
        }

        private void recordButton_MouseLeave(System.Object sender, System.EventArgs e)
        {
            Color newColor = Color.FromArgb(255, Color.FromArgb(0x0099CC));
            // Set non-hover color for recordButton
            recordButton.ForeColor = newColor;
        }

        /// <summary>
        /// Same enabled and disabled backgrounds as wovMasterEnableButton.
        /// </summary>
        private void recordButton_EnabledChanged(object sender, System.EventArgs e)
        {
            if (recordButton.Enabled == true)
            {
                recordButton.BackColor = Color.FromArgb(17, 17, 17);
            }
            else
            {
                recordButton.BackColor = Color.FromArgb(0xFFFFFF);
            }
        }

        /// <summary>
        /// Same menu-button color pair, for securityButton.
        /// </summary>
        private void securityButton_MouseEnter(System.Object sender, System.EventArgs e)
        {
            Color newColor = Color.FromArgb(255, Color.FromArgb(0x00BFFF));
            // Set hover color for securityButton
            securityButton.ForeColor = newColor;
        }

        private void securityButton_MouseLeave(System.Object sender, System.EventArgs e)
        {
            Color newColor = Color.FromArgb(255, Color.FromArgb(0x0099CC));
            // Set non-hover color for securityButton
            securityButton.ForeColor = newColor;
        }

        /// <summary>
        /// Same enabled and disabled backgrounds, for securityButton.
        /// </summary>
        private void securityButton_EnabledChanged(object sender, System.EventArgs e)
        {
            if (securityButton.Enabled == true)
            {
                securityButton.BackColor = Color.FromArgb(17, 17, 17);
            }
            else
            {
                securityButton.BackColor = Color.FromArgb(0xFFFFFF);
            }
        }

        /// <summary>
        /// Same menu-button color pair, for defaultPhraseButton.
        /// </summary>
        private void defaultPhraseButton_MouseEnter(System.Object sender, System.EventArgs e)
        {
            Color newColor = Color.FromArgb(255, Color.FromArgb(0x00BFFF));
            // Set hover color for defaultPhraseButton
            defaultPhraseButton.ForeColor = newColor;
        }

        private void defaultPhraseButton_MouseLeave(System.Object sender, System.EventArgs e)
        {
            Color newColor = Color.FromArgb(255, Color.FromArgb(0x0099CC));
            // Set non-hover color for defaultPhraseButton
            defaultPhraseButton.ForeColor = newColor;
        }

        /// <summary>
        /// Same enabled and disabled backgrounds, for defaultPhraseButton.
        /// </summary>
        private void defaultPhraseButton_EnabledChanged(object sender, System.EventArgs e)
        {
            if (defaultPhraseButton.Enabled == true)
            {
                defaultPhraseButton.BackColor = Color.FromArgb(17, 17, 17);
            }
            else
            {
                defaultPhraseButton.BackColor = Color.FromArgb(0xFFFFFF);
            }
        }

        /// <summary>
        /// Same menu-button color pair, for deleteButton.
        /// </summary>
        private void deleteButton_MouseEnter(System.Object sender, System.EventArgs e)
        {
            Color newColor = Color.FromArgb(255, Color.FromArgb(0x00BFFF));
            // Set hover color for deleteButton
            deleteButton.ForeColor = newColor;
        }

        private void deleteButton_MouseLeave(System.Object sender, System.EventArgs e)
        {
            Color newColor = Color.FromArgb(255, Color.FromArgb(0x0099CC));
            // Set non-hover color for deleteButton
            deleteButton.ForeColor = newColor;
        }

        /// <summary>
        /// Same enabled and disabled backgrounds, for deleteButton.
        /// </summary>
        private void deleteButton_EnabledChanged(object sender, System.EventArgs e)
        {
            if (deleteButton.Enabled == true)
            {
                deleteButton.BackColor = Color.FromArgb(17, 17, 17);
            }
            else
            {
                deleteButton.BackColor = Color.FromArgb(0xFFFFFF);
            }
        }

        /// <summary>
        /// User page text buttons (edit, back, next) use the 0x0099CC and 0x0D6987 pair with no
        /// further state.
        /// </summary>
        private void userEditButton_MouseEnter(System.Object sender, System.EventArgs e)
        {
            Color newColor = Color.FromArgb(255, Color.FromArgb(0x0099CC));

            userEditButton.ForeColor = newColor;
        }

        private void userEditButton_MouseLeave(System.Object sender, System.EventArgs e)
        {
            Color newColor = Color.FromArgb(255, Color.FromArgb(0x0D6987));

            userEditButton.ForeColor = newColor;
        }

        private void userBackButton_MouseEnter(System.Object sender, System.EventArgs e)
        {
            Color newColor = Color.FromArgb(255, Color.FromArgb(0x0099CC));

            userBackButton.ForeColor = newColor;
        }

        private void userBackButton_MouseLeave(System.Object sender, System.EventArgs e)
        {
            Color newColor = Color.FromArgb(255, Color.FromArgb(0x0D6987));

            userBackButton.ForeColor = newColor;
        }

        private void userNextButton_MouseEnter(System.Object sender, System.EventArgs e)
        {
            Color newColor = Color.FromArgb(255, Color.FromArgb(0x0099CC));

            userNextButton.ForeColor = newColor;
        }

        private void userNextButton_MouseLeave(System.Object sender, System.EventArgs e)
        {
            Color newColor = Color.FromArgb(255, Color.FromArgb(0x0D6987));

            userNextButton.ForeColor = newColor;
        }

        /// <summary>
        /// The text turns to the hover color on every entry; the flat hover background is set only
        /// while userNextButton is visible, RGB 17,17,17 for a checked button and 34,34,34 for an
        /// unchecked one.
        /// </summary>
        private void user1Button_MouseEnter(System.Object sender, System.EventArgs e)
        {
            Color newColor = Color.FromArgb(255, Color.FromArgb(0x0099CC));

            user1Button.ForeColor = newColor;

            if (userNextButton.Visible == true)
            {
                if (user1Button.Checked == true)
                {
                    Color newExitColor = Color.FromArgb(17, 17, 17);
                    user1Button.FlatAppearance.MouseOverBackColor = newExitColor;
                }
                else
                {
                    Color newExitColor = Color.FromArgb(34, 34, 34);
                    user1Button.FlatAppearance.MouseOverBackColor = newExitColor;
                }
            }
        }

        /// <summary>
        /// The leave color is skipped for a checked button while userNextButton is visible, so the
        /// chosen user keeps the hover color; otherwise the text returns to 0x0D6987.
        /// </summary>
        private void user1Button_MouseLeave(System.Object sender, System.EventArgs e)
        {
            if (userNextButton.Visible == false || user1Button.Checked == false)
            {
                Color newColor = Color.FromArgb(255, Color.FromArgb(0x0D6987));

                user1Button.ForeColor = newColor;
            }
        }

        /// <summary>
        /// Same rules as user1Button, for user2Button.
        /// </summary>
        private void user2Button_MouseEnter(System.Object sender, System.EventArgs e)
        {
            Color newColor = Color.FromArgb(255, Color.FromArgb(0x0099CC));

            user2Button.ForeColor = newColor;

            if (userNextButton.Visible == true)
            {
                if (user2Button.Checked == true)
                {
                    Color newExitColor = Color.FromArgb(17, 17, 17);
                    user2Button.FlatAppearance.MouseOverBackColor = newExitColor;
                }
                else
                {
                    Color newExitColor = Color.FromArgb(34, 34, 34);
                    user2Button.FlatAppearance.MouseOverBackColor = newExitColor;
                }
            }
        }

        /// <summary>
        /// Same leave rule as user1Button, for user2Button.
        /// </summary>
        private void user2Button_MouseLeave(System.Object sender, System.EventArgs e)
        {
            if (userNextButton.Visible == false || user2Button.Checked == false)
            {
                Color newColor = Color.FromArgb(255, Color.FromArgb(0x0D6987));

                user2Button.ForeColor = newColor;
            }
        }

        /// <summary>
        /// Same rules as user1Button, for user3Button.
        /// </summary>
        private void user3Button_MouseEnter(System.Object sender, System.EventArgs e)
        {
            Color newColor = Color.FromArgb(255, Color.FromArgb(0x0099CC));

            user3Button.ForeColor = newColor;

            if (userNextButton.Visible == true)
            {
                if (user3Button.Checked == true)
                {
                    Color newExitColor = Color.FromArgb(17, 17, 17);
                    user3Button.FlatAppearance.MouseOverBackColor = newExitColor;
                }
                else
                {
                    Color newExitColor = Color.FromArgb(34, 34, 34);
                    user3Button.FlatAppearance.MouseOverBackColor = newExitColor;
                }
            }
        }

        /// <summary>
        /// Same leave rule as user1Button, for user3Button.
        /// </summary>
        private void user3Button_MouseLeave(System.Object sender, System.EventArgs e)
        {
            if (userNextButton.Visible == false || user3Button.Checked == false)
            {
                Color newColor = Color.FromArgb(255, Color.FromArgb(0x0D6987));

                user3Button.ForeColor = newColor;
            }
        }

        /// <summary>
        /// Same rules as user1Button, for user4Button.
        /// </summary>
        private void user4Button_MouseEnter(System.Object sender, System.EventArgs e)
        {
            Color newColor = Color.FromArgb(255, Color.FromArgb(0x0099CC));

            user4Button.ForeColor = newColor;

            if (userNextButton.Visible == true)
            {
                if (user4Button.Checked == true)
                {
                    Color newExitColor = Color.FromArgb(17, 17, 17);
                    user4Button.FlatAppearance.MouseOverBackColor = newExitColor;
                }
                else
                {
                    Color newExitColor = Color.FromArgb(34, 34, 34);
                    user4Button.FlatAppearance.MouseOverBackColor = newExitColor;
                }
            }
        }

        /// <summary>
        /// Same leave rule as user1Button, for user4Button.
        /// </summary>
        private void user4Button_MouseLeave(System.Object sender, System.EventArgs e)
        {
            if (userNextButton.Visible == false || user4Button.Checked == false)
            {
                Color newColor = Color.FromArgb(255, Color.FromArgb(0x0D6987));

                user4Button.ForeColor = newColor;

            }
        }

        /// <summary>
        /// Same rules as user1Button, for user5Button.
        /// </summary>
        private void user5Button_MouseEnter(System.Object sender, System.EventArgs e)
        {
            Color newColor = Color.FromArgb(255, Color.FromArgb(0x0099CC));

            user5Button.ForeColor = newColor;

            if (userNextButton.Visible == true)
            {
                if (user5Button.Checked == true)
                {
                    Color newExitColor = Color.FromArgb(17, 17, 17);
                    user5Button.FlatAppearance.MouseOverBackColor = newExitColor;
                }
                else
                {
                    Color newExitColor = Color.FromArgb(34, 34, 34);
                    user5Button.FlatAppearance.MouseOverBackColor = newExitColor;
                }
            }
        }

        /// <summary>
        /// Same leave rule as user1Button, for user5Button.
        /// </summary>
        private void user5Button_MouseLeave(System.Object sender, System.EventArgs e)
        {
            if (userNextButton.Visible == false || user5Button.Checked == false)
            {
                Color newColor = Color.FromArgb(255, Color.FromArgb(0x0D6987));

                user5Button.ForeColor = newColor;

            }
        }

        /// <summary>
        /// Entering either the surrounding panel or the text box gives the text box the hover
        /// color.
        /// </summary>
        private void userNameTextPanel_MouseEnter(System.Object sender, System.EventArgs e)
        {
            Color newColor = Color.FromArgb(255, Color.FromArgb(0x0099CC));

            userNameTextBox.ForeColor = newColor;
        }

        /// <summary>
        /// Leaving keeps the hover color while the text box has focus, so the focused box stays
        /// highlighted.
        /// </summary>
        private void userNameTextPanel_MouseLeave(System.Object sender, System.EventArgs e)
        {
            if (userNameTextBox.Focused == false)
            {
                Color newColor = Color.FromArgb(255, Color.FromArgb(0x0D6987));

                userNameTextBox.ForeColor = newColor;
            }
        }

        private void userNameTextBox_MouseEnter(System.Object sender, System.EventArgs e)
        {
            Color newColor = Color.FromArgb(255, Color.FromArgb(0x0099CC));

            userNameTextBox.ForeColor = newColor;
        }

        /// <summary>
        /// Same focus rule as for the surrounding panel.
        /// </summary>
        private void userNameTextBox_MouseLeave(System.Object sender, System.EventArgs e)
        {
            if (userNameTextBox.Focused == false)
            {
                Color newColor = Color.FromArgb(255, Color.FromArgb(0x0D6987));

                userNameTextBox.ForeColor = newColor;
            }
        }

        /// <summary>
        /// The entered flag is set whether or not the look changes, so it always follows the
        /// pointer.
        /// </summary>
        private void record1Button_MouseEnter(System.Object sender, System.EventArgs e)
        {
            bMouseRecord1ButtonEntered = true;

            // The look changes only while the button is enabled and refresh_ui_ is set;
            // RecordPhrase and PlayAudioData set refresh_ui_.
            if ((record1Button.Enabled == true) && refresh_ui_)
            {
                Color newColor = Color.FromArgb(255, Color.FromArgb(0x0099CC));

                record1Button.ForeColor = newColor;
                // The record_over image goes with the hover text color.
                record1Button.Image = (Image)imageResources.GetObject("record_over");
            }
        }

        private void record1Button_MouseLeave(System.Object sender, System.EventArgs e)
        {
            // Cleared on every leave, whatever the button's state.
            bMouseRecord1ButtonEntered = false;

            if ((record1Button.Enabled == true) && refresh_ui_)
            {
                Color newColor = Color.FromArgb(255, Color.FromArgb(0x0D6987));

                record1Button.ForeColor = newColor;
                // The plain record image comes back with the leave color.
                record1Button.Image = (Image)imageResources.GetObject("record");
            }
        }

        /// <summary>
        /// Same entered flag and guard as record1Button.
        /// </summary>
        private void record2Button_MouseEnter(System.Object sender, System.EventArgs e)
        {
            bMouseRecord2ButtonEntered = true;

            if ((record2Button.Enabled == true) && refresh_ui_)
            {
                Color newColor = Color.FromArgb(255, Color.FromArgb(0x0099CC));

                record2Button.ForeColor = newColor;
                record2Button.Image = (Image)imageResources.GetObject("record_over");
            }
        }

        private void record2Button_MouseLeave(System.Object sender, System.EventArgs e)
        {
            bMouseRecord2ButtonEntered = false;

            if ((record2Button.Enabled == true) && refresh_ui_)
            {
                Color newColor = Color.FromArgb(255, Color.FromArgb(0x0D6987));

                record2Button.ForeColor = newColor;
                record2Button.Image = (Image)imageResources.GetObject("record");
            }
        }

        /// <summary>
        /// Same entered flag and guard as record1Button.
        /// </summary>
        private void record3Button_MouseEnter(System.Object sender, System.EventArgs e)
        {
            bMouseRecord3ButtonEntered = true;

            if ((record3Button.Enabled == true) && refresh_ui_)
            {
                Color newColor = Color.FromArgb(255, Color.FromArgb(0x0099CC));

                record3Button.ForeColor = newColor;
                record3Button.Image = (Image)imageResources.GetObject("record_over");
            }
        }

        private void record3Button_MouseLeave(System.Object sender, System.EventArgs e)
        {
            bMouseRecord3ButtonEntered = false;

            if ((record3Button.Enabled == true) && refresh_ui_)
            {
                Color newColor = Color.FromArgb(255, Color.FromArgb(0x0D6987));

                record3Button.ForeColor = newColor;
                record3Button.Image = (Image)imageResources.GetObject("record");
            }
        }

        /// <summary>
        /// Speaker images follow the record buttons' guard: enabled and refresh_ui_ set.
        /// </summary>
        private void recordHear1Button_MouseEnter(System.Object sender, System.EventArgs e)
        {
            if ((recordHear1Button.Enabled == true) && refresh_ui_)
            {
                recordHear1Button.BackgroundImage = (Image)imageResources.GetObject("speaker_on");
            }
        }

        private void recordHear1Button_MouseLeave(System.Object sender, System.EventArgs e)
        {
            if ((recordHear1Button.Enabled == true) && refresh_ui_)
            {
                recordHear1Button.BackgroundImage = (Image)imageResources.GetObject("speaker_off");
            }
        }

        /// <summary>
        /// Same speaker swap, for the second phrase.
        /// </summary>
        private void recordHear2Button_MouseEnter(System.Object sender, System.EventArgs e)
        {
            if ((recordHear2Button.Enabled == true) && refresh_ui_)
            {
                recordHear2Button.BackgroundImage = (Image)imageResources.GetObject("speaker_on");
            }
        }

        private void recordHear2Button_MouseLeave(System.Object sender, System.EventArgs e)
        {
            if ((recordHear2Button.Enabled == true) && refresh_ui_)
            {
                recordHear2Button.BackgroundImage = (Image)imageResources.GetObject("speaker_off");
            }
        }

        /// <summary>
        /// Same speaker swap, for the third phrase.
        /// </summary>
        private void recordHear3Button_MouseEnter(System.Object sender, System.EventArgs e)
        {
            if ((recordHear3Button.Enabled == true) && refresh_ui_)
            {
                recordHear3Button.BackgroundImage = (Image)imageResources.GetObject("speaker_on");
            }
        }

        private void recordHear3Button_MouseLeave(System.Object sender, System.EventArgs e)
        {
            if ((recordHear3Button.Enabled == true) && refresh_ui_)
            {
                recordHear3Button.BackgroundImage = (Image)imageResources.GetObject("speaker_off");
            }
        }

        /// <summary>
        /// Record page Next uses the text-button color pair.
        /// </summary>
        private void recordNextButton_MouseEnter(System.Object sender, System.EventArgs e)
        {
            Color newColor = Color.FromArgb(255, Color.FromArgb(0x0099CC));

            recordNextButton.ForeColor = newColor;
        }

        private void recordNextButton_MouseLeave(System.Object sender, System.EventArgs e)
        {
            Color newColor = Color.FromArgb(255, Color.FromArgb(0x0D6987));

            recordNextButton.ForeColor = newColor;
        }

        /// <summary>
        /// Record page Cancel uses the text-button color pair.
        /// </summary>
        private void recordCancelButton_MouseEnter(System.Object sender, System.EventArgs e)
        {
            Color newColor = Color.FromArgb(255, Color.FromArgb(0x0099CC));

            recordCancelButton.ForeColor = newColor;
        }

        private void recordCancelButton_MouseLeave(System.Object sender, System.EventArgs e)
        {
            Color newColor = Color.FromArgb(255, Color.FromArgb(0x0D6987));

            recordCancelButton.ForeColor = newColor;
        }

        /// <summary>
        /// Cancel and Next use 0x222222 while enabled, where the record buttons use RGB 17,17,17.
        /// </summary>
        private void recordCancelButton_EnabledChanged(object sender, System.EventArgs e)
        {
            if (recordCancelButton.Enabled == true)
            {
                recordCancelButton.BackColor = Color.FromArgb(0x222222);
            }
            else
            {
                recordCancelButton.BackColor = Color.FromArgb(0xFFFFFF);
            }
        }

        /// <summary>
        /// The expert settings button uses the text-button color pair.
        /// </summary>
        private void recordExpertSettingsButton_MouseEnter(System.Object sender, System.EventArgs e)
        {
            Color newColor = Color.FromArgb(255, Color.FromArgb(0x0099CC));

            recordExpertSettingsButton.ForeColor = newColor;
        }

        private void recordExpertSettingsButton_MouseLeave(System.Object sender, System.EventArgs e)
        {
            Color newColor = Color.FromArgb(255, Color.FromArgb(0x0D6987));

            recordExpertSettingsButton.ForeColor = newColor;
        }

        /// <summary>
        /// The record buttons share the menu buttons' enabled and disabled backgrounds.
        /// </summary>
        private void record1Button_EnabledChanged(object sender, System.EventArgs e)
        {
            if (record1Button.Enabled == true)
            {
                record1Button.BackColor = Color.FromArgb(17, 17, 17);
            }
            else
            {
                record1Button.BackColor = Color.FromArgb(0xFFFFFF);
            }
        }

        private void record2Button_EnabledChanged(object sender, System.EventArgs e)
        {
            if (record2Button.Enabled == true)
            {
                record2Button.BackColor = Color.FromArgb(17, 17, 17);
            }
            else
            {
                record2Button.BackColor = Color.FromArgb(0xFFFFFF);
            }
        }

        private void record3Button_EnabledChanged(object sender, System.EventArgs e)
        {
            if (record3Button.Enabled == true)
            {
                record3Button.BackColor = Color.FromArgb(17, 17, 17);
            }
            else
            {
                record3Button.BackColor = Color.FromArgb(0xFFFFFF);
            }
        }

        /// <summary>
        /// Same 0x222222 rule as Cancel.
        /// </summary>
        private void recordNextButton_EnabledChanged(object sender, System.EventArgs e)
        {
            if (recordNextButton.Enabled == true)
            {
                recordNextButton.BackColor = Color.FromArgb(0x222222);
            }
            else
            {
                recordNextButton.BackColor = Color.FromArgb(0xFFFFFF);
            }
        }

        /// <summary>
        /// Back on the enable panel uses the text-button color pair.
        /// </summary>
        private void wovMasterEnableBackButton_MouseEnter(System.Object sender, System.EventArgs e)
        {
            Color newColor = Color.FromArgb(255, Color.FromArgb(0x0099CC));

            wovMasterEnableBackButton.ForeColor = newColor;
        }

        private void wovMasterEnableBackButton_MouseLeave(System.Object sender, System.EventArgs e)
        {
            Color newColor = Color.FromArgb(255, Color.FromArgb(0x0D6987));

            wovMasterEnableBackButton.ForeColor = newColor;
        }

        /// <summary>
        /// Save on the enable panel uses the text-button color pair.
        /// </summary>
        private void wovMasterEnableSaveButton_MouseEnter(System.Object sender, System.EventArgs e)
        {
            Color newColor = Color.FromArgb(255, Color.FromArgb(0x0099CC));

            wovMasterEnableSaveButton.ForeColor = newColor;
        }

        private void wovMasterEnableSaveButton_MouseLeave(System.Object sender, System.EventArgs e)
        {
            Color newColor = Color.FromArgb(255, Color.FromArgb(0x0D6987));

            wovMasterEnableSaveButton.ForeColor = newColor;
        }

        /// <summary>
        /// The toggle's image comes from six resources: over, normal or click, each in an on or off
        /// form chosen by Checked.
        /// </summary>
        private void wovMasterEnableServiceButton_MouseEnter(System.Object sender, System.EventArgs e)
        {
            if (wovMasterEnableServiceButton.Checked == true)
            {
                wovMasterEnableServiceButton.BackgroundImage = (Image)imageResources.GetObject("toggle_over_on");
            }
            else
            {
                wovMasterEnableServiceButton.BackgroundImage = (Image)imageResources.GetObject("toggle_over_off");
            }
        }

        /// <summary>
        /// Leaving restores the normal image for the current Checked state.
        /// </summary>
        private void wovMasterEnableServiceButton_MouseLeave(System.Object sender, System.EventArgs e)
        {
            if (wovMasterEnableServiceButton.Checked == true)
            {
                wovMasterEnableServiceButton.BackgroundImage = (Image)imageResources.GetObject("toggle_normal_on");
            }
            else
            {
                wovMasterEnableServiceButton.BackgroundImage = (Image)imageResources.GetObject("toggle_normal_off");
            }
        }

        /// <summary>
        /// Pressing shows the click image for the current Checked state.
        /// </summary>
        private void wovMasterEnableServiceButton_MouseDown(System.Object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (wovMasterEnableServiceButton.Checked == true)
            {
                wovMasterEnableServiceButton.BackgroundImage = (Image)imageResources.GetObject("toggle_click_on");
            }
            else
            {
                wovMasterEnableServiceButton.BackgroundImage = (Image)imageResources.GetObject("toggle_click_off");
            }
        }

        /// <summary>
        /// Cursor.Position is in screen coordinates and is compared with the form's X plus the
        /// button's X; with the form at 100 and a button at 50 that is 40 wide, a release at 140
        /// sets off, at 200 sets on, and at 170 changes nothing here.
        /// </summary>
        private void wovMasterEnableServiceButton_MouseUp(System.Object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (Cursor.Position.X < this.Location.X + wovMasterEnableServiceButton.Location.X)
            {
                wovMasterEnableServiceButton.Checked = false;
                // The Click handler is called directly after Checked is set, so it sees the new
                // state.
                wovMasterEnableServiceButton_Click(this, e);
            }
            else if (Cursor.Position.X > this.Location.X + wovMasterEnableServiceButton.Location.X + wovMasterEnableServiceButton.Width)
            {
                wovMasterEnableServiceButton.Checked = true;
                wovMasterEnableServiceButton_Click(this, e);
            }
        }

        /// <summary>
        /// The yes/no label forwards pointer events to the toggle; unlike the second label, it does
        /// not check Enabled.
        /// </summary>
        private void wovMasterEnableyesno1Label_MouseEnter(System.Object sender, System.EventArgs e)
        {
            wovMasterEnableServiceButton_MouseEnter(this, e);
        }

        private void wovMasterEnableyesno1Label_MouseLeave(System.Object sender, System.EventArgs e)
        {
            wovMasterEnableServiceButton_MouseLeave(this, e);
        }

        private void wovMasterEnableyesno1Label_MouseDown(System.Object sender, System.Windows.Forms.MouseEventArgs e)
        {
            wovMasterEnableServiceButton_MouseDown(this, e);
        }

        /// <summary>
        /// These handlers act on wovMasterEnableScriptButton, with the same six images as the
        /// service toggle.
        /// </summary>
        private void wovMasterEnableNuanceButton_MouseEnter(System.Object sender, System.EventArgs e)
        {
            if (wovMasterEnableScriptButton.Checked == true)
            {
                wovMasterEnableScriptButton.BackgroundImage = (Image)imageResources.GetObject("toggle_over_on");
            }
            else
            {
                wovMasterEnableScriptButton.BackgroundImage = (Image)imageResources.GetObject("toggle_over_off");
            }
        }

        /// <summary>
        /// Leaving restores the script toggle's normal image for its Checked state.
        /// </summary>
        private void wovMasterEnableNuanceButton_MouseLeave(System.Object sender, System.EventArgs e)
        {
            if (wovMasterEnableScriptButton.Checked == true)
            {
                wovMasterEnableScriptButton.BackgroundImage = (Image)imageResources.GetObject("toggle_normal_on");
            }
            else
            {
                wovMasterEnableScriptButton.BackgroundImage = (Image)imageResources.GetObject("toggle_normal_off");
            }
        }

        /// <summary>
        /// Pressing shows the script toggle's click image for its Checked state.
        /// </summary>
        private void wovMasterEnableNuanceButton_MouseDown(System.Object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (wovMasterEnableScriptButton.Checked == true)
            {
                wovMasterEnableScriptButton.BackgroundImage = (Image)imageResources.GetObject("toggle_click_on");
            }
            else
            {
                wovMasterEnableScriptButton.BackgroundImage = (Image)imageResources.GetObject("toggle_click_off");
            }
        }

        /// <summary>
        /// Same release-beside-the-toggle rule as the service toggle, applied to the script toggle.
        /// </summary>
        private void wovMasterEnableNuanceButton_MouseUp(System.Object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (Cursor.Position.X < this.Location.X + wovMasterEnableScriptButton.Location.X)
            {
                wovMasterEnableScriptButton.Checked = false;
                wovMasterEnableScriptButton_Click(this, e);
            }
            else if (Cursor.Position.X > this.Location.X + wovMasterEnableScriptButton.Location.X + wovMasterEnableScriptButton.Width)
            {
                wovMasterEnableScriptButton.Checked = true;
                wovMasterEnableScriptButton_Click(this, e);
            }
        }

        /// <summary>
        /// Forwarded only while the script toggle is enabled, so a disabled toggle keeps its image.
        /// </summary>
        private void wovMasterEnableyesno2Label_MouseEnter(System.Object sender, System.EventArgs e)
        {
            if(wovMasterEnableScriptButton.Enabled == true)
                wovMasterEnableNuanceButton_MouseEnter(this, e);
        }

        private void wovMasterEnableyesno2Label_MouseLeave(System.Object sender, System.EventArgs e)
        {
            if (wovMasterEnableScriptButton.Enabled == true)
                wovMasterEnableNuanceButton_MouseLeave(this, e);
        }

        private void wovMasterEnableyesno2Label_MouseDown(System.Object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (wovMasterEnableScriptButton.Enabled == true)
                wovMasterEnableNuanceButton_MouseDown(this, e);
        }

        /// <summary>
        /// The security toggle uses the same over and normal images, chosen by Checked.
        /// </summary>
        private void securityEnableButton_MouseEnter(System.Object sender, System.EventArgs e)
        {
            if (securityEnableButton.Checked == true)
            {
                securityEnableButton.BackgroundImage = (Image)imageResources.GetObject("toggle_over_on");
            }
            else
            {
                securityEnableButton.BackgroundImage = (Image)imageResources.GetObject("toggle_over_off");
            }
        }

        /// <summary>
        /// Leaving restores the security toggle's normal image.
        /// </summary>
        private void securityEnableButton_MouseLeave(System.Object sender, System.EventArgs e)
        {
            if (securityEnableButton.Checked == true)
            {
                securityEnableButton.BackgroundImage = (Image)imageResources.GetObject("toggle_normal_on");
            }
            else
            {
                securityEnableButton.BackgroundImage = (Image)imageResources.GetObject("toggle_normal_off");
            }
        }

        /// <summary>
        /// Forwarded only while the security toggle is enabled.
        /// </summary>
        private void securityyesnoLabel_MouseEnter(System.Object sender, System.EventArgs e)
        {
            if (securityEnableButton.Enabled == true)
                securityEnableButton_MouseEnter(this, e);
        }

    }
}
