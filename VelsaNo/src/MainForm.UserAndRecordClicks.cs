/*
 * Handles clicks on the users page and the record page of MainForm. The users page has two modes,
 * and userNextButton.Visible is the flag for which one is active. In selection mode, up to five
 * user buttons show the key phrases from modelsController, and a name panel offers a new name in
 * the next free slot. In delete mode, clicking a user button opens a confirmation dialog.
 * sSelectedUserName is shared state: a user button click sets it to that button's text, the name
 * box handlers clear it, and userNextButton_Click reads an empty value as "take the new name from
 * the text box". The record buttons set iPhrase, bRecord and refresh_ui_ and then signal
 * hDetectionEvent. A handler failure is logged, a localized error is shown, and the form closes
 * with kRestartVRComponent unless it is already closing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;

namespace VelsaNo
{
    public partial class MainForm
    {
         
        /// <summary>
        /// Toggles the users page between its two modes, using userNextButton.Visible as the mode
        /// flag. A visible Next button means selection mode is active, so the first branch switches
        /// to delete mode. Otherwise the second branch rebuilds selection mode from the current key
        /// phrase list, which decides where the name panel goes and which user starts selected.
        /// </summary>
        private unsafe void userEditButton_Click(object sender, EventArgs e)
        {
            string[] keyphraseList = null;
            Exception exception = null;

            try
            {
                // Entering delete mode: Back, Next and the name panel are hidden. With Next
                // hidden, each userNButton_Click takes its confirm-delete branch instead of
                // selecting.
                if (userNextButton.Visible)
                {
                    // String resource 418 becomes the page label and 419 becomes the edit button
                    // text; they are read into the shared lpstrText buffer with a 300 character
                    // limit.
                    Module1.LoadStringW(hString, 418, lpstrText, 300);
                    userMainLabel.Text = new string(lpstrText);
                    userBackButton.Hide();
                    userNextButton.Hide();
                    if (userNameTextPanel.Visible)
                    {
                        userNameTextPanel.Hide();
                    }

                    Module1.LoadStringW(hString, 419, lpstrText, 300);
                    userEditButton.Text = new string(lpstrText);

                    // All five are unchecked so no selection highlight remains while buttons act
                    // as delete targets.
                    user1Button.Checked = false;
                    user2Button.Checked = false;
                    user3Button.Checked = false;
                    user4Button.Checked = false;
                    user5Button.Checked = false;

                    // Color.FromArgb(255, Color.FromArgb(n)) takes the RGB of the packed integer n
                    // and forces the alpha to 255. The same expression is used across this file
                    // for the text of buttons that are not selected.
                    Color lightGrayColor = Color.FromArgb(255, Color.FromArgb(878983));
                    user5Button.ForeColor = lightGrayColor;
                    user4Button.ForeColor = lightGrayColor;
                    user3Button.ForeColor = lightGrayColor;
                    user2Button.ForeColor = lightGrayColor;
                    user1Button.ForeColor = lightGrayColor;

                    // In delete mode the checked and mouse-over backgrounds share one shade, so
                    // hovering a slot looks the same as a checked slot.
                    Color focusedPanelColor = Color.FromArgb(34, 34, 34);
                    user1Button.FlatAppearance.CheckedBackColor = focusedPanelColor;
                    user1Button.FlatAppearance.MouseOverBackColor = focusedPanelColor;
                    user2Button.FlatAppearance.CheckedBackColor = focusedPanelColor;
                    user2Button.FlatAppearance.MouseOverBackColor = focusedPanelColor;
                    user3Button.FlatAppearance.CheckedBackColor = focusedPanelColor;
                    user3Button.FlatAppearance.MouseOverBackColor = focusedPanelColor;
                    user4Button.FlatAppearance.CheckedBackColor = focusedPanelColor;
                    user4Button.FlatAppearance.MouseOverBackColor = focusedPanelColor;
                    user5Button.FlatAppearance.CheckedBackColor = focusedPanelColor;
                    user5Button.FlatAppearance.MouseOverBackColor = focusedPanelColor;

                    // The x_button image from imageResources marks every slot as deletable; the
                    // selection-mode branch clears these images again by setting them to null.
                    user1Button.Image = (Image)imageResources.GetObject("x_button");
                    user2Button.Image = (Image)imageResources.GetObject("x_button");
                    user3Button.Image = (Image)imageResources.GetObject("x_button");
                    user4Button.Image = (Image)imageResources.GetObject("x_button");
                    user5Button.Image = (Image)imageResources.GetObject("x_button");
                }
                else
                {
                    // Leaving delete mode: resource 415 becomes the label, and Back and Next come
                    // back, which also flips the mode flag for the next click.
                    Module1.LoadStringW(hString, 415, lpstrText, 300);
                    userMainLabel.Text = new string(lpstrText);

                    userBackButton.Show();
                    userNextButton.Show();

                    // The phrase count drives the layout below; a null result is treated the same
                    // as an empty list.
                    keyphraseList = modelsController.GetKeyPhrasesList();

                    // With no users, the name panel takes the first slot and the edit button is
                    // hidden, since there is nothing to delete.
                    if (keyphraseList == null || keyphraseList.Length == 0)
                    {
                        userNameTextPanel.BackColor = Color.FromArgb(17, 17, 17);
                        userNameTextBox.BackColor = Color.FromArgb(17, 17, 17);

                        userNameTextPanel.Location = user1Button.Location;
                        userNameTextPanel.Show();
                        userNameTextBox.Focus();

                        // An empty sSelectedUserName tells userNextButton_Click to use the typed
                        // name. Next starts disabled; userNameTextBox_GotFocus enables it when the
                        // box holds non-blank text.
                        user1Button.Checked = false;
                        userEditButton.Hide();
                        sSelectedUserName = "";
                        userNextButton.Enabled = false;
                    }
                    else
                    {
                        userNameTextPanel.BackColor = Color.FromArgb(34, 34, 34);
                        userNameTextBox.BackColor = Color.FromArgb(34, 34, 34);

                        // The name panel moves to the slot just after the last existing user; for
                        // example, three phrases fill user1 to user3, so it sits at user4Button's
                        // location. With five or more phrases no slot is free, so it is hidden.
                        if (keyphraseList.Length == 1)
                        {
                            userNameTextPanel.Location = user2Button.Location;
                            userNameTextPanel.Show();
                        }
                        else if (keyphraseList.Length == 2)
                        {
                            userNameTextPanel.Location = user3Button.Location;
                            userNameTextPanel.Show();
                        }
                        else if (keyphraseList.Length == 3)
                        {
                            userNameTextPanel.Location = user4Button.Location;
                            userNameTextPanel.Show();
                        }
                        else if (keyphraseList.Length == 4)
                        {
                            userNameTextPanel.Location = user5Button.Location;
                            userNameTextPanel.Show();
                        }
                        else if (keyphraseList.Length > 4)
                        {
                            userNameTextPanel.Hide();
                        }

                        // With users present, the first one is preselected. The other slots get
                        // the unselected text color and a dark checked background, and user1 gets
                        // a different text color so it stands out.
                        user2Button.ForeColor = Color.FromArgb(255, Color.FromArgb(878983));
                        user3Button.ForeColor = Color.FromArgb(255, Color.FromArgb(878983));
                        user4Button.ForeColor = Color.FromArgb(255, Color.FromArgb(878983));
                        user5Button.ForeColor = Color.FromArgb(255, Color.FromArgb(878983));


                        user2Button.FlatAppearance.CheckedBackColor = Color.FromArgb(17, 17, 17);
                        user3Button.FlatAppearance.CheckedBackColor = Color.FromArgb(17, 17, 17);
                        user4Button.FlatAppearance.CheckedBackColor = Color.FromArgb(17, 17, 17);
                        user5Button.FlatAppearance.CheckedBackColor = Color.FromArgb(17, 17, 17);

                        user1Button.Checked = true;
                        user1Button.FlatAppearance.CheckedBackColor = Color.FromArgb(17, 17, 17);
                        user1Button.ForeColor = Color.FromArgb(255, Color.FromArgb(39372));
                        // Defaulting the selection to the first user lets Next proceed at once
                        // without another click.
                        sSelectedUserName = user1Button.Text;
                        userNextButton.Enabled = true;
                    }

                    // Both branches end with only user1 possibly checked and with no delete
                    // images.
                    user2Button.Checked = false;
                    user3Button.Checked = false;
                    user4Button.Checked = false;
                    user5Button.Checked = false;

                    user1Button.Image = null;
                    user2Button.Image = null;
                    user3Button.Image = null;
                    user4Button.Image = null;
                    user5Button.Image = null;

                    // Restores the edit button text from IDS_EDIT, the counterpart of resource 419
                    // set when entering delete mode.
                    Module1.LoadStringW(hString, (uint)Resource_properties.IDS_EDIT, lpstrText, 300);
                    userEditButton.Text = new string(lpstrText);
                }
            }
            catch (Exception exc)
            {
                exception = exc;

                // The failure is logged first. The dialog and the restart-close happen only when
                // bClosing is false, so an error during shutdown does not open a message box or
                // call Close again.
                IntelEventLogger.Instance.LogException(exception.ToString());

                if (!bClosing)
                {
                    Module1.LoadStringW(hString, (uint)Resource_properties.IDS_INTERNAL_ERROR2, lpstrText, 300);
                    sErrorMsg = new string(lpstrText);

                    // The title uses the separate lpstrError buffer with a 150 character limit.
                    Module1.LoadStringW(hString, (uint)Resource_properties.IDS_TITLE_ERROR, lpstrError, 150);
                    MessageBox.Show(sErrorMsg,
                        new string(lpstrError),
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);

                    // iRestart is set before Close so the closing path can see that the component
                    // should restart.
                    iRestart = (int)restart_mode_.kRestartVRComponent;
                    Close();
                }
            }
        }

        /// <summary>
        /// Moves from the users page to the record page. The text box focus handlers are unhooked
        /// first, so they cannot run during the page change and clear sSelectedUserName or write
        /// placeholder text into the box.
        /// </summary>
        private unsafe void userNextButton_Click(object sender, EventArgs e)
        {
            Exception exception = null;
            userNameTextBox.GotFocus -= userNameTextBox_GotFocus;
            userNameTextBox.LostFocus -= userNameTextBox_LostFocus;

            try
            {
                string message = null;
                string title = null;

                // An empty selection means a new name was typed. IsKeyPhraseRegistered rejects a
                // name that already exists; the user then sees resource 420 and stays on the page.
                if (sSelectedUserName.Length == 0)
                {
                    if (modelsController.IsKeyPhraseRegistered(userNameTextBox.Text))
                    {
                        IntelEventLogger.Instance.LogException("User " + userNameTextBox.Text + " already exists");
                        Module1.LoadStringW(hString, 420, lpstrText, 300);
                        message = new string(lpstrText);
                        // Here the error title is read into lpstrText with the 300 character
                        // limit, after the message has already been copied into a new string.
                        Module1.LoadStringW(hString, (uint)Resource_properties.IDS_TITLE_ERROR, lpstrText, 300);
                        title = new string(lpstrText);
                        MessageBox.Show(message, title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        // The user stays on this page, so its text box handlers go back on.
                        userNameTextBox.GotFocus += userNameTextBox_GotFocus;
                        userNameTextBox.LostFocus += userNameTextBox_LostFocus;
                        return;
                    }
                    else
                    {
                        // The typed text becomes the selected name that the record page continues
                        // with.
                        sSelectedUserName = userNameTextBox.Text;
                    }
                }
                // The users panel is hidden before InitRecordPage builds the next page.
                userPanel.Hide();
                InitRecordPage();
            }
            catch (Exception exc)
            {
                exception = exc;
                // Same error path as userEditButton_Click, with its own log text.
                IntelEventLogger.Instance.LogException("Failed to move to the recordings page! Inner message: " + exception.ToString());

                if (!bClosing)
                {
                    Module1.LoadStringW(hString, (uint)Resource_properties.IDS_INTERNAL_ERROR2, lpstrText, 300);
                    sErrorMsg = new string(lpstrText);

                    Module1.LoadStringW(hString, (uint)Resource_properties.IDS_TITLE_ERROR, lpstrError, 150);
                    MessageBox.Show(sErrorMsg,
                        new string(lpstrError),
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);

                    iRestart = (int)restart_mode_.kRestartVRComponent;
                    Close();
                }
            }

        }

        /// <summary>
        /// Returns to the main page. The focus handlers are unhooked for the same reason as in
        /// userNextButton_Click, because the page is being left.
        /// </summary>
        private unsafe void userBackButton_Click(object sender, EventArgs e)
        {
            Exception exception = null;
            userNameTextBox.GotFocus -= userNameTextBox_GotFocus;
            userNameTextBox.LostFocus -= userNameTextBox_LostFocus;
            try
            {
                userPanel.Hide();
                InitMainPage();
            }
            catch (Exception exc)
            {
                exception = exc;
                IntelEventLogger.Instance.LogException("Failed to move back from the users panel! Inner message: " + exception.ToString());

                if (!bClosing)
                {
                    Module1.LoadStringW(hString, (uint)Resource_properties.IDS_INTERNAL_ERROR2, lpstrText, 300);
                    sErrorMsg = new string(lpstrText);

                    Module1.LoadStringW(hString, (uint)Resource_properties.IDS_TITLE_ERROR, lpstrError, 150);
                    MessageBox.Show(sErrorMsg,
                        new string(lpstrError),
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);

                    iRestart = (int)restart_mode_.kRestartVRComponent;
                    Close();
                }

            }
        }

        /// <summary>
        /// The first user slot. The clicked button's text always becomes sSelectedUserName, then
        /// userNextButton.Visible decides between selecting and deleting.
        /// </summary>
        private void user1Button_Click(object sender, EventArgs e)
        {
            sSelectedUserName = user1Button.Text;

            if (userNextButton.Visible)
            {
                // In selection mode, if the button reads checked after the click, the other four
                // slots are unchecked and greyed. The name box is also set to its inactive colors,
                // since choosing an existing user cancels typing a new one.
                if (user1Button.Checked)
                {
                    user2Button.Checked = false;
                    user3Button.Checked = false;
                    user4Button.Checked = false;
                    user5Button.Checked = false;
                    user2Button.ForeColor = Color.FromArgb(255, Color.FromArgb(878983));
                    user3Button.ForeColor = Color.FromArgb(255, Color.FromArgb(878983));
                    user4Button.ForeColor = Color.FromArgb(255, Color.FromArgb(878983));
                    user5Button.ForeColor = Color.FromArgb(255, Color.FromArgb(878983));
                    userNameTextBox.ForeColor = Color.FromArgb(255, Color.FromArgb(878983));
                    user1Button.FlatAppearance.MouseOverBackColor = Color.FromArgb(17, 17, 17);
                    userNameTextPanel.BackColor = Color.FromArgb(34, 34, 34);
                    userNameTextBox.BackColor = Color.FromArgb(34, 34, 34);
                }
                else
                {
                    // If the click left the button unchecked, it is set back to checked, so
                    // clicking the selected user keeps it selected and Next stays enabled.
                    user1Button.Checked = true;
                    userNextButton.Enabled = true;
                }
            }
            else
            {
                // In delete mode the form dims to 0.8 opacity while the modal ConfirmDeleteForm
                // for this user is open; the dialog is disposed as soon as its result is read.
                Opacity = 0.8;
                ConfirmDeleteForm confirmDeleteForm = new ConfirmDeleteForm(user1Button.Text);
                DialogResult diagResult = confirmDeleteForm.ShowDialog(this);
                confirmDeleteForm.Dispose();
                if (diagResult == DialogResult.OK)
                {
                    // OK deletes this user. Abort sets restart mode and closes the form. Any other
                    // result leaves the data unchanged.
                    DeleteUser(user1Button.Text, false);
                }
                else if (diagResult == DialogResult.Abort)
                {
                    iRestart = (int)restart_mode_.kRestartVRComponent;
                    Close();
                }
                // The slots are rebuilt from the list in every outcome, so a deleted user's button
                // disappears and the others move up. Opacity then returns to 1.
                ShowUsersButtons();
                Opacity = 1;
            }
        }
        /// <summary>
        /// Rebuilds the five user slots from modelsController.GetKeyPhrasesList. All are hidden
        /// first, then the slot at index i shows phrase i; for example, three phrases show user1 to
        /// user3 and leave user4 and user5 hidden. Phrases after the fifth have no slot and are
        /// skipped, and a null list leaves every slot hidden.
        /// </summary>
        private void ShowUsersButtons()
        {
            user1Button.Hide();
            user2Button.Hide();
            user3Button.Hide();
            user4Button.Hide();
            user5Button.Hide();

            string[] keyphrases = modelsController.GetKeyPhrasesList();

            if (keyphrases != null)
            {
                for (int i = 0; i < keyphrases.Length; ++i)
                {
                    if (i == 0)
                    {
                        user1Button.Text = keyphrases[i];
                        user1Button.Show();
                    }
                    else if (i == 1)
                    {
                        user2Button.Text = keyphrases[i];
                        user2Button.Show();
                    }
                    else if (i == 2)
                    {
                        user3Button.Text = keyphrases[i];
                        user3Button.Show();
                    }
                    else if (i == 3)
                    {
                        user4Button.Text = keyphrases[i];
                        user4Button.Show();
                    }
                    else if (i == 4)
                    {
                        user5Button.Text = keyphrases[i];
                        user5Button.Show();
                    }
                }
            }
        }
        /// <summary>
        /// Same as user1Button_Click for the second slot: it sets the selection, keeps exactly this
        /// slot checked in selection mode, or confirms and deletes in delete mode.
        /// </summary>
        private void user2Button_Click(object sender, EventArgs e)
        {
            sSelectedUserName = user2Button.Text;

            if (userNextButton.Visible)
            {
                if (user2Button.Checked)
                {
                    user1Button.Checked = false;
                    user3Button.Checked = false;
                    user4Button.Checked = false;
                    user5Button.Checked = false;
                    user1Button.ForeColor = Color.FromArgb(255, Color.FromArgb(878983));
                    user3Button.ForeColor = Color.FromArgb(255, Color.FromArgb(878983));
                    user4Button.ForeColor = Color.FromArgb(255, Color.FromArgb(878983));
                    user5Button.ForeColor = Color.FromArgb(255, Color.FromArgb(878983));
                    userNameTextBox.ForeColor = Color.FromArgb(255, Color.FromArgb(878983));
                    user2Button.FlatAppearance.MouseOverBackColor = Color.FromArgb(17, 17, 17);
                    userNameTextPanel.BackColor = Color.FromArgb(34, 34, 34);
                    userNameTextBox.BackColor = Color.FromArgb(34, 34, 34);
                }
                else
                {
                    user2Button.Checked = true;
                    userNextButton.Enabled = true;
                }
            }
            else
            {
                Opacity = 0.8;
                ConfirmDeleteForm confirmDeleteForm = new ConfirmDeleteForm(user2Button.Text);
                DialogResult diagResult = confirmDeleteForm.ShowDialog(this);
                confirmDeleteForm.Dispose();
                if (diagResult == DialogResult.OK)
                {
                    DeleteUser(user2Button.Text, false);
                }
                else if (diagResult == DialogResult.Abort)
                {
                    iRestart = (int)restart_mode_.kRestartVRComponent;
                    Close();
                }
                ShowUsersButtons();
                Opacity = 1;
            }
        }

        /// <summary>
        /// Same as user1Button_Click for the third slot.
        /// </summary>
        private void user3Button_Click(object sender, EventArgs e)
        {
            sSelectedUserName = user3Button.Text;

            if (userNextButton.Visible)
            {
                if (user3Button.Checked)
                {
                    user1Button.Checked = false;
                    user2Button.Checked = false;
                    user4Button.Checked = false;
                    user5Button.Checked = false;
                    user1Button.ForeColor = Color.FromArgb(255, Color.FromArgb(878983));
                    user2Button.ForeColor = Color.FromArgb(255, Color.FromArgb(878983));
                    user4Button.ForeColor = Color.FromArgb(255, Color.FromArgb(878983));
                    user5Button.ForeColor = Color.FromArgb(255, Color.FromArgb(878983));
                    userNameTextBox.ForeColor = Color.FromArgb(255, Color.FromArgb(878983));
                    user3Button.FlatAppearance.MouseOverBackColor = Color.FromArgb(17, 17, 17);
                    userNameTextPanel.BackColor = Color.FromArgb(34, 34, 34);
                    userNameTextBox.BackColor = Color.FromArgb(34, 34, 34);
                }
                else
                {
                    user3Button.Checked = true;
                    userNextButton.Enabled = true;
                }
            }
            else
            {
                Opacity = 0.8;
                ConfirmDeleteForm confirmDeleteForm = new ConfirmDeleteForm(user3Button.Text);
                DialogResult diagResult = confirmDeleteForm.ShowDialog(this);
                confirmDeleteForm.Dispose();
                if (diagResult == DialogResult.OK)
                {
                    DeleteUser(user3Button.Text, false);
                }
                else if (diagResult == DialogResult.Abort)
                {
                    iRestart = (int)restart_mode_.kRestartVRComponent;
                    Close();
                }
                ShowUsersButtons();
                Opacity = 1;
            }
        }

        /// <summary>
        /// Same as user1Button_Click for the fourth slot.
        /// </summary>
        private void user4Button_Click(object sender, EventArgs e)
        {
            sSelectedUserName = user4Button.Text;

            if (userNextButton.Visible)
            {
                if (user4Button.Checked)
                {
                    user1Button.Checked = false;
                    user2Button.Checked = false;
                    user3Button.Checked = false;
                    user5Button.Checked = false;
                    user1Button.ForeColor = Color.FromArgb(255, Color.FromArgb(878983));
                    user2Button.ForeColor = Color.FromArgb(255, Color.FromArgb(878983));
                    user3Button.ForeColor = Color.FromArgb(255, Color.FromArgb(878983));
                    user5Button.ForeColor = Color.FromArgb(255, Color.FromArgb(878983));
                    userNameTextBox.ForeColor = Color.FromArgb(255, Color.FromArgb(878983));
                    user4Button.FlatAppearance.MouseOverBackColor = Color.FromArgb(17, 17, 17);
                    userNameTextPanel.BackColor = Color.FromArgb(34, 34, 34);
                    userNameTextBox.BackColor = Color.FromArgb(34, 34, 34);
                }
                else
                {
                    user4Button.Checked = true;
                    userNextButton.Enabled = true;
                }
            }
            else
            {
                Opacity = 0.8;
                ConfirmDeleteForm confirmDeleteForm = new ConfirmDeleteForm(user4Button.Text);
                DialogResult diagResult = confirmDeleteForm.ShowDialog(this);
                confirmDeleteForm.Dispose();
                if (diagResult == DialogResult.OK)
                {
                    DeleteUser(user4Button.Text, false);
                }
                else if (diagResult == DialogResult.Abort)
                {
                    iRestart = (int)restart_mode_.kRestartVRComponent;
                    Close();
                }
                ShowUsersButtons();
                Opacity = 1;
            }
        }

        /// <summary>
        /// Same as user1Button_Click for the fifth slot, except that its selection branch leaves
        /// the name box colors alone. When this slot holds a user the list has at least five
        /// phrases, and in that case userEditButton_Click hides the name panel.
        /// </summary>
        private void user5Button_Click(object sender, EventArgs e)
        {
            sSelectedUserName = user5Button.Text;

            if (userNextButton.Visible)
            {
                if (user5Button.Checked)
                {
                    user1Button.Checked = false;
                    user2Button.Checked = false;
                    user3Button.Checked = false;
                    user4Button.Checked = false;
                    user1Button.ForeColor = Color.FromArgb(255, Color.FromArgb(878983));
                    user2Button.ForeColor = Color.FromArgb(255, Color.FromArgb(878983));
                    user3Button.ForeColor = Color.FromArgb(255, Color.FromArgb(878983));
                    user4Button.ForeColor = Color.FromArgb(255, Color.FromArgb(878983));
                    user5Button.FlatAppearance.MouseOverBackColor = Color.FromArgb(17, 17, 17);
                }
                else
                {
                    user5Button.Checked = true;
                    userNextButton.Enabled = true;
                }
            }
            else
            {
                Opacity = 0.8;
                ConfirmDeleteForm confirmDeleteForm = new ConfirmDeleteForm(user5Button.Text);
                DialogResult diagResult = confirmDeleteForm.ShowDialog(this);
                confirmDeleteForm.Dispose();
                if (diagResult == DialogResult.OK)
                {
                    DeleteUser(user5Button.Text, false);
                }
                else if (diagResult == DialogResult.Abort)
                {
                    iRestart = (int)restart_mode_.kRestartVRComponent;
                    Close();
                }
                ShowUsersButtons();
                Opacity = 1;
            }
        }

        /// <summary>
        /// Clicking the name panel switches to new-name entry: the selection is cleared, slots one
        /// to four are unchecked and greyed, and the box gets focus and the darker active
        /// background. The fifth slot is not touched, because the panel is shown only when at most
        /// four users exist.
        /// </summary>
        private void userNameTextPanel_MouseClick(object sender, MouseEventArgs e)
        {
            sSelectedUserName = "";

            if (user1Button.Checked ||
                user2Button.Checked ||
                user3Button.Checked ||
                user4Button.Checked)
            {
                user1Button.Checked = false;
                user2Button.Checked = false;
                user3Button.Checked = false;
                user4Button.Checked = false;
                user1Button.ForeColor = Color.FromArgb(255, Color.FromArgb(878983));
                user2Button.ForeColor = Color.FromArgb(255, Color.FromArgb(878983));
                user3Button.ForeColor = Color.FromArgb(255, Color.FromArgb(878983));
                user4Button.ForeColor = Color.FromArgb(255, Color.FromArgb(878983));
            }

            userNameTextBox.Focus();
            userNameTextPanel.BackColor = Color.FromArgb(17, 17, 17);
            userNameTextBox.BackColor = Color.FromArgb(17, 17, 17);
        }
        /// <summary>
        /// Enter acts like clicking Next, but only when Next is enabled, so a blank name or a page
        /// with no selection cannot be submitted from the keyboard. The null EventArgs is not read
        /// by userNextButton_Click.
        /// </summary>
        private void userNameTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Enter && userNextButton.Enabled)
            {
                userNextButton_Click(this, null);
            }
        }

        /// <summary>
        /// Puts the page into new-name entry when the box gains focus. sSelectedUserName is cleared
        /// so Next uses the typed text.
        /// </summary>
        private unsafe void userNameTextBox_GotFocus(object sender, EventArgs e)
        {
            string sYourTextHere = null;

            sSelectedUserName = "";

            // The IDS_CREATENEWPROFILE placeholder written by userNameTextBox_LostFocus is removed
            // so the user types into an empty box. Text that differs from the placeholder is kept.
            Module1.LoadStringW(hString, (uint)Resource_properties.IDS_CREATENEWPROFILE, lpstrText, 300);
            sYourTextHere = new string(lpstrText);
            if (String.Compare(userNameTextBox.Text, sYourTextHere) == 0)
            {
                userNameTextBox.Text = ("");
            }

            // As in userNameTextPanel_MouseClick, only slots one to four are cleared, because the
            // name box is in use only when at most four users exist.
            if (user1Button.Checked ||
                user2Button.Checked ||
                user3Button.Checked ||
                user4Button.Checked)
            {
                user1Button.Checked = false;
                user2Button.Checked = false;
                user3Button.Checked = false;
                user4Button.Checked = false;
                user1Button.ForeColor = Color.FromArgb(255, Color.FromArgb(878983));
                user2Button.ForeColor = Color.FromArgb(255, Color.FromArgb(878983));
                user3Button.ForeColor = Color.FromArgb(255, Color.FromArgb(878983));
                user4Button.ForeColor = Color.FromArgb(255, Color.FromArgb(878983));
            }

            userNameTextPanel.BackColor = Color.FromArgb(17, 17, 17);
            userNameTextBox.BackColor = Color.FromArgb(17, 17, 17);

            // Next is enabled only for text that is not blank: "" and "   " both disable it, while
            // "abc" enables it. The first check is a subset of the second, so both lead to the
            // same result.
            if (String.IsNullOrEmpty(userNameTextBox.Text))
            {
                userNextButton.Enabled = false;
            }
            else if (String.IsNullOrWhiteSpace(userNameTextBox.Text))
            {
                userNextButton.Enabled = false;
            }
            else
            {
                userNextButton.Enabled = true;
            }
        }


        /// <summary>
        /// When the box loses focus holding only whitespace or nothing, the placeholder is put
        /// back; userNameTextBox_GotFocus recognises it by exact comparison and clears it on the
        /// next focus.
        /// </summary>
        private unsafe void userNameTextBox_LostFocus(object sender, EventArgs e)
        {
            if (String.IsNullOrEmpty(userNameTextBox.Text))
            {
                Module1.LoadStringW(hString, (uint)Resource_properties.IDS_CREATENEWPROFILE, lpstrText, 300);
                userNameTextBox.Text = new string(lpstrText);
            }
            else if (String.IsNullOrWhiteSpace(userNameTextBox.Text))
            {
                Module1.LoadStringW(hString, (uint)Resource_properties.IDS_CREATENEWPROFILE, lpstrText, 300);
                userNameTextBox.Text = new string(lpstrText);
            }
        }
        #region Record Page
        /// <summary>
        /// Opens the users page from the main menu: the main menu panel is hidden, then
        /// InitUserPage builds the users page.
        /// </summary>
        private unsafe void recordButton_Click(object sender, EventArgs e)
        {
            Exception exception = null;

            try
            {
                mainmenuPanel.Hide();
                InitUserPage();
            }
            catch (Exception exc)
            {
                exception = exc;
                // Unlike the handlers above, this one writes the log entry only when the form is
                // not already closing.
                if (!bClosing)
                {
                    IntelEventLogger.Instance.LogException("Failed to record user! Inner message: " + exception.ToString());
                    Module1.LoadStringW(hString, (uint)Resource_properties.IDS_INTERNAL_ERROR2, lpstrText, 300);
                    sErrorMsg = new string(lpstrText);

                    Module1.LoadStringW(hString, (uint)Resource_properties.IDS_TITLE_ERROR, lpstrError, 150);
                    MessageBox.Show(sErrorMsg,
                        new string(lpstrError),
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);

                    iRestart = (int)restart_mode_.kRestartVRComponent;
                    Close();
                }
            }
        }

        /// <summary>
        /// Starts recording the first phrase; iPhrase is a zero-based index, so buttons one to
        /// three set 0, 1 and 2.
        /// </summary>
        private unsafe void record1Button_Click(object sender, EventArgs e)
        {
            Exception exception = null;
            try
            {
                iPhrase = 0;
                // All three record buttons are disabled, so no other phrase can be started from
                // them until something re-enables them.
                record1Button.Enabled = false;
                record2Button.Enabled = false;
                record3Button.Enabled = false;

                bRecord = true;

                // bRecord and refresh_ui_ are written before hDetectionEvent is signalled, so both
                // flags are in place when the event is set.
                refresh_ui_ = false; // turn off refresh in detection process

                // If a stream is running, only stop_stream_ is raised and the running stream is
                // left to stop itself. Otherwise ActivateRecordPanel is called directly.
                if (is_stream_running_)
                {
                    stop_stream_ = true; // a stream is running -> stop it
                }
                else // initiate
                {
                    ActivateRecordPanel();
                }

                // The event is signalled in both cases, whether a running stream was told to stop
                // or the record panel was just activated.
                Module1.SetEvent(hDetectionEvent);
            }
            catch (Exception exc)
            {
                exception = exc;
                IntelEventLogger.Instance.LogException("Recording first phrase error! Inner message: " + exception.ToString());
                // refresh_ui_ is set back to true on failure so the UI refresh switched off above
                // is not left off.
                refresh_ui_ = true;

                if (!bClosing)
                {
                    Module1.LoadStringW(hString, (uint)Resource_properties.IDS_INTERNAL_ERROR2, lpstrText, 300);
                    sErrorMsg = new string(lpstrText);

                    Module1.LoadStringW(hString, (uint)Resource_properties.IDS_TITLE_ERROR, lpstrError, 150);
                    MessageBox.Show(sErrorMsg,
                        new string(lpstrError),
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);

                    iRestart = (int)restart_mode_.kRestartVRComponent;
                    Close();
                }
            }
        }

        /// <summary>
        /// Same flow as record1Button_Click for the second phrase (iPhrase 1); it also marks
        /// record2Button checked.
        /// </summary>
        private unsafe void record2Button_Click(object sender, EventArgs e)
        {
            Exception exception = null;

            try
            {
                iPhrase = 1;

                record1Button.Enabled = false;
                record2Button.Enabled = false;
                record3Button.Enabled = false;
                record2Button.Checked = true;

                bRecord = true;

                refresh_ui_ = false; // turn off refresh in detection process

                if (is_stream_running_)
                {
                    stop_stream_ = true; // a stream is running -> stop it
                }
                else // initiate
                {
                    ActivateRecordPanel();
                }

                Module1.SetEvent(hDetectionEvent);
            }
            catch (Exception exc)
            {
                exception = exc;
                IntelEventLogger.Instance.LogException("Recording second phrase error! Inner message: " + exception.ToString());
                refresh_ui_ = true;

                if (!bClosing)
                {
                    Module1.LoadStringW(hString, (uint)Resource_properties.IDS_INTERNAL_ERROR2, lpstrText, 300);
                    sErrorMsg = new string(lpstrText);

                    Module1.LoadStringW(hString, (uint)Resource_properties.IDS_TITLE_ERROR, lpstrError, 150);
                    MessageBox.Show(sErrorMsg,
                        new string(lpstrError),
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);

                    iRestart = (int)restart_mode_.kRestartVRComponent;
                    Close();
                }
            }
        }

        /// <summary>
        /// Same flow as record1Button_Click for the third phrase (iPhrase 2); it also marks
        /// record3Button checked.
        /// </summary>
        private unsafe void record3Button_Click(object sender, EventArgs e)
        {
            Exception exception = null;
            try
            {
                iPhrase = 2;

                record1Button.Enabled = false;
                record2Button.Enabled = false;
                record3Button.Enabled = false;
                record3Button.Checked = true;

                bRecord = true;

                refresh_ui_ = false; // turn off refresh in detection process

                if (is_stream_running_)
                {
                    stop_stream_ = true; // a stream is running -> stop it
                }
                else // initiate
                {
                    ActivateRecordPanel();
                }

                Module1.SetEvent(hDetectionEvent);
            }
            catch (Exception exc)
            {
                exception = exc;
                IntelEventLogger.Instance.LogException("Recording third phrase error! Inner message: " + exception.ToString());
                refresh_ui_ = true;

                if (!bClosing)
                {
                    Module1.LoadStringW(hString, (uint)Resource_properties.IDS_INTERNAL_ERROR2, lpstrText, 300);
                    sErrorMsg = new string(lpstrText);

                    Module1.LoadStringW(hString, (uint)Resource_properties.IDS_TITLE_ERROR, lpstrError, 150);
                    MessageBox.Show(sErrorMsg,
                        new string(lpstrError),
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);

                    iRestart = (int)restart_mode_.kRestartVRComponent;
                    Close();
                }
            }
        }

        /// <summary>
        /// Shows HelpForm built with the argument 2 as a modal dialog over a form dimmed to 0.8
        /// opacity, then disposes it and restores full opacity.
        /// </summary>
        private unsafe void recordHelpButton_Click(object sender, EventArgs e)
        {
            Exception exception = null;

            try
            {
                this.Opacity = 0.8;
                HelpForm helpForm = new HelpForm(2);
                helpForm.ShowDialog(this);
                helpForm.Dispose();
                this.Opacity = 1;
            }
            catch (Exception exc)
            {
                // This catch does not check bClosing: it always shows the error and closes with
                // the restart mode, and the form stays dimmed because the opacity reset was
                // skipped.
                exception = exc;
                IntelEventLogger.Instance.LogException("Failed to load the recording panel help! Inner message: " + exception.ToString());

                Module1.LoadStringW(hString, (uint)Resource_properties.IDS_INTERNAL_ERROR2, lpstrText, 300);
                sErrorMsg = new string(lpstrText);

                Module1.LoadStringW(hString, (uint)Resource_properties.IDS_TITLE_ERROR, lpstrError, 150);
                MessageBox.Show(sErrorMsg,
                    new string(lpstrError),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);

                iRestart = (int)restart_mode_.kRestartVRComponent;
                Close();
            }
        }
        #endregion Record Page
    }
}
