/*
 * Runs VelsaNo's jobs end to end in the hosted window: enrollment, the security try, save, delete,
 * the default phrase, listening settings and microphone changes. Recordings are generated WAV
 * files in the microphone folder, and the driver settings go to a test registry key. Open writes
 * the recordings in the order the steps consume them, resets the test key and points WoVSetup at
 * it; Dispose points WoVSetup back and deletes the key. Static helpers generate tone recordings,
 * lay out earlier saves, walk the record page and run the security try. Each test then compares
 * saved files, registry values and panel states.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Windows.Forms;
using Microsoft.Win32;
using Tests.VelsaNo;
using WoVSetupNative;
using Xunit;

namespace Tests.VelsaNoJobs
{
    /// <summary>VelsaNo's jobs in the window: recordings made here are what the person says into
    /// the microphone stand-in; the driver settings go to a test Config key.</summary>
    [Collection("VelsaNo")]
    public class VelsaNoJobsTests : IDisposable
    {
        /// <summary>
        /// The one microphone folder Open creates; saved audio files and user folders are named
        /// after it.
        /// </summary>
        const string Mic = "Jobs Mic";
        /// <summary>
        /// A service key of its own, so Dispose can delete its whole tree without touching the key
        /// WoVSetup is pointed back to.
        /// </summary>
        const string Service = @"SYSTEM\CurrentControlSet\Services\VelsaNoJobsTest";
        const string Key = Service + @"\Config";
        // A phrase: (frequency, milliseconds) tone segments, 0 Hz = pause.
        static readonly int[,] PhraseA = { { 300, 90 }, { 0, 40 }, { 900, 120 }, { 500, 60 }, { 0, 30 }, { 1500, 100 }, { 700, 80 } };
        /// <summary>
        /// Shares none of the first phrase's frequencies; the tests use it where a different phrase
        /// must be refused.
        /// </summary>
        static readonly int[,] PhraseB = { { 1800, 60 }, { 200, 150 }, { 0, 80 }, { 1200, 40 }, { 400, 120 }, { 0, 20 }, { 2500, 60 } };

        static VelsaNoWindow Open(params byte[][] recordings)
        {
            // the window's sounds play to ALSA's null device (without a sound card ALSA stalls each play)
            string alsa = Path.Combine(Path.GetTempPath(), "velsano-jobs-null-alsa.conf");
            // Rewritten on every Open; the variable is process-wide and stays set for the tests
            // that follow.
            File.WriteAllText(alsa, "pcm.!default { type null }\n");
            Environment.SetEnvironmentVariable("ALSA_CONFIG_PATH", alsa);
            // Privacy already agreed, so the window opens on the main menu with this single
            // microphone.
            var w = new VelsaNoWindow("1", Mic);
            // Files are named 00.wav, 01.wav and so on in argument order; each test lists them in
            // the order the record page and the security try take them.
            for (int i = 0; i < recordings.Length; i++)
                File.WriteAllBytes(Path.Combine(w.Root, "mics", Mic, i.ToString("00") + ".wav"), recordings[i]);
            // false: no error when the key is absent; the key is then made fresh, holding only the
            // sensitivity value.
            Registry.LocalMachine.DeleteSubKeyTree(Key, false);
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(Key))
                key.SetValue("intelKPDSensitivity", 256, RegistryValueKind.DWord);
            // From here on WoVSetup reads and writes the test key instead of the standard one.
            WoVSetup.ConfigKeyPath = Key;
            return w;
        }

        public void Dispose()
        {
            // Puts back the standard Config path for the tests that follow, then removes the whole
            // test service key.
            WoVSetup.ConfigKeyPath = @"SYSTEM\CurrentControlSet\Services\CyteTia\Config";
            Registry.LocalMachine.DeleteSubKeyTree(Service, false);
        }

        static void Start(VelsaNoWindow w)
        {
            w.Start();
            // Waits for the record button as well as the menu, so each test starts with a usable
            // microphone.
            w.WaitFor(() => w.Get<Control>("mainmenuPanel").Visible && w.Get<Control>("recordButton").Visible);
        }

        static string SaveDir(VelsaNoWindow w)
        {
            // The folder Start gives the form as programDataSaveDir, without its trailing
            // separator.
            return Path.Combine(w.Root, "programdata", "save");
        }

        static object Config(string name)
        {
            // GetValue returns null for a value that is not set, which the rollback test relies
            // on.
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(Key))
                return key.GetValue(name);
        }

        /// <summary>A 16 kHz mono 16-bit WAV of the phrase, stretched by tempo, at the amplitude, with some noise.</summary>
        static byte[] Wav(int[,] phrase, double tempo, double amplitude, int seed)
        {
            // Seeded, so the same arguments always give the same bytes.
            var random = new Random(seed);
            var samples = new System.Collections.Generic.List<short>();
            for (int i = 0; i < phrase.GetLength(0); i++)
            {
                // At 16 kHz one millisecond is 16 samples: 90 ms at tempo 1.03 gives (int)1483.2 =
                // 1483 samples.
                int n = (int)(phrase[i, 1] * 16 * tempo);
                for (int k = 0; k < n; k++)
                {
                    // A half sine over the segment, so each tone fades from zero and back to zero
                    // at its ends.
                    double envelope = Math.Sin(Math.PI * k / n);
                    double tone = phrase[i, 0] == 0 ? 0 : Math.Sin(2 * Math.PI * phrase[i, 0] * k / 16000.0) * envelope;
                    // Peaks near 32767 × amplitude × 0.91: about 14900 at amplitude 0.5 and about
                    // 149 at 0.005; pauses hold only the small noise.
                    samples.Add((short)(32767 * amplitude * (0.9 * tone + 0.02 * (random.NextDouble() - 0.5))));
                }
            }
            var stream = new MemoryStream();
            var writer = new BinaryWriter(stream);
            // A 44-byte PCM header whose RIFF size is 36 plus the data bytes; each ASCII tag
            // character is written as one byte.
            writer.Write("RIFF".ToCharArray()); writer.Write(36 + samples.Count * 2); writer.Write("WAVEfmt ".ToCharArray());
            // The fmt chunk is 16 bytes: format 1, one channel, 16000 samples per second and 32000
            // bytes per second (16000 × 2).
            writer.Write(16); writer.Write((short)1); writer.Write((short)1); writer.Write(16000); writer.Write(32000);
            // Block align 2 bytes and 16 bits per sample, then the data chunk with its byte count.
            writer.Write((short)2); writer.Write((short)16); writer.Write("data".ToCharArray()); writer.Write(samples.Count * 2);
            foreach (short s in samples)
                writer.Write(s);
            return stream.ToArray();
        }

        /// <summary>
        /// Varies the first phrase by seed: seed 1 gives tempo 1.03 and amplitude 0.55, seed 3
        /// tempo 1.00 and 0.65, seed 4 tempo 1.03 and 0.70.
        /// </summary>
        static byte[] A(int seed) { return Wav(PhraseA, 1 + 0.03 * (seed % 3), 0.5 + 0.05 * seed, seed); }

        // Opens the record page for a new user.
        static void RecordPage(VelsaNoWindow w, string user)
        {
            w.Click("recordButton");
            w.WaitFor(() => w.Get<Control>("userPanel").Visible);
            // Clears any user the page preselected, so Next starts a new profile under the typed
            // name.
            w.OnUi(() => { w.Get<TextBox>("userNameTextBox").Text = user; w.Set("sSelectedUserName", ""); return 0; });
            w.Click("userNextButton");
            w.WaitFor(() => w.Get<Control>("recordPanel").Visible);
        }

        // Clicks Record i once it is enabled and waits until the page shows the result; returns the highest peak seen meanwhile.
        static float Record(VelsaNoWindow w, int i)
        {
            float peak = 0;
            // Record buttons can be disabled, as when a phrase was not taken, so the click waits
            // for this one to be usable.
            w.WaitFor(() => w.Get<Control>("record" + i + "Button").Enabled);
            w.Click("record" + i + "Button");
            w.WaitFor(() =>
            {
                // The peak is read on every poll and the maximum kept, since the meter falls back
                // once recording ends.
                peak = Math.Max(peak, w.Get<float>("fPeak"));
                return !w.Get<bool>("bRecord") && !w.Get<bool>("is_stream_running_") && w.Get<int>("m_recordResult") == 0
                    && new[] { "recordWarningPanel", "recordPhraseRejectedPanel", "recordPhraseAcceptedPanel" }.Any(p => w.Get<Control>(p).Visible);
            });
            return peak;
        }

        // Record 1, 2, 3 on the record page of a new user; returns the highest peak seen meanwhile.
        static float RecordThree(VelsaNoWindow w, string user)
        {
            RecordPage(w, user);
            // C# evaluates arguments left to right, so the recordings still run as 1, 2, 3 despite
            // the nesting.
            return Math.Max(Record(w, 1), Math.Max(Record(w, 2), Record(w, 3)));
        }

        [Fact]
        public void TrainingAWakePhraseEnrollsTheUserAndHearPlaysEachRecording()
        {
            // Three versions of the first phrase, one for each Record button.
            using (var w = Open(A(1), A(2), A(3)))
            {
                Start(w);
                float peak = RecordThree(w, "Alice");
                w.WaitFor(() => w.Get<Control>("recordPhraseAcceptedPanel").Visible && w.Get<Control>("recordNextButton").Enabled);
                // Three versions of one phrase must score at least 0.9, and the meter must have
                // passed 0.3 during the recordings.
                Assert.True(w.Get<float>("fScore") >= 0.9f);
                Assert.True(peak > 0.3f, "the peak meter did not move");
                // The label must show exactly the UIStrings.txt text with id 335.
                Assert.Equal(UiString(335), w.OnUi(() => w.Get<Label>("recordPhraseScoreLabel").Text));
                for (int i = 0; i < 3; i++)
                {
                    string file = Path.Combine(SaveDir(w), "audio_data_" + Mic + "_Alice_" + i + ".wav");
                    // The saved recording for index i must match, byte for byte, the i-th file
                    // Open wrote.
                    Assert.Equal(File.ReadAllBytes(Path.Combine(w.Root, "mics", Mic, i.ToString("00") + ".wav")), File.ReadAllBytes(file));
                    w.Click("recordHear" + (i + 1) + "Button");
                    // played (loaded) before the folder goes: Mono's SoundPlayer fails the process on a missing file
                    w.WaitFor(() => w.Get<System.Media.SoundPlayer>("spPlayer").SoundLocation == file && w.Get<System.Media.SoundPlayer>("spPlayer").IsLoadCompleted);
                }
            }
        }

        // Registers users of the microphone as a former save left them (package copy and models).
        static void Users(VelsaNoWindow w, params string[] users)
        {
            // Lays out a save folder as an earlier save would: a package copy, and for each user a
            // zeroed recog.raw and a search.raw.
            string mic = Path.Combine(SaveDir(w), Mic);
            Directory.CreateDirectory(mic);
            File.WriteAllBytes(Path.Combine(mic, "lpe_package.bin"), new byte[] { 1, 2, 3 });
            foreach (string user in users)
            {
                Directory.CreateDirectory(Path.Combine(mic, user));
                // 48 × 4 = 192 zero bytes, compared again after Configure to show the model was
                // not rewritten.
                File.WriteAllBytes(Path.Combine(mic, user, "recog.raw"), new byte[48 * 4]);
                File.WriteAllText(Path.Combine(mic, user, "search.raw"), "16");
            }
        }

        static void Test(VelsaNoWindow w, int level)
        {
            w.OnUi(() =>
            {
                // Level 0 turns verification off; a level n of 1 or more turns it on with the
                // track bar at n − 1, so level 3 sets 2 and level 1 sets 0.
                w.Get<CheckBox>("securityEnableButton").Checked = level > 0;
                w.Get<TrackBar>("securitySensitivityTrackBar").Value = Math.Max(0, level - 1);
                // Checking the try button starts a try; the wait below ends once the form unchecks
                // it and the audio stream stops.
                w.Get<CheckBox>("securityTryButton").Checked = true;
                return 0;
            });
            w.WaitFor(() => !w.Get<CheckBox>("securityTryButton").Checked && !w.Get<bool>("is_stream_running_"));
        }

        [Fact]
        public void TestPassesAtTheChosenLevelAndSaveHandsTheModelsToTheDriverAlsoOnConfigure()
        {
            // Three recordings enroll the new user and the fourth is heard by the try at level 3;
            // the fifth is there for a later try.
            using (var w = Open(A(1), A(2), A(3), A(4), A(5)))
            {
                // An earlier user, so the saved models must combine two users.
                Users(w, "Aaron");
                Start(w);
                RecordThree(w, "Alice");
                w.WaitFor(() => w.Get<Control>("recordNextButton").Enabled);
                w.Click("recordNextButton");
                w.WaitFor(() => w.Get<Control>("securityPanel").Visible);
                Test(w, 3);
                Assert.True(w.Visible("securityTestSuccessLabel"));
                Assert.True(w.OnUi(() => w.Get<Control>("securitySaveButton").Enabled));
                w.Click("securitySaveButton");
                w.WaitFor(() => w.Get<Control>("mainmenuPanel").Visible);
                string aaron = Path.Combine(SaveDir(w), Mic, "Aaron", "recog.raw");
                string alice = Path.Combine(SaveDir(w), Mic, "Alice", "recog.raw");
                // both users' models, joined, go to the driver
                Assert.Equal(File.ReadAllBytes(aaron).Concat(File.ReadAllBytes(alice)), File.ReadAllBytes((string)Config("userRecogObjPath")));
                // Level 3 stores (int)(0.7f × 256) = 179 as the verification sensitivity.
                Assert.Equal((int)(0.7f * 256), Config("userSVSensitivity"));
                Assert.Equal(1, Config("wovMasterEnable"));
                // Configure with the user page's first user (Aaron) selected: its models stay, the settings change
                w.Click("recordButton");
                // The user page preselects its first listed user; waiting for that makes the
                // security page that follows configure this earlier user.
                w.WaitFor(() => w.Get<Control>("userPanel").Visible && w.Get<string>("sSelectedUserName") == "Aaron");
                w.Click("userBackButton");
                w.Click("securityButton");
                w.WaitFor(() => w.Get<Control>("securityPanel").Visible);
                // Verification off: the driver gets 0x7FFFFFFF, and the earlier user's model stays
                // as Users wrote it.
                Test(w, 0);
                w.Click("securitySaveButton");
                w.WaitFor(() => w.Get<Control>("mainmenuPanel").Visible);
                Assert.Equal(new byte[48 * 4], File.ReadAllBytes(aaron));
                Assert.Equal(0x7FFFFFFF, Config("userSVSensitivity"));
            }
        }

        [Fact]
        public void ADifferentPhraseFailsTheTestAndAPassAtOneLevelDoesNotEnableSaveAtAHigherOne()
        {
            // The fourth recording, the other phrase, is what the first try hears; the fifth,
            // A(4), is what the second try hears.
            using (var w = Open(A(1), A(2), A(3), Wav(PhraseB, 1, 0.5, 9), A(4)))
            {
                Start(w);
                RecordThree(w, "Alice");
                w.WaitFor(() => w.Get<Control>("recordNextButton").Enabled);
                w.Click("recordNextButton");
                w.WaitFor(() => w.Get<Control>("securityPanel").Visible);
                Test(w, 1);
                Assert.True(w.Visible("securityTestFailedLabel"));
                Assert.False(w.OnUi(() => w.Get<Control>("securitySaveButton").Enabled));
                // The same level again, now hearing a matching recording, passes and enables Save.
                Test(w, 1);
                Assert.True(w.OnUi(() => w.Get<Control>("securitySaveButton").Enabled));
                // SecurityCheck: only the level that passed allows saving
                w.OnUi(() => w.Get<TrackBar>("securitySensitivityTrackBar").Value = 3);
                Assert.False(w.OnUi(() => w.Get<Control>("securitySaveButton").Enabled));
                w.OnUi(() => w.Get<TrackBar>("securitySensitivityTrackBar").Value = 0);
                Assert.True(w.OnUi(() => w.Get<Control>("securitySaveButton").Enabled));
            }
        }

        [Fact]
        public void DissimilarRecordingsAreRejectedAndATooQuietOneWarns()
        {
            // The second recording is at amplitude 0.005; the third and fourth feed the second try
            // of Record 2 and then Record 3.
            using (var w = Open(A(1), Wav(PhraseA, 1, 0.005, 2), A(2), Wav(PhraseB, 1, 0.5, 3)))
            {
                Start(w);
                RecordPage(w, "Alice");
                Record(w, 1);
                Record(w, 2);
                // the second recording was too quiet: warned, phrase 2 not taken, Record 2 again
                Assert.False(w.Get<bool>("RecordVoicePhrase2"));
                Assert.False(w.OnUi(() => w.Get<Control>("record3Button").Enabled));
                Record(w, 2);
                Assert.True(w.Get<bool>("RecordVoicePhrase2"));
                Record(w, 3);
                // phrase B as the third: the enrollment score is below 0.5, recording starts over
                w.WaitFor(() => w.Get<Control>("recordPhraseRejectedPanel").Visible);
                Assert.False(w.Get<bool>("RecordVoicePhrase1"));
                Assert.False(w.OnUi(() => w.Get<Control>("recordNextButton").Enabled));
                Assert.True(w.OnUi(() => w.Get<Control>("record1Button").Enabled));
            }
        }

        [Fact]
        public void DeletingAUserRemovesItsModelsAndAbortRestarts()
        {
            using (var w = Open(A(1)))
            {
                // Two saved users; the user page shows the first of them on user1Button.
                Users(w, "Bob", "Carol");
                Start(w);
                w.Click("recordButton");
                w.WaitFor(() => w.Get<Control>("userPanel").Visible);
                // In edit mode a user button asks to delete that user instead of selecting it.
                w.Click("userEditButton");
                w.Click("user1Button");
                // OK deletes the first user's folder; the driver path then names only the
                // remaining user's recog.raw.
                w.CloseDialog("ConfirmDeleteForm", DialogResult.OK);
                w.WaitFor(() => !Directory.Exists(Path.Combine(SaveDir(w), Mic, "Bob")));
                Assert.Equal(Path.Combine(SaveDir(w), Mic, "Carol", "recog.raw"), Config("userRecogObjPath"));
                // The remaining user moves up to the first button.
                w.WaitFor(() => w.Get<Control>("user1Button").Text == "Carol");
                w.Click("user1Button");
                // Abort in the same dialog closes the window and asks for a restart (iRestart 1),
                // keeping the remaining user's folder.
                w.CloseDialog("ConfirmDeleteForm", DialogResult.Abort);
                w.WaitFor(() => w.Closed);
                Assert.Equal(1, global::VelsaNo.MainForm.iRestart);
                Assert.True(Directory.Exists(Path.Combine(SaveDir(w), Mic, "Carol")));
            }
        }

        [Fact]
        public void SavingANewUserOverTheLimitRollsItBack()
        {
            using (var w = Open(A(1), A(2), A(3), A(4)))
            {
                // Five saved users, so the new one would be the sixth.
                Users(w, "U1", "U2", "U3", "U4", "U5");
                Start(w);
                RecordThree(w, "Alice");
                w.WaitFor(() => w.Get<Control>("recordNextButton").Enabled);
                w.Click("recordNextButton");
                w.WaitFor(() => w.Get<Control>("securityPanel").Visible);
                Test(w, 0);
                w.Click("securitySaveButton");
                // Save is refused with a message; after OK the window closes.
                w.CloseDialog("MessageBoxForm", DialogResult.OK);
                w.WaitFor(() => w.Closed);
                // The new user's folder is removed again, the five earlier ones stay, and no model
                // path reaches the test key.
                Assert.False(Directory.Exists(Path.Combine(SaveDir(w), Mic, "Alice")));
                Assert.Equal(5, Directory.GetDirectories(Path.Combine(SaveDir(w), Mic)).Length);
                Assert.Null(Config("userRecogObjPath"));
            }
        }

        // The success path empties ConfirmDefaultForm's save folder, a backslash path that names the program's folder
        // only under MONO_IOMAP=all (run by hand, see the README); here its failure path.
        [Fact]
        public void DefaultPhraseFailureShowsTheErrorAndRestarts()
        {
            using (var w = Open(A(1)))
            {
                Start(w);
                // Set after Start to a key that does not exist, so the default-phrase job's
                // registry step fails.
                WoVSetup.ConfigKeyPath = Key + "Missing";
                w.Click("defaultPhraseButton");
                // Dialog waits for the confirmation form; Click has already returned while that
                // form is modal.
                Form dialog = w.Dialog("ConfirmDefaultForm");
                // The OK click is posted to the dialog and not awaited, because it leads to the
                // error message box, another modal loop.
                dialog.BeginInvoke(new Action(() => ((Button)dialog.Controls.Find("okButton", true)[0]).PerformClick()));
                w.CloseDialog("MessageBoxForm", DialogResult.OK);
                w.WaitFor(() => w.Closed);
                // The failure asks for a restart.
                Assert.Equal(1, global::VelsaNo.MainForm.iRestart);
            }
        }

        [Fact]
        public void DeletePageDeletesEveryModelOfTheMicrophone()
        {
            using (var w = Open(A(1)))
            {
                Users(w, "Bob", "Carol");
                Start(w);
                w.Click("deleteButton");
                w.WaitFor(() => w.Get<Control>("deletePanel").Visible);
                // The delete page preselects the only microphone folder.
                Assert.Equal(Mic, w.OnUi(() => w.Get<ComboBox>("deleteMicrophoneSelectComboBox").SelectedItem.ToString()));
                w.Click("deleteProfileButton");
                // Yes confirms deleting every user folder of that microphone.
                w.CloseDialog("MessageBoxForm", DialogResult.Yes);
                w.WaitFor(() => w.Get<Control>("mainmenuPanel").Visible);
                Assert.False(Directory.Exists(Path.Combine(SaveDir(w), Mic, "Bob")));
                Assert.False(Directory.Exists(Path.Combine(SaveDir(w), Mic, "Carol")));
            }
        }

        [Fact]
        public void ListeningSettingsAreSaved()
        {
            using (var w = Open(A(1)))
            {
                Start(w);
                w.Click("wovMasterEnableButton");
                w.WaitFor(() => w.Get<Control>("wovMasterEnablePanel").Visible);
                // Clicking both yes/no labels and saving stores 1 for both values.
                w.Click("wovMasterEnableyesno1Label");
                w.Click("wovMasterEnableyesno2Label");
                w.Click("wovMasterEnableSaveButton");
                w.WaitFor(() => w.Get<Control>("mainmenuPanel").Visible);
                Assert.Equal(1, Config("wovMasterEnable"));
                Assert.Equal(1, Config("useInitialStartupCmd"));
                w.Click("wovMasterEnableButton");
                w.WaitFor(() => w.Get<Control>("wovMasterEnablePanel").Visible);
                // Reopening shows the stored startup-script choice.
                Assert.True(w.OnUi(() => w.Get<CheckBox>("wovMasterEnableScriptButton").Checked));
                // Clicking only the first label and saving brings both values back to 0.
                w.Click("wovMasterEnableyesno1Label");
                w.Click("wovMasterEnableSaveButton");
                w.WaitFor(() => w.Get<Control>("mainmenuPanel").Visible);
                Assert.Equal(0, Config("wovMasterEnable"));
                Assert.Equal(0, Config("useInitialStartupCmd"));
            }
        }

        [Fact]
        public void ChangingTheUsedMicrophoneWhileRecordingWarnsAndRefreshes()
        {
            using (var w = Open(A(1), A(2), A(3)))
            {
                // A second microphone folder that is not yet in use.
                Directory.CreateDirectory(Path.Combine(w.Root, "mics", "Other Mic"));
                Start(w);
                RecordPage(w, "Alice");
                Record(w, 1);
                // A file named used in the microphones folder names the other microphone; the
                // window answers with a message box, then lists and selects it.
                File.WriteAllText(Path.Combine(w.Root, "mics", "used"), "Other Mic");
                w.CloseDialog("MessageBoxForm", DialogResult.OK);
                w.WaitFor(() => w.Get<ComboBox>("recordMicrophoneSelectComboBox").Items.Count == 2
                    && w.Get<ComboBox>("recordMicrophoneSelectComboBox").SelectedItem.ToString() == "Other Mic");
            }
        }

        [Fact]
        public void AProfileRecordedWithTheChosenMicrophoneIsSavedAndSentToTheDriverAsThatMicrophones()
        {
            // No recordings for the default microphone: every recording comes from the other
            // microphone's four files.
            using (var w = Open())
            {
                string other = Path.Combine(w.Root, "mics", "Other Mic");
                Directory.CreateDirectory(other);
                for (int i = 0; i < 4; i++)
                    File.WriteAllBytes(Path.Combine(other, i + ".wav"), A(i + 1));
                Start(w);
                RecordPage(w, "Alice");
                // Setting SelectedIndex from code does not raise SelectionChangeCommitted, so its
                // handler is called directly.
                w.OnUi(() => w.Get<ComboBox>("recordMicrophoneSelectComboBox").SelectedIndex = 1);
                w.Call("recordMicrophoneSelectComboBox_SelectionChangeCommitted", null, null);
                Record(w, 1); Record(w, 2); Record(w, 3);
                w.WaitFor(() => w.Get<Control>("recordNextButton").Enabled);
                // The saved audio is named after the chosen microphone.
                Assert.True(File.Exists(Path.Combine(SaveDir(w), "audio_data_Other Mic_Alice_0.wav")));
                w.Click("recordNextButton");
                w.WaitFor(() => w.Get<Control>("securityPanel").Visible);
                Test(w, 0);
                w.Click("securitySaveButton");
                w.WaitFor(() => w.Get<Control>("mainmenuPanel").Visible);
                // The driver path points into the chosen microphone's save folder.
                Assert.Equal(Path.Combine(SaveDir(w), "Other Mic", "Alice", "recog.raw"), Config("userRecogObjPath"));
            }
        }

        // The folders are made with the code's backslash path (a folder name holding it, without MONO_IOMAP).
        [Fact]
        public void AUsersNewFoldersAreNotWritableByEveryone()
        {
            // The trailing slash lets the folder paths below be built by plain concatenation.
            string save = Path.Combine(Path.GetTempPath(), "velsano-dirs-" + Guid.NewGuid().ToString("N")) + "/";
            UserFilesControler.CreateMissingDirs(save, Mic, "Alice");
            // The second path is a single folder whose name contains a backslash, beside the
            // microphone folder.
            foreach (string dir in new[] { save + Mic, save + Mic + "\\Alice" })
                foreach (FileSystemAccessRule rule in AccessControlCalls.GetAccessControl(new DirectoryInfo(dir)).GetAccessRules(true, true, typeof(SecurityIdentifier)))
                    Assert.False(rule.IdentityReference.Value == "S-1-1-0" && (rule.FileSystemRights & FileSystemRights.WriteData) != 0, dir);
            Directory.Delete(save, true);
        }

        // A text of the UI string module (UIStrings.txt beside VelsaNo.exe)
        static string UiString(int id)
        {
            // UIStrings.txt is read from beside the VelsaNo assembly.
            string file = Path.Combine(Path.GetDirectoryName(new Uri(typeof(global::VelsaNo.MainForm).Assembly.CodeBase).LocalPath), "UIStrings.txt");
            // Each line is an id, a tab and the text; Substring(4) skips both for a three-digit
            // id, so for 335 it skips "335" and the tab, and First throws if no line has the id.
            return File.ReadLines(file).First(l => l.StartsWith(id + "\t")).Substring(4);
        }
    }
}
