using ST = System.Threading;
using System.ComponentModel;
using System.Windows.Forms;
using System.Security.Permissions;
using RecognizerLibWrapper;
using ManagedMicWrapper;
using ManagedRecogLib;


namespace VelsaNo
{
    public partial class MainForm : Form
    {
        private IContainer components;

        private string sDataDir;
        private string programDataSaveDir;
        public static MainForm _mainform;

        private Panel mainmenuPanel;
        private Label mainmenuMainLabel;
        private Label mainmenuCurrentLabel;
        private Button mainmenuExitButton;
        private Label mainmenutitleLabel;
        private Label mainmenupaneltitleLabel;
        private Panel userPanel;
        private Label userpaneltitleLabel;
        private Label usertitleLabel;
        private Button userBackButton;
        private Button userNextButton;
        private Label userMainLabel;
        private Button userEditButton;
        private CheckBox user5Button;
        private CheckBox user4Button;
        private CheckBox user3Button;
        private CheckBox user2Button;
        private CheckBox user1Button;
        private TextBox userNameTextBox;
        private Panel userNameTextPanel;

        private RecognizerLibWrapper.ManagedRecogWrapper recognitionLib;
        private ManagedMicWrapper.ManagedMicWrapper micControlLib;
        private IntelModelsControllerLib.ModelsController modelsController;
        private string sSelectedUserName;
        private string sLanguageName;
        private int iTestCountDown;

        private Button recordButton;
        private Button defaultPhraseButton;
        private Button securityButton;
        private Button deleteButton;

        private Panel privacyPanel;
        private Panel privacyAgreementPanel;
        private Label privacyAgreementLabel;
        private Label privacypaneltitleLabel;
        private Label privacytitleLabel;
        private Button privacyDisagreeButton;
        private Button privacyAgreeButton;
        private Label privacyMainLabel;
        private Button wovMasterEnableButton;
        private Label recordpaneltitleLabel;
        private Label recordtitleLabel;
        private CheckBox record3Button;
        private CheckBox record2Button;
        private CheckBox record1Button;
        private Button recordHelpButton;
        private Button recordHear3Button;
        private Button recordHear2Button;
        private Button recordHear1Button;
        private Button recordExpertSettingsButton;
        private Button recordCancelButton;
        private Button recordNextButton;
        private Label recordMainLabel;
        private Label recordSubheadingLabel;
        private Label recordAskLabel;
        private Label recordPhraseRejectedLabel;
        private Label recordPhraseAcceptedLabel;
        private Label recordWarningLabel;
        private Label recordPhraseScoreLabel;
        private Label recordExpertSettingsLabel;
        private PictureBox recordPhraseRejectedPictureBox;
        private PictureBox recordPhraseAcceptedPictureBox;
        private PictureBox recordWarningPictureBox;
        private PictureBox recordVolumePictureBox;
        private ComboBox recordMicrophoneSelectComboBox;
        private Panel recordPanel;
        private Panel recordPhraseRejectedPanel;
        private Panel recordPhraseAcceptedPanel;
        private Panel recordWarningPanel;
        private Panel recordExpertSettingsPanel;
        private Label recordQuietLabel;
        private Label recordEnoughLabel;
        private Label recordLoudLabel;
        private int iPhrase;

        private CheckBox securityEnableButton;
        private Button securityBackButton;
        private Button securitySaveButton;
        private CheckBox securityTryButton;
        private int m_sensitivity;
        private TrackBar securitySensitivityTrackBar;
        private Panel securityPanel;
        private Label securityMain1Label;
        private Label securitySubheading1Label;
        private Panel securitySensitivityPanel;
        private Label securityTestSuccessLabel;
        private Label securityMain2Label;
        private Label securitySubheading2Label;
        private Label securityMoreSecureLabel;
        private Label securityEasierSecureLabel;
        private Label securitySensitivityLabel;
        private Label securityTestFailedLabel;
        private PictureBox securityVolumePictureBox;
        private Label securitySpeakLabel;
        private Label securityEnoughLabel;
        private Label securityQuietLabel;
        private Label securityLoudLabel;
        private Label securitypaneltitleLabel;
        private Label securitytitleLabel;
        private Label securityyesnoLabel;
        private Button deleteProfileButton;
        private Button deleteHelpButton;
        private Button deleteCancelButton;
        private ComboBox deleteMicrophoneSelectComboBox;
        private Panel deletePanel;
        private Label deleteMainLabel;
        private Label deletepaneltitleLabel;
        private Label deletetitleLabel;
        private Button wovMasterEnableSaveButton;
        private Button wovMasterEnableBackButton;
        private CheckBox wovMasterEnableScriptButton;
        private CheckBox wovMasterEnableServiceButton;
        private Panel wovMasterEnablePanel;
        private Label wovMasterEnableSubheadingLabel;
        private Label wovMasterEnableMain2Label;
        private Label wovMasterEnableMain1Label;
        private Label wovMasterEnableyesno2Label;
        private Label wovMasterEnableyesno1Label;
        private Label wovMasterEnablepaneltitleLabel;
        private Label wovMasterEnabletitleLabel;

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
        public static int iRestart;

        private int iMouseX;
        private int iMouseY;
        private bool bMouseRecord1ButtonEntered;
        private bool bMouseRecord2ButtonEntered;
        private bool bMouseRecord3ButtonEntered;

        private void bme()
        {
            if (components != null)
            {
                components.Dispose();
            }
        }
    }
}
