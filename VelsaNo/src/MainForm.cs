/*
 * Declares the shared state of the application's main Windows Forms window: wrappers for a
 * recognizer library, microphone control and a models controller, plus the flags, counters,
 * strings and unmanaged pointers the rest of the class works from. Its only method releases the
 * form's component container. Because several fields are raw pointers marked unsafe, the project
 * has to be compiled with unsafe code allowed.
 */
using ST = System.Threading;
using System.ComponentModel;
using System.Windows.Forms;
using System.Security.Permissions;
using RecognizerLibWrapper;


namespace VelsaNo
{
    public partial class MainForm : Form
    {

        private string sDataDir;
        private string programDataSaveDir;
        /// <summary>
        /// Public and static, so a single reference is shared by every instance and reachable from
        /// other code without holding a form object.
        /// </summary>
        public static MainForm _mainform;


        private RecognizerLibWrapper.ManagedRecogWrapper recognitionLib;
        private ManagedMicWrapper micControlLib;
        private IntelModelsControllerLib.ModelsController modelsController;
        private string sSelectedUserName;
        private string sLanguageName;
        private int iTestCountDown;


        private int iPhrase;

        private int m_sensitivity;

        private int iCountdown;
        private float fScore;
        private bool bRecord;
        private bool bScore;
        private bool bEnroll;
        private bool stop_stream_;
        private bool bTest;
        private bool RecordVoicePhrase1;
        private bool RecordVoicePhrase2;
        private bool RecordVoicePhrase3;
        private bool bClosing;
        private bool bAnyonePassed;
        private bool bLowPassed;
        private bool bMediumLowPassed;
        private bool bMediumPassed;
        private bool bMediumHighPassed;
        private bool bHighPassed;
        private bool bSpeechMasterYes;
        private int bWovWasEnabled;

        private int m_recordResult;
        private bool m_phrase_settings_configuration;

        private string m_logFilePath;
        private string LogFileName;
        private uint EventsCnt;

        /// <summary>
        /// Untyped unmanaged pointers; the garbage collector does not track or move what they point
        /// to, so their lifetime is not managed by the runtime.
        /// </summary>
        private unsafe void* hDetectionEvent;
        private unsafe void* deviceEvent;
        private unsafe void* dataEvent;
        private unsafe void* peakEvent;
        private unsafe void* playbackFinish;
        private unsafe void* killEvent;

        private bool is_stream_running_;
        private bool refresh_ui_;
        private bool mainThreadOn;
        private bool testOnlyOneUser;
        private bool m_listUnsupportedMicrophones;
        private bool m_debugInputModeOn;
        private uint BlobHeaderDataSize;
        private System.Media.SoundPlayer spPlayer;
        private string strRecord;
        /// <summary>
        /// Delegate instances kept in fields, which keeps them referenced for as long as the form
        /// object is alive.
        /// </summary>
        private AsyncUpdateUIOnMicListChange uiUpdateCallback;
        private AsyncPeakMeterTick uiUpdateOnPeakTick;
        private string m_microphoneName;
        private float fPeak;

        private System.Xml.XmlDocument xmlWoVconfig;

        private unsafe HINSTANCE__* hString;
        private System.Resources.ResourceManager imageResources;

        private unsafe char* lpstrText;
        private unsafe char* lpstrError;
        private string sErrorMsg;
        private float iSpace;
        /// <summary>
        /// Static, so its value is shared across all MainForm instances rather than kept per
        /// window.
        /// </summary>
        public static int iRestart;

        private int iMouseX;
        private int iMouseY;
        private bool bMouseRecord1ButtonEntered;
        private bool bMouseRecord2ButtonEntered;
        private bool bMouseRecord3ButtonEntered;

        private void DisposeComponents()
        {
            // Skips disposal when the container is null, which avoids a NullReferenceException.
            if (components != null)
            {
                components.Dispose();
            }
        }
    }
}
