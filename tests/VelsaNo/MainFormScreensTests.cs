/*
 * Drives VelsaNo's main window through its screens as a user would. It covers the privacy
 * agreement, the main menu with and without a wake-on-voice microphone or language package, and a
 * round trip from the main menu to each page and back. Each test builds a VelsaNoWindow from a
 * privacy-agreement value and microphone folder names and starts it on its own UI thread. Clicks
 * then alternate with WaitFor on panel visibility, since screen changes happen on that thread.
 * Stored settings are read back from the configuration file, and the restart request from
 * MainForm's static iRestart.
 */
using System.Windows.Forms;
using IntelModelsControllerLib;
using Xunit;

namespace Tests.VelsaNo
{
    /// <summary>
    /// Shares the VelsaNo collection with the jobs tests, whose definition turns off parallel runs;
    /// all of them rewrite the same configuration file, environment variables and static restart
    /// field.
    /// </summary>
    [Collection("VelsaNo")]
    public class MainFormScreensTests
    {
        [Fact]
        public void AcceptingThePrivacyAgreementStoresItAndShowsTheMainMenu()
        {
            // Privacy value 0 makes the agreement panel the first screen; one microphone folder is
            // created.
            using (var w = new VelsaNoWindow("0", "Mic A"))
            {
                w.Start();
                w.WaitFor(() => w.Get<Control>("privacyPanel").Visible);
                Assert.False(w.Visible("mainmenuPanel"));

                w.Click("privacyAgreeButton");
                w.WaitFor(() => w.Get<Control>("mainmenuPanel").Visible);
                // Config reloads the configuration file after the click, so this checks the stored
                // value, not the form's memory.
                Assert.Equal("1", w.Config("PrivacyAgreement"));
                Assert.False(w.Visible("privacyPanel"));
                Assert.True(w.Visible("recordButton"));
                // fitted to the screen
                Assert.True(w.OnUi(() => w.Form.Height <= Screen.PrimaryScreen.WorkingArea.Height));
            }
        }

        [Fact]
        public void DisagreeingQuitsWithoutStoringTheAgreement()
        {
            using (var w = new VelsaNoWindow("0", "Mic A"))
            {
                w.Start();
                w.WaitFor(() => w.Get<Control>("privacyPanel").Visible);
                w.Click("privacyDisagreeButton");
                // Closed means the UI thread has ended, here because the disagree button closed
                // the window.
                w.WaitFor(() => w.Closed);
                // Both values stay at what the test set: the agreement at 0 and iRestart at the 0
                // that Start wrote, so quitting asked for no restart.
                Assert.Equal("0", w.Config("PrivacyAgreement"));
                Assert.Equal(0, global::VelsaNo.MainForm.iRestart);
            }
        }

        [Fact]
        public void WithoutAWakeOnVoiceMicrophoneOnlyTheMessageAndExitShow()
        {
            // No microphone names: the mics folder exists but holds no microphone folders.
            using (var w = new VelsaNoWindow("1"))
            {
                w.Start();
                // the "no microphone supports wake on voice" message
                w.CloseDialog("MessageBoxForm", DialogResult.OK);
                w.WaitFor(() => w.Get<Control>("mainmenuPanel").Visible && w.Get<Control>("mainmenuExitButton").Visible);
                Assert.True(w.Visible("mainmenuMainLabel"));
                Assert.False(w.Visible("recordButton"));
                Assert.False(w.Visible("securityButton"));
                Assert.False(w.Visible("mainmenuCurrentLabel"));
                w.Click("mainmenuExitButton");
                w.WaitFor(() => w.Closed);
            }
        }

        [Fact]
        public void WithoutALanguagePackageTheErrorShowsThenTheDisabledState()
        {
            using (var w = new VelsaNoWindow("1", "Mic A"))
            {
                // Deletes the models folder, with the language package the window's constructor
                // wrote into it, before the form starts.
                System.IO.Directory.Delete(System.IO.Path.Combine(w.Root, "programdata", "models"), true);
                w.Start();
                w.CloseDialog("MessageBoxForm", DialogResult.OK);
                // Waits for the private mainThreadOn flag to drop before checking what the
                // disabled state shows.
                w.WaitFor(() => !w.Get<bool>("mainThreadOn"));
                Assert.True(w.Visible("mainmenuExitButton"));
                Assert.False(w.Visible("recordButton"));
            }
        }

