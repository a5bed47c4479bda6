namespace VelsaNo
{
    // The pages UIUpdateFunc brings up (its iFunc).
    internal enum E_Page
    {
        E_EXIT = -1,
        E_MAINMENU = 0,
        E_RECORD = 1,
        E_SCORE = 2,
        E_SECURITY = 3
    }

    // m_recordResult as UIUpdateFunc(E_RECORD) reads it.
    internal enum E_RecordResult
    {
        R_NONE = 0,
        R_OK = 1,
        R_TOO_QUIET = 2,
        R_STOPPED = 3
    }

    internal enum restart_mode_
    {
        kNoRestart = 0,
        kRestartVRComponent = 1
    }

    // The UI string module's ids.
    internal enum Resource_properties : uint
    {
        IDS_TITLE = 201,
        IDS_ERROR = 159,
        IDS_INTERNAL_ERROR = 164,
        IDS_INTERNAL_ERROR2 = 388,
        IDS_TITLE_ERROR = 386,
        IDS_RECORD = 202,
        IDS_RECORD2 = 203,
        IDS_RECORD3 = 204,
        IDS_CREATENEWPROFILE = 416,
        IDS_EDIT = 417,
        IDS_RECORD_ASK = 205,
        IDS_RECORD_AGAIN = 206,
        IDS_TOO_SIMILAR = 207,
        IDS_GOOD_WORK = 208,
        IDS_SHOW_ADVANCED_SETTING = 209,
        IDS_EXPERTSETTING2 = 210,
        IDS_EXPERTSETTING3 = 211,
        IDS_CANCEL = 212,
        IDS_NEXT = 291,
        IDS_BACK = 327,
        IDS_SAVE = 213,
        IDS_MIC_QUIET = 214,
        IDS_MIC_GOOD = 215,
        IDS_MIC_TOO_LOUD = 216,
        IDS_SECURITY_TITLE = 217,
        IDS_SECURITY_SUBHEADING = 218,
        IDS_CONFIGURE_ON = 375,
        IDS_CONFIGURE_OFF = 376,
        IDS_SECURITY_MAIN1 = 219,
        IDS_SECURITY_MAIN2 = 220,
        IDS_SECURITY_SENSITIVITY = 221,
        IDS_SECURITY_EASIER_SECURE = 222,
        IDS_SECURITY_MORE_SECURE = 223,
        IDS_SECURITY_SUBHEADING2 = 224,
        IDS_SECURITY_MAIN3 = 117,
        IDS_SECURITY_MAIN4 = 118,
        IDS_SPEAK_NOW = 225,
        IDS_SUCCESS = 226,
        IDS_FAILED = 227,
        IDS_SECURITY_TRYAGAIN = 228,
        IDS_TEST = 324,
        IDS_SENSITIVITY_TITLE_TEST_EX = 331,
        IDS_PROFILE_DELETE_TITLE = 229,
        IDS_DELETE_TEXT1 = 230,
        IDS_DELETE_TEXT2 = 231,
        IDS_DELETE_TEXT3 = 232,
        IDS_DELETE_RP = 233,
        IDS_ENABLE_IN_BIOS = 234,
        IDS_ENABLE_IN_BIOS_SUBHEADING = 235,
        IDS_ENABLE_IN_BIOS_MAIN1 = 236,
        IDS_ENABLE_IN_BIOS_MAIN2 = 237,
        IDS_TERMS_AND_CONDITIONS = 238,
        IDS_WELCOME = 239,
        IDS_WELCOME2 = 240,
        IDS_PRIVACY6_EX = 241,
        IDS_PRIVACY7_EX = 242,
        IDS_PRIVACY8 = 243,
        IDS_DISAGREE = 244,
        IDS_AGREE = 245,
        IDS_MAINMENU = 246,
        IDS_WELCOME3 = 247,
        IDS_IN_INTEL = 248,
        IDS_GREETING2 = 249,
        IDS_GREETING3 = 250,
        IDS_CURRENTUSERTITLE = 251,
        IDS_NONE = 252,
        IDS_RECORD_BUTTON = 253,
        IDS_CONFIGURE = 254,
        IDS_DEFAULTPHRASE = 255,
        IDS_DELETEPROFILE = 256,
        IDS_COMPLETE = 257,
        IDS_RECORDINGTITLE_EX = 258,
        IDS_RECORDINGSUBHEADING = 259,
        IDS_RECORDINGMAIN_EX = 260
    }

    internal delegate void AsyncUpdateUIOnMicListChange();

    internal delegate void AsyncPeakMeterTick();

    public partial class MainForm
    {
        private delegate void UIFuncDelegate(bool bInvokeRequired, int iFunc);
    }
}
