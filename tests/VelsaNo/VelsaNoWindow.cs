/*
 * Hosts MainForm on a dedicated STA thread with its own message loop, so the test thread can wait,
 * poll and click while modal dialogs are open. Reads of form state in Visible and WaitFor go
 * through OnUi, which posts with BeginInvoke and polls for completion. Click posts without
 * waiting, so a handler that opens a dialog does not block the test, and CloseDialog completes
 * that click by setting the dialog's result. WaitFor ties these together: it rechecks a condition
 * on the UI thread until it holds, the window fails, or time runs out. Dispose restores the
 * configuration file and the static restart field.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using IntelModelsControllerLib;
using VelsaNo;
using Xunit;

namespace Tests.VelsaNo
{
    /// <summary>
    /// Test classes naming this collection share one definition, with parallel runs turned off.
    /// </summary>
    [CollectionDefinition("VelsaNo", DisableParallelization = true)]
    public class VelsaNoCollection { }

    /// <summary>Runs VelsaNo's MainForm on its own UI thread, with its own microphones folder
    /// (WOV_MICROPHONES) and program data folder, and drives it as a user would.</summary>
    public sealed class VelsaNoWindow : IDisposable
    {
        /// <summary>
        /// A unique temporary root for the microphone folders and the program data folder; Dispose
        /// deletes it.
        /// </summary>
        public readonly string Root = Path.Combine(Path.GetTempPath(), "velsano-tests-" + Guid.NewGuid().ToString("N"));
        public MainForm Form;
        /// <summary>
        /// Set on the UI thread when creating or running the form throws; Start and WaitFor fail on
        /// it.
        /// </summary>
        public Exception Error;
        private Thread m_ui;
        /// <summary>
        /// The pending result of the latest Click, which CloseDialog waits on after dismissing a
        /// dialog that click opened.
        /// </summary>
        private IAsyncResult m_lastClick;
        private readonly string m_config;
        private readonly string m_savedConfig;

        public VelsaNoWindow(string privacyAgreement, params string[] microphones)
        {
            Directory.CreateDirectory(Path.Combine(Root, "mics"));
            foreach (string mic in microphones)
            {
                Directory.CreateDirectory(Path.Combine(Root, "mics", mic));
            }
            // Process-wide, so each new window overwrites the folder the previous one set.
            Environment.SetEnvironmentVariable("WOV_MICROPHONES", Path.Combine(Root, "mics"));
            string language = Path.Combine(Root, "programdata", "models", "en-US");
            Directory.CreateDirectory(language);
            // A language package file under en-US; one screen test deletes its folder to bring up
            // the missing-package error.
            File.WriteAllText(Path.Combine(language, "lpe_package.bin"), "package");
            // The configuration file sits in a data folder beside the MainForm assembly and is
            // shared by all windows, so its original text is kept for Dispose to write back.
            m_config = Path.Combine(Path.GetDirectoryName(new Uri(typeof(MainForm).Assembly.CodeBase).LocalPath), "data", "WoVconfig.xml");
            m_savedConfig = File.ReadAllText(m_config);
            SetConfig("PrivacyAgreement", privacyAgreement);
            SetConfig("ExpertSettings", "0");
        }

        public void SetConfig(string name, string value)
        {
            var doc = new XmlDocument();
            doc.Load(m_config);
            // Only the first element with this tag name changes; the whole file is loaded and
            // saved on each call.
            doc.GetElementsByTagName(name)[0].InnerXml = value;
            doc.Save(m_config);
        }

        public string Config(string name)
        {
            var doc = new XmlDocument();
            doc.Load(m_config);
            return doc.GetElementsByTagName(name)[0].InnerXml;
        }

        public void Start()
        {
            // Signalled by the form's Shown event or by a failure, so an exception does not cost
            // the full 30-second wait.
            var created = new ManualResetEvent(false);
            m_ui = new Thread(() =>
            {
                try
                {
                    // Reset before the form exists, so a value from an earlier test cannot leak
                    // into this run's assertions.
                    MainForm.iRestart = 0;
                    Form = new MainForm();
                    // Set after the constructor but before Application.Run, so the form's load and
                    // show handlers already use the test's program data folder.
                    Set("modelsController", new ModelsController(Path.Combine(Root, "programdata")));
                    Set("programDataSaveDir", Path.Combine(Root, "programdata", "save") + Path.DirectorySeparatorChar);
                    Form.Shown += (s, e) => created.Set();
                    Application.Run(Form);
                }
                catch (Exception ex)
                {
                    Error = ex;
                    created.Set();
                }
            });
            // Windows Forms needs a single-threaded apartment; as a background thread it does not
            // keep the test process alive if the window hangs.
            m_ui.SetApartmentState(ApartmentState.STA);
            m_ui.IsBackground = true;
            m_ui.Start();
            Assert.True(created.WaitOne(30000), "the window was not created");
            Assert.Null(Error);
        }

        /// <summary>
        /// True once Application.Run has returned or thrown, ending the thread.
        /// </summary>
        public bool Closed { get { return !m_ui.IsAlive; } }

        public T Get<T>(string name)
        {
            // GetField gives null for an unknown name, so a misspelt field fails with
            // NullReferenceException; a wrong T fails at the cast.
            return (T)typeof(MainForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form);
        }

        public void Set(string name, object value)
        {
            typeof(MainForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(Form, value);
        }

        /// <summary>Runs f on the UI thread; throws InvalidOperationException when that thread ends
        /// before running it (Mono's Invoke would wait for ever for a message loop that has ended).</summary>
        public T OnUi<T>(Func<T> f)
        {
            // Posted instead of invoked, then polled every 50 ms, so a UI thread that has ended
            // turns the wait into an exception instead of a hang.
            IAsyncResult call = Form.BeginInvoke(f);
            while (!call.AsyncWaitHandle.WaitOne(50))
            {
                // IsCompleted is checked as well, since the call may have finished just before the
                // thread ended; its result is then still returned.
                if (Closed && !call.IsCompleted)
                    throw new InvalidOperationException("the window's UI thread has ended");
            }
            return (T)Form.EndInvoke(call);
        }

        public bool Visible(string control)
        {
            return OnUi(() => Get<Control>(control).Visible);
        }

        /// <summary>Clicks a control; a click that opens a dialog returns while the dialog is up.</summary>
        public void Click(string control)
        {
            // Posted and not awaited: a handler that shows a modal dialog would otherwise block
            // here until the dialog closes.
            m_lastClick = Form.BeginInvoke(new Action(() =>
            {
                Control c = Get<Control>(control);
                if (c is Button)
                    ((Button)c).PerformClick();
                else
                    typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { EventArgs.Empty });
            }));
            // The always-true condition is posted after the click, so it runs when the click has
            // finished or inside a modal dialog's message loop the click opened; either way Click
            // returns with the handler underway.
            WaitFor(() => true);
        }

        public void Call(string handler, params object[] args)
        {
            OnUi<object>(() => typeof(MainForm).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Form, args));
        }

        /// <summary>The open dialog of the given type (other than the main window), once it shows.</summary>
        public Form Dialog(string typeName)
        {
            Form dialog = null;
            // The predicate runs on the UI thread through WaitFor and stores the match in the
            // captured variable; hidden forms of the same type are skipped.
            WaitFor(() => (dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == typeName && f.Visible)) != null);
            return dialog;
        }

        public void CloseDialog(string typeName, DialogResult result)
        {
            Form dialog = Dialog(typeName);
            // Setting DialogResult on a form shown modally closes it and makes ShowDialog return
            // that value.
            OnUi(() => dialog.DialogResult = result);
            // until the click that opened it has returned
            WaitFor(() => m_lastClick == null || m_lastClick.IsCompleted);
        }

        public void WaitFor(Func<bool> condition, int timeoutMs = 30000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(timeoutMs);
            while (true)
            {
                // A failure on the UI thread fails the wait at once, without waiting out the
                // timeout.
                Assert.Null(Error);
                bool done;
                try
                {
                    // While the thread lives the condition runs on it; afterwards it runs here, so
                    // conditions such as Closed can still come true.
                    done = Closed ? condition() : OnUi(condition);
                }
                catch (InvalidOperationException)
                {
                    done = false; // the window is closing
                }
                if (done)
                    return;
                // Checked only after a failed try, so even a zero timeout tries the condition
                // once; the message lists the open forms to show which one blocked.
                Assert.True(DateTime.Now < end, "timed out waiting for the window; open: " +
                    String.Join(", ", Application.OpenForms.Cast<Form>().Select(f => f.GetType().Name + (f.Visible ? "" : " (hidden)"))));
                Thread.Sleep(50);
            }
        }

        public void Dispose()
        {
            if (m_ui != null && m_ui.IsAlive)
            {
                // Closing is posted and its errors swallowed, since the form's handle may already
                // be gone; Join waits at most 10 seconds.
                try { Form.BeginInvoke(new Action(() => Form.Close())); } catch (Exception) { }
                m_ui.Join(10000);
            }
            File.WriteAllText(m_config, m_savedConfig);
            MainForm.iRestart = 0;
            // An IOException from a file still in use leaves the folder behind instead of failing
            // the test.
            try { Directory.Delete(Root, true); } catch (IOException) { }
        }
    }
}