        [Fact]
        public void EveryScreenIsReachedFromTheMainMenuAndBack()
        {
            using (var w = new VelsaNoWindow("1", "Mic A"))
            {
                w.Start();
                w.WaitFor(() => w.Get<Control>("mainmenuPanel").Visible);

                // Record: the user page lists the microphone's users and the new-profile box;
                // an existing name is refused
                w.OnUi(() =>
                {
                    // Runs on the UI thread, where the form's models controller lives; registering
                    // a phrase and writing its recognition file gives the microphone one existing
                    // user for the user page to list.
                    var models = w.Get<ModelsController>("modelsController");
                    models.RegisterKeyPhrase("Bob");
                    // GetUserModelsPaths fills the three paths through ref parameters, so they
                    // start as empty strings.
                    string dir = "", recog = "", search = "";
                    models.GetUserModelsPaths("Bob", ref dir, ref recog, ref search);
                    System.IO.File.WriteAllText(recog, "model");
                    // OnUi needs a result; this 0 is thrown away.
                    return 0;
                });
                w.Click("recordButton");
                w.WaitFor(() => w.Get<Control>("userPanel").Visible);
                Assert.True(w.Visible("userNameTextPanel"));
                Assert.Equal("Bob", w.OnUi(() => w.Get<Control>("user1Button").Text));
                Assert.False(w.Visible("user2Button"));
                // The handler is called directly with a null sender and null event arguments, as a
                // click on the panel would, to reveal the name box.
                w.Call("userNameTextPanel_MouseClick", null, null);
                w.OnUi(() => w.Get<TextBox>("userNameTextBox").Text = "Bob");
                // Next with a name that already exists opens a message box; Click returns while it
                // is up, CloseDialog dismisses it, and the user page stays.
                w.Click("userNextButton");
                w.CloseDialog("MessageBoxForm", DialogResult.OK);
                Assert.True(w.Visible("userPanel"));
                w.OnUi(() => w.Get<TextBox>("userNameTextBox").Text = "Alice");
                // A new name enables Next again, which then moves on to the record page.
                Assert.True(w.OnUi(() => w.Get<Button>("userNextButton").Enabled));
                w.Click("userNextButton");
                w.WaitFor(() => w.Get<Control>("recordPanel").Visible);
                w.Click("recordHelpButton");
                w.CloseDialog("HelpForm", DialogResult.OK);
                // Expert settings: the microphone combo shows and the choice is stored
                w.Click("recordExpertSettingsButton");
                w.WaitFor(() => w.Get<Control>("recordExpertSettingsPanel").Visible);
                // Opening expert settings stores 1 in the configuration file, which the window's
                // constructor had set to 0.
                Assert.Equal("1", w.Config("ExpertSettings"));
                // The combo preselects the only microphone folder this window was given.
                Assert.Equal("Mic A", w.OnUi(() => w.Get<ComboBox>("recordMicrophoneSelectComboBox").SelectedItem));
                w.Click("recordCancelButton");
                w.WaitFor(() => w.Get<Control>("userPanel").Visible);
                w.Click("userBackButton");
                w.WaitFor(() => w.Get<Control>("mainmenuPanel").Visible);

                // Configure: the security page; the toggle image follows the state
                w.Click("securityButton");
                w.WaitFor(() => w.Get<Control>("securityPanel").Visible);
                // Unchecking the enable toggle hides the sensitivity panel at once, before any
                // save.
                w.OnUi(() => w.Get<CheckBox>("securityEnableButton").Checked = false);
                Assert.False(w.Visible("securitySensitivityPanel"));
                w.Click("securityBackButton");
                w.WaitFor(() => w.Get<Control>("mainmenuPanel").Visible);

                // Delete: the microphone list
                w.Click("deleteButton");
                w.WaitFor(() => w.Get<Control>("deletePanel").Visible);
                w.Click("deleteHelpButton");
                w.CloseDialog("HelpForm", DialogResult.OK);
                w.Click("deleteCancelButton");
                w.WaitFor(() => w.Get<Control>("mainmenuPanel").Visible);

                // Listening settings
                w.Click("wovMasterEnableButton");
                w.WaitFor(() => w.Get<Control>("wovMasterEnablePanel").Visible);
                w.Click("wovMasterEnableBackButton");
                w.WaitFor(() => w.Get<Control>("mainmenuPanel").Visible);

                // The default-phrase dialog, cancelled
                w.Click("defaultPhraseButton");
                // Cancel leaves the main menu in place.
                w.CloseDialog("ConfirmDefaultForm", DialogResult.Cancel);
                Assert.True(w.Visible("mainmenuPanel"));

                // Hover colours
                w.Call("recordButton_MouseEnter", null, null);
                // Masking with 0xFFFFFF drops the alpha byte, so only the RGB part of the hover
                // colour is compared.
                Assert.Equal(0x00BFFF, w.OnUi(() => w.Get<Control>("recordButton").ForeColor.ToArgb() & 0xFFFFFF));

                w.Click("mainmenuExitButton");
                w.WaitFor(() => w.Closed);
                // Leaving through the exit button also keeps iRestart at 0.
                Assert.Equal(0, global::VelsaNo.MainForm.iRestart);
            }
        }
    }
}
