namespace VelsaNo
{
    using System;
    using System.Windows.Forms;
    using System.Drawing;

    public partial class MainForm : Form
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
            {
            if (disposing && (components != null))
                {
                components.Dispose();
                }
            base.Dispose(disposing);
            }

        #region Windows Form Designer generated code

        /// <summary>
        /// This method is required for Windows Form designer support.
        /// Do not change the method contents inside the source code editor. The Forms designer might
        /// not be able to load this method if it was changed manually.
        /// </summary>
        private unsafe void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VelsaNo.MainForm));
            this.recordPanel = new System.Windows.Forms.Panel();
            this.recordPhraseAcceptedPanel = new System.Windows.Forms.Panel();
            this.recordPhraseScoreLabel = new System.Windows.Forms.Label();
            this.recordPhraseAcceptedPictureBox = new System.Windows.Forms.PictureBox();
            this.recordPhraseAcceptedLabel = new System.Windows.Forms.Label();
            this.recordPhraseRejectedPanel = new System.Windows.Forms.Panel();
            this.recordPhraseRejectedPictureBox = new System.Windows.Forms.PictureBox();
            this.recordPhraseRejectedLabel = new System.Windows.Forms.Label();
            this.recordWarningPanel = new System.Windows.Forms.Panel();
            this.recordWarningPictureBox = new System.Windows.Forms.PictureBox();
            this.recordWarningLabel = new System.Windows.Forms.Label();
            this.recordEnoughLabel = new System.Windows.Forms.Label();
            this.recordQuietLabel = new System.Windows.Forms.Label();
            this.recordLoudLabel = new System.Windows.Forms.Label();
            this.recordpaneltitleLabel = new System.Windows.Forms.Label();
            this.recordtitleLabel = new System.Windows.Forms.Label();
            this.recordHear3Button = new System.Windows.Forms.Button();
            this.recordHear2Button = new System.Windows.Forms.Button();
            this.recordHear1Button = new System.Windows.Forms.Button();
            this.recordVolumePictureBox = new System.Windows.Forms.PictureBox();
            this.recordExpertSettingsButton = new System.Windows.Forms.Button();
            this.recordExpertSettingsPanel = new System.Windows.Forms.Panel();
            this.recordMicrophoneSelectComboBox = new System.Windows.Forms.ComboBox();
            this.recordExpertSettingsLabel = new System.Windows.Forms.Label();
            this.record3Button = new System.Windows.Forms.CheckBox();
            this.record2Button = new System.Windows.Forms.CheckBox();
            this.recordHelpButton = new System.Windows.Forms.Button();
            this.recordAskLabel = new System.Windows.Forms.Label();
            this.record1Button = new System.Windows.Forms.CheckBox();
            this.recordCancelButton = new System.Windows.Forms.Button();
            this.recordNextButton = new System.Windows.Forms.Button();
            this.recordMainLabel = new System.Windows.Forms.Label();
            this.recordSubheadingLabel = new System.Windows.Forms.Label();
            this.mainmenuPanel = new System.Windows.Forms.Panel();
            this.mainmenupaneltitleLabel = new System.Windows.Forms.Label();
            this.mainmenutitleLabel = new System.Windows.Forms.Label();
            this.wovMasterEnableButton = new System.Windows.Forms.Button();
            this.deleteButton = new System.Windows.Forms.Button();
            this.mainmenuCurrentLabel = new System.Windows.Forms.Label();
            this.mainmenuExitButton = new System.Windows.Forms.Button();
            this.defaultPhraseButton = new System.Windows.Forms.Button();
            this.securityButton = new System.Windows.Forms.Button();
            this.recordButton = new System.Windows.Forms.Button();
            this.mainmenuMainLabel = new System.Windows.Forms.Label();
            this.wovMasterEnablePanel = new System.Windows.Forms.Panel();
            this.wovMasterEnableyesno2Label = new System.Windows.Forms.Label();
            this.wovMasterEnableyesno1Label = new System.Windows.Forms.Label();
            this.wovMasterEnablepaneltitleLabel = new System.Windows.Forms.Label();
            this.wovMasterEnabletitleLabel = new System.Windows.Forms.Label();
            this.wovMasterEnableMain2Label = new System.Windows.Forms.Label();
            this.wovMasterEnableMain1Label = new System.Windows.Forms.Label();
            this.wovMasterEnableSubheadingLabel = new System.Windows.Forms.Label();
            this.wovMasterEnableScriptButton = new System.Windows.Forms.CheckBox();
            this.wovMasterEnableServiceButton = new System.Windows.Forms.CheckBox();
            this.wovMasterEnableBackButton = new System.Windows.Forms.Button();
            this.wovMasterEnableSaveButton = new System.Windows.Forms.Button();
            this.deletePanel = new System.Windows.Forms.Panel();
            this.deletepaneltitleLabel = new System.Windows.Forms.Label();
            this.deletetitleLabel = new System.Windows.Forms.Label();
            this.deleteMicrophoneSelectComboBox = new System.Windows.Forms.ComboBox();
            this.deleteProfileButton = new System.Windows.Forms.Button();
            this.deleteHelpButton = new System.Windows.Forms.Button();
            this.deleteCancelButton = new System.Windows.Forms.Button();
            this.deleteMainLabel = new System.Windows.Forms.Label();
            this.securityPanel = new System.Windows.Forms.Panel();
            this.securityyesnoLabel = new System.Windows.Forms.Label();
            this.securityEnoughLabel = new System.Windows.Forms.Label();
            this.securityQuietLabel = new System.Windows.Forms.Label();
            this.securityLoudLabel = new System.Windows.Forms.Label();
            this.securitypaneltitleLabel = new System.Windows.Forms.Label();
            this.securitytitleLabel = new System.Windows.Forms.Label();
            this.securitySpeakLabel = new System.Windows.Forms.Label();
            this.securityVolumePictureBox = new System.Windows.Forms.PictureBox();
            this.securityTestSuccessLabel = new System.Windows.Forms.Label();
            this.securityTestFailedLabel = new System.Windows.Forms.Label();
            this.securityBackButton = new System.Windows.Forms.Button();
            this.securityMain2Label = new System.Windows.Forms.Label();
            this.securitySaveButton = new System.Windows.Forms.Button();
            this.securitySubheading2Label = new System.Windows.Forms.Label();
            this.securityTryButton = new System.Windows.Forms.CheckBox();
            this.securitySensitivityPanel = new System.Windows.Forms.Panel();
            this.securityMoreSecureLabel = new System.Windows.Forms.Label();
            this.securityEasierSecureLabel = new System.Windows.Forms.Label();
            this.securitySensitivityLabel = new System.Windows.Forms.Label();
            this.securitySensitivityTrackBar = new System.Windows.Forms.TrackBar();
            this.securityEnableButton = new System.Windows.Forms.CheckBox();
            this.securityMain1Label = new System.Windows.Forms.Label();
            this.securitySubheading1Label = new System.Windows.Forms.Label();
            this.privacyPanel = new System.Windows.Forms.Panel();
            this.privacyAgreementPanel = new System.Windows.Forms.Panel();
            this.privacyAgreementLabel = new System.Windows.Forms.Label();
            this.privacypaneltitleLabel = new System.Windows.Forms.Label();
            this.privacytitleLabel = new System.Windows.Forms.Label();
            this.privacyDisagreeButton = new System.Windows.Forms.Button();
            this.privacyAgreeButton = new System.Windows.Forms.Button();
            this.privacyMainLabel = new System.Windows.Forms.Label();
            this.userPanel = new System.Windows.Forms.Panel();
            this.userNameTextPanel = new System.Windows.Forms.Panel();
            this.userNameTextBox = new System.Windows.Forms.TextBox();
            this.user5Button = new System.Windows.Forms.CheckBox();
            this.user4Button = new System.Windows.Forms.CheckBox();
            this.user3Button = new System.Windows.Forms.CheckBox();
            this.user2Button = new System.Windows.Forms.CheckBox();
            this.user1Button = new System.Windows.Forms.CheckBox();
            this.userEditButton = new System.Windows.Forms.Button();
            this.userpaneltitleLabel = new System.Windows.Forms.Label();
            this.usertitleLabel = new System.Windows.Forms.Label();
            this.userBackButton = new System.Windows.Forms.Button();
            this.userNextButton = new System.Windows.Forms.Button();
            this.userMainLabel = new System.Windows.Forms.Label();
            this.recordPanel.SuspendLayout();
            this.recordPhraseAcceptedPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.recordPhraseAcceptedPictureBox)).BeginInit();
            this.recordPhraseRejectedPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.recordPhraseRejectedPictureBox)).BeginInit();
            this.recordWarningPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.recordWarningPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.recordVolumePictureBox)).BeginInit();
            this.recordExpertSettingsPanel.SuspendLayout();
            this.mainmenuPanel.SuspendLayout();
            this.wovMasterEnablePanel.SuspendLayout();
            this.deletePanel.SuspendLayout();
            this.securityPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.securityVolumePictureBox)).BeginInit();
            this.securitySensitivityPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.securitySensitivityTrackBar)).BeginInit();
            this.privacyPanel.SuspendLayout();
            this.privacyAgreementPanel.SuspendLayout();
            this.userPanel.SuspendLayout();
            this.userNameTextPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // recordPanel
            // 
            this.recordPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(34)))), ((int)(((byte)(34)))));
            this.recordPanel.Controls.Add(this.recordPhraseAcceptedPanel);
            this.recordPanel.Controls.Add(this.recordPhraseRejectedPanel);
            this.recordPanel.Controls.Add(this.recordWarningPanel);
            this.recordPanel.Controls.Add(this.recordEnoughLabel);
            this.recordPanel.Controls.Add(this.recordQuietLabel);
            this.recordPanel.Controls.Add(this.recordLoudLabel);
            this.recordPanel.Controls.Add(this.recordpaneltitleLabel);
            this.recordPanel.Controls.Add(this.recordtitleLabel);
            this.recordPanel.Controls.Add(this.recordHear3Button);
            this.recordPanel.Controls.Add(this.recordHear2Button);
            this.recordPanel.Controls.Add(this.recordHear1Button);
            this.recordPanel.Controls.Add(this.recordVolumePictureBox);
            this.recordPanel.Controls.Add(this.recordExpertSettingsButton);
            this.recordPanel.Controls.Add(this.recordExpertSettingsPanel);
            this.recordPanel.Controls.Add(this.record3Button);
            this.recordPanel.Controls.Add(this.record2Button);
            this.recordPanel.Controls.Add(this.recordHelpButton);
            this.recordPanel.Controls.Add(this.recordAskLabel);
            this.recordPanel.Controls.Add(this.record1Button);
            this.recordPanel.Controls.Add(this.recordCancelButton);
            this.recordPanel.Controls.Add(this.recordNextButton);
            this.recordPanel.Controls.Add(this.recordMainLabel);
            this.recordPanel.Controls.Add(this.recordSubheadingLabel);
            this.recordPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.recordPanel.Location = new System.Drawing.Point(0, 0);
            this.recordPanel.Margin = new System.Windows.Forms.Padding(0);
            this.recordPanel.Name = "recordPanel";
            this.recordPanel.Size = new System.Drawing.Size(670, 732);
            this.recordPanel.TabIndex = 18;
            this.recordPanel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.recordPanel_MouseDown);
            this.recordPanel.MouseUp += new System.Windows.Forms.MouseEventHandler(this.recordPanel_MouseUp);
            // 
            // recordPhraseAcceptedPanel
            // 
            this.recordPhraseAcceptedPanel.AutoSize = true;
            this.recordPhraseAcceptedPanel.Controls.Add(this.recordPhraseScoreLabel);
            this.recordPhraseAcceptedPanel.Controls.Add(this.recordPhraseAcceptedPictureBox);
            this.recordPhraseAcceptedPanel.Controls.Add(this.recordPhraseAcceptedLabel);
            this.recordPhraseAcceptedPanel.Location = new System.Drawing.Point(46, 429);
            this.recordPhraseAcceptedPanel.Margin = new System.Windows.Forms.Padding(4);
            this.recordPhraseAcceptedPanel.Name = "recordPhraseAcceptedPanel";
            this.recordPhraseAcceptedPanel.Size = new System.Drawing.Size(471, 79);
            this.recordPhraseAcceptedPanel.TabIndex = 51;
            // 
            // recordPhraseScoreLabel
            // 
            this.recordPhraseScoreLabel.AutoSize = true;
            this.recordPhraseScoreLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(34)))), ((int)(((byte)(34)))));
            this.recordPhraseScoreLabel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.recordPhraseScoreLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(204)))), ((int)(((byte)(0)))));
            this.recordPhraseScoreLabel.Location = new System.Drawing.Point(35, 29);
            this.recordPhraseScoreLabel.Margin = new System.Windows.Forms.Padding(0);
            this.recordPhraseScoreLabel.MaximumSize = new System.Drawing.Size(507, 0);
            this.recordPhraseScoreLabel.Name = "recordPhraseScoreLabel";
            this.recordPhraseScoreLabel.Size = new System.Drawing.Size(144, 21);
            this.recordPhraseScoreLabel.TabIndex = 26;
            // 
            // recordPhraseAcceptedPictureBox
            // 
            this.recordPhraseAcceptedPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("recordPhraseAcceptedPictureBox.Image")));
            this.recordPhraseAcceptedPictureBox.Location = new System.Drawing.Point(1, 0);
            this.recordPhraseAcceptedPictureBox.Margin = new System.Windows.Forms.Padding(4);
            this.recordPhraseAcceptedPictureBox.Name = "recordPhraseAcceptedPictureBox";
            this.recordPhraseAcceptedPictureBox.Size = new System.Drawing.Size(30, 30);
            this.recordPhraseAcceptedPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.recordPhraseAcceptedPictureBox.TabIndex = 25;
            this.recordPhraseAcceptedPictureBox.TabStop = false;
            // 
            // recordPhraseAcceptedLabel
            // 
            this.recordPhraseAcceptedLabel.AutoSize = true;
            this.recordPhraseAcceptedLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(34)))), ((int)(((byte)(34)))));
            this.recordPhraseAcceptedLabel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.recordPhraseAcceptedLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(204)))), ((int)(((byte)(0)))));
            this.recordPhraseAcceptedLabel.Location = new System.Drawing.Point(35, 0);
            this.recordPhraseAcceptedLabel.Margin = new System.Windows.Forms.Padding(0);
            this.recordPhraseAcceptedLabel.MaximumSize = new System.Drawing.Size(507, 0);
            this.recordPhraseAcceptedLabel.Name = "recordPhraseAcceptedLabel";
            this.recordPhraseAcceptedLabel.Size = new System.Drawing.Size(349, 21);
            this.recordPhraseAcceptedLabel.TabIndex = 24;
            // 
            // recordPhraseRejectedPanel
            // 
            this.recordPhraseRejectedPanel.AutoSize = true;
            this.recordPhraseRejectedPanel.Controls.Add(this.recordPhraseRejectedPictureBox);
            this.recordPhraseRejectedPanel.Controls.Add(this.recordPhraseRejectedLabel);
            this.recordPhraseRejectedPanel.Location = new System.Drawing.Point(34, 441);
            this.recordPhraseRejectedPanel.Margin = new System.Windows.Forms.Padding(4);
            this.recordPhraseRejectedPanel.Name = "recordPhraseRejectedPanel";
            this.recordPhraseRejectedPanel.Size = new System.Drawing.Size(552, 83);
            this.recordPhraseRejectedPanel.TabIndex = 50;
            // 
            // recordPhraseRejectedPictureBox
            // 
            this.recordPhraseRejectedPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("recordWarningPictureBox.Image")));
            this.recordPhraseRejectedPictureBox.Location = new System.Drawing.Point(27, 20);
            this.recordPhraseRejectedPictureBox.Margin = new System.Windows.Forms.Padding(4);
            this.recordPhraseRejectedPictureBox.Name = "recordPhraseRejectedPictureBox";
            this.recordPhraseRejectedPictureBox.Size = new System.Drawing.Size(30, 30);
            this.recordPhraseRejectedPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.recordPhraseRejectedPictureBox.TabIndex = 25;
            this.recordPhraseRejectedPictureBox.TabStop = false;
            // 
            // recordPhraseRejectedLabel
            // 
            this.recordPhraseRejectedLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(34)))), ((int)(((byte)(34)))));
            this.recordPhraseRejectedLabel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.recordPhraseRejectedLabel.ForeColor = System.Drawing.Color.Yellow;
            this.recordPhraseRejectedLabel.Location = new System.Drawing.Point(72, 20);
            this.recordPhraseRejectedLabel.Margin = new System.Windows.Forms.Padding(0);
            this.recordPhraseRejectedLabel.Name = "recordPhraseRejectedLabel";
            this.recordPhraseRejectedLabel.Size = new System.Drawing.Size(459, 45);
            this.recordPhraseRejectedLabel.TabIndex = 24;
            this.recordPhraseRejectedLabel.Text = "Your wakeup phrase is too short. Please choose a longer phrase and record again.";
            // 
            // recordWarningPanel
            // 
            this.recordWarningPanel.AutoSize = true;
            this.recordWarningPanel.Controls.Add(this.recordWarningPictureBox);
            this.recordWarningPanel.Controls.Add(this.recordWarningLabel);
            this.recordWarningPanel.Location = new System.Drawing.Point(25, 452);
            this.recordWarningPanel.Margin = new System.Windows.Forms.Padding(4);
            this.recordWarningPanel.Name = "recordWarningPanel";
            this.recordWarningPanel.Size = new System.Drawing.Size(558, 72);
            this.recordWarningPanel.TabIndex = 52;
            // 
            // recordWarningPictureBox
            // 
            this.recordWarningPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("recordWarningPictureBox.Image")));
            this.recordWarningPictureBox.Location = new System.Drawing.Point(27, 20);
            this.recordWarningPictureBox.Margin = new System.Windows.Forms.Padding(4);
            this.recordWarningPictureBox.Name = "recordWarningPictureBox";
            this.recordWarningPictureBox.Size = new System.Drawing.Size(30, 30);
            this.recordWarningPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.recordWarningPictureBox.TabIndex = 25;
            this.recordWarningPictureBox.TabStop = false;
            // 
            // recordWarningLabel
            // 
            this.recordWarningLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(34)))), ((int)(((byte)(34)))));
            this.recordWarningLabel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.recordWarningLabel.ForeColor = System.Drawing.Color.Yellow;
            this.recordWarningLabel.Location = new System.Drawing.Point(66, 9);
            this.recordWarningLabel.Margin = new System.Windows.Forms.Padding(0);
            this.recordWarningLabel.Name = "recordWarningLabel";
            this.recordWarningLabel.Size = new System.Drawing.Size(474, 45);
            this.recordWarningLabel.TabIndex = 24;
            this.recordWarningLabel.Text = "Warning: Please move closer to the microphone and speak louder.";
            // 
            // recordEnoughLabel
            // 
            this.recordEnoughLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(204)))), ((int)(((byte)(0)))));
            this.recordEnoughLabel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.recordEnoughLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.recordEnoughLabel.Location = new System.Drawing.Point(122, 408);
            this.recordEnoughLabel.Name = "recordEnoughLabel";
            this.recordEnoughLabel.Size = new System.Drawing.Size(111, 21);
            this.recordEnoughLabel.TabIndex = 81;
            this.recordEnoughLabel.Text = "Loud enough";
            // 
            // recordQuietLabel
            // 
            this.recordQuietLabel.BackColor = System.Drawing.Color.Yellow;
            this.recordQuietLabel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.recordQuietLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.recordQuietLabel.Location = new System.Drawing.Point(34, 407);
            this.recordQuietLabel.Name = "recordQuietLabel";
            this.recordQuietLabel.Size = new System.Drawing.Size(82, 21);
            this.recordQuietLabel.TabIndex = 80;
            this.recordQuietLabel.Text = "Too quiet";
            // 
            // recordLoudLabel
            // 
            this.recordLoudLabel.BackColor = System.Drawing.Color.Red;
            this.recordLoudLabel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.recordLoudLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.recordLoudLabel.Location = new System.Drawing.Point(239, 408);
            this.recordLoudLabel.Name = "recordLoudLabel";
            this.recordLoudLabel.Size = new System.Drawing.Size(77, 21);
            this.recordLoudLabel.TabIndex = 82;
            this.recordLoudLabel.Text = "Too loud";
            // 
            // recordpaneltitleLabel
            // 
            this.recordpaneltitleLabel.AutoSize = true;
            this.recordpaneltitleLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.recordpaneltitleLabel.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Bold);
            this.recordpaneltitleLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(213)))), ((int)(((byte)(213)))));
            this.recordpaneltitleLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.recordpaneltitleLabel.Location = new System.Drawing.Point(40, 63);
            this.recordpaneltitleLabel.Margin = new System.Windows.Forms.Padding(30, 30, 30, 30);
            this.recordpaneltitleLabel.Name = "recordpaneltitleLabel";
            this.recordpaneltitleLabel.Size = new System.Drawing.Size(84, 32);
            this.recordpaneltitleLabel.TabIndex = 79;
            this.recordpaneltitleLabel.Text = "label1";
            // 
            // recordtitleLabel
            // 
            this.recordtitleLabel.AutoSize = true;
            this.recordtitleLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.recordtitleLabel.Font = new System.Drawing.Font("Segoe UI", 14F);
            this.recordtitleLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(153)))), ((int)(((byte)(204)))));
            this.recordtitleLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.recordtitleLabel.Location = new System.Drawing.Point(30, 30);
            this.recordtitleLabel.Margin = new System.Windows.Forms.Padding(30, 30, 30, 30);
            this.recordtitleLabel.Name = "recordtitleLabel";
            this.recordtitleLabel.Size = new System.Drawing.Size(63, 25);
            this.recordtitleLabel.TabIndex = 78;
            this.recordtitleLabel.Text = "label1";
            // 
            // recordHear3Button
            // 
            this.recordHear3Button.BackColor = System.Drawing.Color.Transparent;
            this.recordHear3Button.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("recordHear3Button.BackgroundImage")));
            this.recordHear3Button.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.recordHear3Button.FlatAppearance.BorderSize = 0;
            this.recordHear3Button.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.recordHear3Button.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.recordHear3Button.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.recordHear3Button.Location = new System.Drawing.Point(466, 285);
            this.recordHear3Button.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.recordHear3Button.Name = "recordHear3Button";
            this.recordHear3Button.Size = new System.Drawing.Size(40, 40);
            this.recordHear3Button.TabIndex = 6;
            this.recordHear3Button.UseVisualStyleBackColor = false;
            this.recordHear3Button.Click += new System.EventHandler(this.recordHear3Button_Click);
            this.recordHear3Button.MouseEnter += new System.EventHandler(this.recordHear3Button_MouseEnter);
            this.recordHear3Button.MouseLeave += new System.EventHandler(this.recordHear3Button_MouseLeave);
            // 
            // recordHear2Button
            // 
            this.recordHear2Button.BackColor = System.Drawing.Color.Transparent;
            this.recordHear2Button.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("recordHear2Button.BackgroundImage")));
            this.recordHear2Button.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.recordHear2Button.FlatAppearance.BorderSize = 0;
            this.recordHear2Button.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.recordHear2Button.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.recordHear2Button.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.recordHear2Button.Location = new System.Drawing.Point(466, 237);
            this.recordHear2Button.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.recordHear2Button.Name = "recordHear2Button";
            this.recordHear2Button.Size = new System.Drawing.Size(40, 40);
            this.recordHear2Button.TabIndex = 4;
            this.recordHear2Button.UseVisualStyleBackColor = false;
            this.recordHear2Button.Click += new System.EventHandler(this.recordHear2Button_Click);
            this.recordHear2Button.MouseEnter += new System.EventHandler(this.recordHear2Button_MouseEnter);
            this.recordHear2Button.MouseLeave += new System.EventHandler(this.recordHear2Button_MouseLeave);
            // 
            // recordHear1Button
            // 
            this.recordHear1Button.BackColor = System.Drawing.Color.Transparent;
            this.recordHear1Button.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("recordHear1Button.BackgroundImage")));
            this.recordHear1Button.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.recordHear1Button.FlatAppearance.BorderSize = 0;
            this.recordHear1Button.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.recordHear1Button.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.recordHear1Button.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.recordHear1Button.Location = new System.Drawing.Point(466, 185);
            this.recordHear1Button.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.recordHear1Button.Name = "recordHear1Button";
            this.recordHear1Button.Size = new System.Drawing.Size(40, 40);
            this.recordHear1Button.TabIndex = 2;
            this.recordHear1Button.UseVisualStyleBackColor = false;
            this.recordHear1Button.Click += new System.EventHandler(this.recordHear1Button_Click);
            this.recordHear1Button.MouseEnter += new System.EventHandler(this.recordHear1Button_MouseEnter);
            this.recordHear1Button.MouseLeave += new System.EventHandler(this.recordHear1Button_MouseLeave);
            // 
            // recordVolumePictureBox
            // 
            this.recordVolumePictureBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("recordVolumePictureBox.BackgroundImage")));
            this.recordVolumePictureBox.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.recordVolumePictureBox.Location = new System.Drawing.Point(23, 333);
            this.recordVolumePictureBox.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.recordVolumePictureBox.Name = "recordVolumePictureBox";
            this.recordVolumePictureBox.Size = new System.Drawing.Size(610, 60);
            this.recordVolumePictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.recordVolumePictureBox.TabIndex = 59;
            this.recordVolumePictureBox.TabStop = false;
            // 
            // recordExpertSettingsButton
            // 
            this.recordExpertSettingsButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(17)))), ((int)(((byte)(17)))), ((int)(((byte)(17)))));
            this.recordExpertSettingsButton.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(17)))), ((int)(((byte)(17)))), ((int)(((byte)(17)))));
            this.recordExpertSettingsButton.FlatAppearance.BorderSize = 0;
            this.recordExpertSettingsButton.FlatAppearance.CheckedBackColor = System.Drawing.Color.DodgerBlue;
            this.recordExpertSettingsButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(17)))), ((int)(((byte)(17)))), ((int)(((byte)(17)))));
            this.recordExpertSettingsButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(17)))), ((int)(((byte)(17)))), ((int)(((byte)(17)))));
            this.recordExpertSettingsButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.recordExpertSettingsButton.Font = new System.Drawing.Font("Segoe UI", 15F, System.Drawing.FontStyle.Bold);
            this.recordExpertSettingsButton.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(13)))), ((int)(((byte)(105)))), ((int)(((byte)(135)))));
            this.recordExpertSettingsButton.Image = ((System.Drawing.Image)(resources.GetObject("recordExpertSettingsButton.Image")));
            this.recordExpertSettingsButton.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.recordExpertSettingsButton.Location = new System.Drawing.Point(30, 552);
            this.recordExpertSettingsButton.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.recordExpertSettingsButton.Name = "recordExpertSettingsButton";
            this.recordExpertSettingsButton.Padding = new System.Windows.Forms.Padding(20, 0, 0, 0);
            this.recordExpertSettingsButton.Size = new System.Drawing.Size(610, 40);
            this.recordExpertSettingsButton.TabIndex = 7;
            this.recordExpertSettingsButton.Text = "Expert Settings";
            this.recordExpertSettingsButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.recordExpertSettingsButton.UseVisualStyleBackColor = false;
            this.recordExpertSettingsButton.Click += new System.EventHandler(this.recordExpertSettingsButton_Clicked);
            this.recordExpertSettingsButton.MouseEnter += new System.EventHandler(this.recordExpertSettingsButton_MouseEnter);
            this.recordExpertSettingsButton.MouseLeave += new System.EventHandler(this.recordExpertSettingsButton_MouseLeave);
            // 
            // recordExpertSettingsPanel
            // 
            this.recordExpertSettingsPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(17)))), ((int)(((byte)(17)))), ((int)(((byte)(17)))));
            this.recordExpertSettingsPanel.Controls.Add(this.recordMicrophoneSelectComboBox);
            this.recordExpertSettingsPanel.Controls.Add(this.recordExpertSettingsLabel);
            this.recordExpertSettingsPanel.Location = new System.Drawing.Point(30, 587);
            this.recordExpertSettingsPanel.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.recordExpertSettingsPanel.Name = "recordExpertSettingsPanel";
            this.recordExpertSettingsPanel.Size = new System.Drawing.Size(610, 109);
            this.recordExpertSettingsPanel.TabIndex = 8;
            // 
            // recordMicrophoneSelectComboBox
            // 
            this.recordMicrophoneSelectComboBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(17)))), ((int)(((byte)(17)))), ((int)(((byte)(17)))));
            this.recordMicrophoneSelectComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.recordMicrophoneSelectComboBox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.recordMicrophoneSelectComboBox.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.recordMicrophoneSelectComboBox.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(13)))), ((int)(((byte)(105)))), ((int)(((byte)(135)))));
            this.recordMicrophoneSelectComboBox.FormattingEnabled = true;
            this.recordMicrophoneSelectComboBox.Location = new System.Drawing.Point(22, 66);
            this.recordMicrophoneSelectComboBox.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.recordMicrophoneSelectComboBox.Name = "recordMicrophoneSelectComboBox";
            this.recordMicrophoneSelectComboBox.Size = new System.Drawing.Size(372, 29);
            this.recordMicrophoneSelectComboBox.TabIndex = 0;
            this.recordMicrophoneSelectComboBox.SelectionChangeCommitted += new System.EventHandler(this.recordMicrophoneSelectComboBox_SelectionChangeCommitted);
            this.recordMicrophoneSelectComboBox.Click += new System.EventHandler(this.recordMicrophoneSelectComboBox_Click);
            // 
            // recordExpertSettingsLabel
            // 
            this.recordExpertSettingsLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(17)))), ((int)(((byte)(17)))), ((int)(((byte)(17)))));
            this.recordExpertSettingsLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.recordExpertSettingsLabel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.recordExpertSettingsLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.recordExpertSettingsLabel.Location = new System.Drawing.Point(24, 9);
            this.recordExpertSettingsLabel.Margin = new System.Windows.Forms.Padding(0);
            this.recordExpertSettingsLabel.Name = "recordExpertSettingsLabel";
            this.recordExpertSettingsLabel.Size = new System.Drawing.Size(550, 46);
            this.recordExpertSettingsLabel.TabIndex = 67;
            this.recordExpertSettingsLabel.Text = "In order to improve accuracy, you may record the same phrase on each microphone yo" +
    "u use. Select a microphone and re-record your phrase.";
            // 
            // record3Button
            // 
            this.record3Button.Appearance = System.Windows.Forms.Appearance.Button;
            this.record3Button.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(17)))), ((int)(((byte)(17)))), ((int)(((byte)(17)))));
            this.record3Button.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.record3Button.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(17)))), ((int)(((byte)(17)))), ((int)(((byte)(17)))));
            this.record3Button.FlatAppearance.BorderSize = 0;
            this.record3Button.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(17)))), ((int)(((byte)(17)))), ((int)(((byte)(17)))));
            this.record3Button.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(17)))), ((int)(((byte)(17)))), ((int)(((byte)(17)))));
            this.record3Button.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(17)))), ((int)(((byte)(17)))), ((int)(((byte)(17)))));
            this.record3Button.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.record3Button.Font = new System.Drawing.Font("Segoe UI", 15F, System.Drawing.FontStyle.Bold);
            this.record3Button.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(13)))), ((int)(((byte)(105)))), ((int)(((byte)(135)))));
            this.record3Button.Image = ((System.Drawing.Image)(resources.GetObject("record3Button.Image")));
            this.record3Button.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.record3Button.Location = new System.Drawing.Point(35, 285);
            this.record3Button.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.record3Button.MinimumSize = new System.Drawing.Size(400, 40);
            this.record3Button.Name = "record3Button";
            this.record3Button.Padding = new System.Windows.Forms.Padding(20, 0, 20, 0);
            this.record3Button.Size = new System.Drawing.Size(400, 40);
            this.record3Button.TabIndex = 5;
            this.record3Button.Text = "Record";
            this.record3Button.UseVisualStyleBackColor = false;
            this.record3Button.EnabledChanged += new System.EventHandler(this.record3Button_EnabledChanged);
            this.record3Button.Click += new System.EventHandler(this.record3Button_Click);
            this.record3Button.MouseEnter += new System.EventHandler(this.record3Button_MouseEnter);
            this.record3Button.MouseLeave += new System.EventHandler(this.record3Button_MouseLeave);
            // 
            // record2Button
            // 
            this.record2Button.Appearance = System.Windows.Forms.Appearance.Button;
            this.record2Button.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(17)))), ((int)(((byte)(17)))), ((int)(((byte)(17)))));
            this.record2Button.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.record2Button.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(17)))), ((int)(((byte)(17)))), ((int)(((byte)(17)))));
            this.record2Button.FlatAppearance.BorderSize = 0;
            this.record2Button.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(17)))), ((int)(((byte)(17)))), ((int)(((byte)(17)))));
            this.record2Button.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(17)))), ((int)(((byte)(17)))), ((int)(((byte)(17)))));
            this.record2Button.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(17)))), ((int)(((byte)(17)))), ((int)(((byte)(17)))));
            this.record2Button.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.record2Button.Font = new System.Drawing.Font("Segoe UI", 15F, System.Drawing.FontStyle.Bold);
            this.record2Button.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(13)))), ((int)(((byte)(105)))), ((int)(((byte)(135)))));
            this.record2Button.Image = ((System.Drawing.Image)(resources.GetObject("record2Button.Image")));
            this.record2Button.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.record2Button.Location = new System.Drawing.Point(35, 237);
            this.record2Button.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.record2Button.MinimumSize = new System.Drawing.Size(400, 40);
            this.record2Button.Name = "record2Button";
            this.record2Button.Padding = new System.Windows.Forms.Padding(20, 0, 20, 0);
            this.record2Button.Size = new System.Drawing.Size(400, 40);
            this.record2Button.TabIndex = 3;
            this.record2Button.Text = "Record";
            this.record2Button.UseVisualStyleBackColor = false;
            this.record2Button.EnabledChanged += new System.EventHandler(this.record2Button_EnabledChanged);
            this.record2Button.Click += new System.EventHandler(this.record2Button_Click);
            this.record2Button.MouseEnter += new System.EventHandler(this.record2Button_MouseEnter);
            this.record2Button.MouseLeave += new System.EventHandler(this.record2Button_MouseLeave);
            // 
            // recordHelpButton
            // 
            this.recordHelpButton.BackColor = System.Drawing.Color.Transparent;
            this.recordHelpButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("recordHelpButton.BackgroundImage")));
            this.recordHelpButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.recordHelpButton.FlatAppearance.BorderSize = 0;
            this.recordHelpButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.recordHelpButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.recordHelpButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.recordHelpButton.Font = new System.Drawing.Font("Segoe UI Light", 16F);
            this.recordHelpButton.Location = new System.Drawing.Point(548, 18);
            this.recordHelpButton.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.recordHelpButton.Name = "recordHelpButton";
            this.recordHelpButton.Size = new System.Drawing.Size(53, 49);
            this.recordHelpButton.TabIndex = 0;
            this.recordHelpButton.UseVisualStyleBackColor = false;
            this.recordHelpButton.Click += new System.EventHandler(this.recordHelpButton_Click);
            // 
            // recordAskLabel
            // 
            this.recordAskLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(34)))), ((int)(((byte)(34)))));
            this.recordAskLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.recordAskLabel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.recordAskLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.recordAskLabel.Location = new System.Drawing.Point(239, 119);
            this.recordAskLabel.Margin = new System.Windows.Forms.Padding(0);
            this.recordAskLabel.Name = "recordAskLabel";
            this.recordAskLabel.Size = new System.Drawing.Size(300, 21);
            this.recordAskLabel.TabIndex = 54;
            this.recordAskLabel.Text = "Please record your phrase three times.";
            // 
            // record1Button
            // 
            this.record1Button.Appearance = System.Windows.Forms.Appearance.Button;
            this.record1Button.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(17)))), ((int)(((byte)(17)))), ((int)(((byte)(17)))));
            this.record1Button.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.record1Button.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(17)))), ((int)(((byte)(17)))), ((int)(((byte)(17)))));
            this.record1Button.FlatAppearance.BorderSize = 0;
            this.record1Button.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(17)))), ((int)(((byte)(17)))), ((int)(((byte)(17)))));
            this.record1Button.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(17)))), ((int)(((byte)(17)))), ((int)(((byte)(17)))));
            this.record1Button.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(17)))), ((int)(((byte)(17)))), ((int)(((byte)(17)))));
            this.record1Button.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.record1Button.Font = new System.Drawing.Font("Segoe UI", 15F, System.Drawing.FontStyle.Bold);
            this.record1Button.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(13)))), ((int)(((byte)(105)))), ((int)(((byte)(135)))));
            this.record1Button.Image = ((System.Drawing.Image)(resources.GetObject("record1Button.Image")));
            this.record1Button.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.record1Button.Location = new System.Drawing.Point(35, 185);
            this.record1Button.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.record1Button.MinimumSize = new System.Drawing.Size(400, 40);
            this.record1Button.Name = "record1Button";
            this.record1Button.Padding = new System.Windows.Forms.Padding(20, 0, 20, 0);
            this.record1Button.Size = new System.Drawing.Size(400, 40);
            this.record1Button.TabIndex = 1;
            this.record1Button.Text = "Record";
            this.record1Button.UseVisualStyleBackColor = false;
            this.record1Button.EnabledChanged += new System.EventHandler(this.record1Button_EnabledChanged);
            this.record1Button.Click += new System.EventHandler(this.record1Button_Click);
            this.record1Button.MouseEnter += new System.EventHandler(this.record1Button_MouseEnter);
            this.record1Button.MouseLeave += new System.EventHandler(this.record1Button_MouseLeave);
            // 
            // recordCancelButton
            // 
            this.recordCancelButton.AutoSize = true;
            this.recordCancelButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.recordCancelButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(34)))), ((int)(((byte)(34)))));
            this.recordCancelButton.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(34)))), ((int)(((byte)(34)))));
            this.recordCancelButton.FlatAppearance.BorderSize = 0;
            this.recordCancelButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(34)))), ((int)(((byte)(34)))));
            this.recordCancelButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(34)))), ((int)(((byte)(34)))));
            this.recordCancelButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.recordCancelButton.Font = new System.Drawing.Font("Segoe UI", 15F);
            this.recordCancelButton.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(13)))), ((int)(((byte)(105)))), ((int)(((byte)(135)))));
            this.recordCancelButton.Location = new System.Drawing.Point(34, 692);
            this.recordCancelButton.Name = "recordCancelButton";
            this.recordCancelButton.Size = new System.Drawing.Size(79, 38);
            this.recordCancelButton.TabIndex = 9;
            this.recordCancelButton.Text = "Cancel";
            this.recordCancelButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.recordCancelButton.UseVisualStyleBackColor = false;
            this.recordCancelButton.EnabledChanged += new System.EventHandler(this.recordCancelButton_EnabledChanged);
            this.recordCancelButton.Click += new System.EventHandler(this.recordCancelButton_Click);
            this.recordCancelButton.MouseEnter += new System.EventHandler(this.recordCancelButton_MouseEnter);
            this.recordCancelButton.MouseLeave += new System.EventHandler(this.recordCancelButton_MouseLeave);
            // 
            // recordNextButton
            // 
            this.recordNextButton.AutoSize = true;
            this.recordNextButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.recordNextButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(34)))), ((int)(((byte)(34)))));
            this.recordNextButton.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(34)))), ((int)(((byte)(34)))));
            this.recordNextButton.FlatAppearance.BorderSize = 0;
            this.recordNextButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(34)))), ((int)(((byte)(34)))));
            this.recordNextButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(34)))), ((int)(((byte)(34)))));
            this.recordNextButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.recordNextButton.Font = new System.Drawing.Font("Segoe UI", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.recordNextButton.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(13)))), ((int)(((byte)(105)))), ((int)(((byte)(135)))));
            this.recordNextButton.Location = new System.Drawing.Point(525, 692);
            this.recordNextButton.Name = "recordNextButton";
            this.recordNextButton.Size = new System.Drawing.Size(68, 38);
            this.recordNextButton.TabIndex = 10;
            global::VelsaNo.Module1.LoadStringW(hString, (uint)Resource_properties.IDS_NEXT, lpstrText, 300);
            this.recordNextButton.Text = new string(lpstrText);
            this.recordNextButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.recordNextButton.UseVisualStyleBackColor = false;
            this.recordNextButton.EnabledChanged += new System.EventHandler(this.recordNextButton_EnabledChanged);
            this.recordNextButton.Click += new System.EventHandler(this.recordNextButton_Click);
            this.recordNextButton.MouseEnter += new System.EventHandler(this.recordNextButton_MouseEnter);
            this.recordNextButton.MouseLeave += new System.EventHandler(this.recordNextButton_MouseLeave);
            // 
            // recordMainLabel
            // 
            this.recordMainLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(34)))), ((int)(((byte)(34)))));
            this.recordMainLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.recordMainLabel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.recordMainLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.recordMainLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.recordMainLabel.Location = new System.Drawing.Point(38, 137);
            this.recordMainLabel.Margin = new System.Windows.Forms.Padding(0);
            this.recordMainLabel.Name = "recordMainLabel";
            this.recordMainLabel.Size = new System.Drawing.Size(610, 20);
            this.recordMainLabel.TabIndex = 23;
            this.recordMainLabel.Text = "Choose a unique phrase not commonly used in everyday conversation. It will work b" +
    "est with approximately five syllables.";
            // 
            // recordSubheadingLabel
            // 
            this.recordSubheadingLabel.AutoSize = true;
            this.recordSubheadingLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(34)))), ((int)(((byte)(34)))));
            this.recordSubheadingLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.recordSubheadingLabel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.recordSubheadingLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.recordSubheadingLabel.Location = new System.Drawing.Point(36, 105);
            this.recordSubheadingLabel.Margin = new System.Windows.Forms.Padding(0);
            this.recordSubheadingLabel.Name = "recordSubheadingLabel";
            this.recordSubheadingLabel.Size = new System.Drawing.Size(118, 21);
            this.recordSubheadingLabel.TabIndex = 18;
            this.recordSubheadingLabel.Text = "Record Phrase";
            // 
            // mainmenuPanel
            // 
            this.mainmenuPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(34)))), ((int)(((byte)(34)))));
            this.mainmenuPanel.Controls.Add(this.mainmenupaneltitleLabel);
            this.mainmenuPanel.Controls.Add(this.mainmenutitleLabel);
            this.mainmenuPanel.Controls.Add(this.wovMasterEnableButton);
            this.mainmenuPanel.Controls.Add(this.deleteButton);
            this.mainmenuPanel.Controls.Add(this.mainmenuCurrentLabel);
            this.mainmenuPanel.Controls.Add(this.mainmenuExitButton);
            this.mainmenuPanel.Controls.Add(this.defaultPhraseButton);
            this.mainmenuPanel.Controls.Add(this.securityButton);
            this.mainmenuPanel.Controls.Add(this.recordButton);
            this.mainmenuPanel.Controls.Add(this.mainmenuMainLabel);
            this.mainmenuPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainmenuPanel.Location = new System.Drawing.Point(0, 0);
            this.mainmenuPanel.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.mainmenuPanel.Name = "mainmenuPanel";
            this.mainmenuPanel.Size = new System.Drawing.Size(670, 732);
            this.mainmenuPanel.TabIndex = 26;
            this.mainmenuPanel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.mainmenuPanel_MouseDown);
            this.mainmenuPanel.MouseUp += new System.Windows.Forms.MouseEventHandler(this.mainmenuPanel_MouseUp);
            // 
            // mainmenupaneltitleLabel
            // 
            this.mainmenupaneltitleLabel.AutoSize = true;
            this.mainmenupaneltitleLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.mainmenupaneltitleLabel.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Bold);
            this.mainmenupaneltitleLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(213)))), ((int)(((byte)(213)))));
            this.mainmenupaneltitleLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.mainmenupaneltitleLabel.Location = new System.Drawing.Point(29, 67);
            this.mainmenupaneltitleLabel.Name = "mainmenupaneltitleLabel";
            this.mainmenupaneltitleLabel.Size = new System.Drawing.Size(84, 32);
            this.mainmenupaneltitleLabel.TabIndex = 39;
            this.mainmenupaneltitleLabel.Text = "label1";
            // 
            // mainmenutitleLabel
            // 
            this.mainmenutitleLabel.AutoSize = true;
            this.mainmenutitleLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.mainmenutitleLabel.Font = new System.Drawing.Font("Segoe UI", 14F);
            this.mainmenutitleLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(153)))), ((int)(((byte)(204)))));
            this.mainmenutitleLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.mainmenutitleLabel.Location = new System.Drawing.Point(30, 30);
            this.mainmenutitleLabel.Margin = new System.Windows.Forms.Padding(30, 30, 30, 30);
            this.mainmenutitleLabel.Name = "mainmenutitleLabel";
            this.mainmenutitleLabel.Size = new System.Drawing.Size(197, 25);
            this.mainmenutitleLabel.TabIndex = 38;
            this.mainmenutitleLabel.Text = "Intel® Wake on Voice";
            // 
            // wovMasterEnableButton
            // 
            this.wovMasterEnableButton.AutoSize = true;
            this.wovMasterEnableButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(17)))), ((int)(((byte)(17)))), ((int)(((byte)(17)))));
            this.wovMasterEnableButton.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(17)))), ((int)(((byte)(17)))), ((int)(((byte)(17)))));
            this.wovMasterEnableButton.FlatAppearance.BorderSize = 0;
            this.wovMasterEnableButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(17)))), ((int)(((byte)(17)))), ((int)(((byte)(17)))));
            this.wovMasterEnableButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(17)))), ((int)(((byte)(17)))), ((int)(((byte)(17)))));
            this.wovMasterEnableButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.wovMasterEnableButton.Font = new System.Drawing.Font("Segoe UI", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.wovMasterEnableButton.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(153)))), ((int)(((byte)(204)))));
            this.wovMasterEnableButton.Location = new System.Drawing.Point(36, 579);
            this.wovMasterEnableButton.Margin = new System.Windows.Forms.Padding(20, 4, 4, 4);
            this.wovMasterEnableButton.MinimumSize = new System.Drawing.Size(400, 50);
            this.wovMasterEnableButton.Name = "wovMasterEnableButton";
            this.wovMasterEnableButton.Padding = new System.Windows.Forms.Padding(20, 0, 0, 0);
            this.wovMasterEnableButton.Size = new System.Drawing.Size(400, 50);
            this.wovMasterEnableButton.TabIndex = 4;
            this.wovMasterEnableButton.Text = "Enable/Disable Listening";
            this.wovMasterEnableButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.wovMasterEnableButton.UseVisualStyleBackColor = false;
            this.wovMasterEnableButton.EnabledChanged += new System.EventHandler(this.wovMasterEnableButton_EnabledChanged);
            this.wovMasterEnableButton.Click += new System.EventHandler(this.wovMasterEnableButton_Click);
            this.wovMasterEnableButton.MouseEnter += new System.EventHandler(this.wovMasterEnableButton_MouseEnter);
            this.wovMasterEnableButton.MouseLeave += new System.EventHandler(this.wovMasterEnableButton_MouseLeave);
            // 
            // deleteButton
            // 
            this.deleteButton.AutoSize = true;
            this.deleteButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(17)))), ((int)(((byte)(17)))), ((int)(((byte)(17)))));
            this.deleteButton.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(17)))), ((int)(((byte)(17)))), ((int)(((byte)(17)))));
            this.deleteButton.FlatAppearance.BorderSize = 0;
            this.deleteButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(17)))), ((int)(((byte)(17)))), ((int)(((byte)(17)))));
            this.deleteButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(17)))), ((int)(((byte)(17)))), ((int)(((byte)(17)))));
            this.deleteButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.deleteButton.Font = new System.Drawing.Font("Segoe UI", 15F, System.Drawing.FontStyle.Bold);
            this.deleteButton.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(153)))), ((int)(((byte)(204)))));
            this.deleteButton.Location = new System.Drawing.Point(32, 510);
            this.deleteButton.Margin = new System.Windows.Forms.Padding(20, 4, 4, 4);
            this.deleteButton.MinimumSize = new System.Drawing.Size(400, 50);
            this.deleteButton.Name = "deleteButton";
            this.deleteButton.Padding = new System.Windows.Forms.Padding(20, 0, 0, 0);
            this.deleteButton.Size = new System.Drawing.Size(400, 50);
            this.deleteButton.TabIndex = 3;
            this.deleteButton.Text = "deleteButton";
            this.deleteButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.deleteButton.UseVisualStyleBackColor = false;
            this.deleteButton.EnabledChanged += new System.EventHandler(this.deleteButton_EnabledChanged);
            this.deleteButton.Click += new System.EventHandler(this.deleteButton_Click);
            this.deleteButton.MouseEnter += new System.EventHandler(this.deleteButton_MouseEnter);
            this.deleteButton.MouseLeave += new System.EventHandler(this.deleteButton_MouseLeave);
            // 
            // mainmenuCurrentLabel
            // 
            this.mainmenuCurrentLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.mainmenuCurrentLabel.Font = new System.Drawing.Font("Segoe UI", 17F, System.Drawing.FontStyle.Bold);
            this.mainmenuCurrentLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(213)))), ((int)(((byte)(213)))));
            this.mainmenuCurrentLabel.Location = new System.Drawing.Point(22, 245);
            this.mainmenuCurrentLabel.Margin = new System.Windows.Forms.Padding(0);
            this.mainmenuCurrentLabel.Name = "mainmenuCurrentLabel";
            this.mainmenuCurrentLabel.Size = new System.Drawing.Size(149, 31);
            this.mainmenuCurrentLabel.TabIndex = 34;
            this.mainmenuCurrentLabel.Text = "currentLabel";
            this.mainmenuCurrentLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // mainmenuExitButton
            // 
            this.mainmenuExitButton.AutoSize = true;
            this.mainmenuExitButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.mainmenuExitButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(34)))), ((int)(((byte)(34)))));
            this.mainmenuExitButton.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(34)))), ((int)(((byte)(34)))));
            this.mainmenuExitButton.FlatAppearance.BorderSize = 0;
            this.mainmenuExitButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(34)))), ((int)(((byte)(34)))));
            this.mainmenuExitButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(34)))), ((int)(((byte)(34)))));
            this.mainmenuExitButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.mainmenuExitButton.Font = new System.Drawing.Font("Segoe UI", 15F);
            this.mainmenuExitButton.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(13)))), ((int)(((byte)(105)))), ((int)(((byte)(135)))));
            this.mainmenuExitButton.Location = new System.Drawing.Point(23, 670);
            this.mainmenuExitButton.Name = "mainmenuExitButton";
            this.mainmenuExitButton.Size = new System.Drawing.Size(112, 38);
            this.mainmenuExitButton.TabIndex = 5;
            this.mainmenuExitButton.Text = "exitButton";
            this.mainmenuExitButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.mainmenuExitButton.UseVisualStyleBackColor = false;
            this.mainmenuExitButton.Click += new System.EventHandler(this.exitButton_Click);
            this.mainmenuExitButton.MouseEnter += new System.EventHandler(this.mainmenuExitButton_MouseEnter);
            this.mainmenuExitButton.MouseLeave += new System.EventHandler(this.mainmenuExitButton_MouseLeave);
            // 
            // defaultPhraseButton
            // 
            this.defaultPhraseButton.AutoSize = true;
            this.defaultPhraseButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(17)))), ((int)(((byte)(17)))), ((int)(((byte)(17)))));
            this.defaultPhraseButton.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(17)))), ((int)(((byte)(17)))), ((int)(((byte)(17)))));
            this.defaultPhraseButton.FlatAppearance.BorderSize = 0;
            this.defaultPhraseButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(17)))), ((int)(((byte)(17)))), ((int)(((byte)(17)))));
            this.defaultPhraseButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(17)))), ((int)(((byte)(17)))), ((int)(((byte)(17)))));
            this.defaultPhraseButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.defaultPhraseButton.Font = new System.Drawing.Font("Segoe UI", 15F, System.Drawing.FontStyle.Bold);
            this.defaultPhraseButton.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(153)))), ((int)(((byte)(204)))));
            this.defaultPhraseButton.Location = new System.Drawing.Point(36, 441);
            this.defaultPhraseButton.Margin = new System.Windows.Forms.Padding(20, 4, 4, 4);
            this.defaultPhraseButton.MinimumSize = new System.Drawing.Size(400, 50);
            this.defaultPhraseButton.Name = "defaultPhraseButton";
            this.defaultPhraseButton.Padding = new System.Windows.Forms.Padding(20, 0, 0, 0);
            this.defaultPhraseButton.Size = new System.Drawing.Size(400, 50);
            this.defaultPhraseButton.TabIndex = 2;
            this.defaultPhraseButton.Text = "defaultPhraseButton";
            this.defaultPhraseButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.defaultPhraseButton.UseVisualStyleBackColor = false;
            this.defaultPhraseButton.EnabledChanged += new System.EventHandler(this.defaultPhraseButton_EnabledChanged);
            this.defaultPhraseButton.Click += new System.EventHandler(this.defaultPhraseButton_Click);
            this.defaultPhraseButton.MouseEnter += new System.EventHandler(this.defaultPhraseButton_MouseEnter);
            this.defaultPhraseButton.MouseLeave += new System.EventHandler(this.defaultPhraseButton_MouseLeave);
            // 
            // securityButton
            // 
            this.securityButton.AutoSize = true;
            this.securityButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(17)))), ((int)(((byte)(17)))), ((int)(((byte)(17)))));
            this.securityButton.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(17)))), ((int)(((byte)(17)))), ((int)(((byte)(17)))));
            this.securityButton.FlatAppearance.BorderSize = 0;
            this.securityButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(17)))), ((int)(((byte)(17)))), ((int)(((byte)(17)))));
            this.securityButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(17)))), ((int)(((byte)(17)))), ((int)(((byte)(17)))));
            this.securityButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.securityButton.Font = new System.Drawing.Font("Segoe UI", 15F, System.Drawing.FontStyle.Bold);
            this.securityButton.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(153)))), ((int)(((byte)(204)))));
            this.securityButton.Location = new System.Drawing.Point(34, 363);
            this.securityButton.Margin = new System.Windows.Forms.Padding(20, 4, 4, 4);
            this.securityButton.MinimumSize = new System.Drawing.Size(400, 50);
            this.securityButton.Name = "securityButton";
            this.securityButton.Padding = new System.Windows.Forms.Padding(20, 0, 0, 0);
            this.securityButton.Size = new System.Drawing.Size(400, 50);
            this.securityButton.TabIndex = 1;
            this.securityButton.Text = "securityButton";
            this.securityButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.securityButton.UseVisualStyleBackColor = false;
            this.securityButton.EnabledChanged += new System.EventHandler(this.securityButton_EnabledChanged);
            this.securityButton.Click += new System.EventHandler(this.securityButton_Click);
            this.securityButton.MouseEnter += new System.EventHandler(this.securityButton_MouseEnter);
            this.securityButton.MouseLeave += new System.EventHandler(this.securityButton_MouseLeave);
            // 
            // recordButton
            // 
            this.recordButton.AutoSize = true;
            this.recordButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(17)))), ((int)(((byte)(17)))), ((int)(((byte)(17)))));
            this.recordButton.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(17)))), ((int)(((byte)(17)))), ((int)(((byte)(17)))));
            this.recordButton.FlatAppearance.BorderSize = 0;
            this.recordButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(17)))), ((int)(((byte)(17)))), ((int)(((byte)(17)))));
            this.recordButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(17)))), ((int)(((byte)(17)))), ((int)(((byte)(17)))));
            this.recordButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.recordButton.Font = new System.Drawing.Font("Segoe UI", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.recordButton.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(153)))), ((int)(((byte)(204)))));
            this.recordButton.Location = new System.Drawing.Point(38, 293);
            this.recordButton.Margin = new System.Windows.Forms.Padding(20, 4, 4, 4);
            this.recordButton.MinimumSize = new System.Drawing.Size(400, 50);
            this.recordButton.Name = "recordButton";
            this.recordButton.Padding = new System.Windows.Forms.Padding(20, 0, 0, 0);
            this.recordButton.Size = new System.Drawing.Size(400, 50);
            this.recordButton.TabIndex = 0;
            this.recordButton.Text = "recordButton";
            this.recordButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.recordButton.UseVisualStyleBackColor = false;
            this.recordButton.EnabledChanged += new System.EventHandler(this.recordButton_EnabledChanged);
            this.recordButton.Click += new System.EventHandler(this.recordButton_Click);
            this.recordButton.MouseEnter += new System.EventHandler(this.recordButton_MouseEnter);
            this.recordButton.MouseLeave += new System.EventHandler(this.recordButton_MouseLeave);
            // 
            // mainmenuMainLabel
            // 
            this.mainmenuMainLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.mainmenuMainLabel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mainmenuMainLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.mainmenuMainLabel.Location = new System.Drawing.Point(20, 126);
            this.mainmenuMainLabel.Margin = new System.Windows.Forms.Padding(0);
            this.mainmenuMainLabel.Name = "mainmenuMainLabel";
            this.mainmenuMainLabel.Size = new System.Drawing.Size(610, 107);
            this.mainmenuMainLabel.TabIndex = 7;
            this.mainmenuMainLabel.Text = resources.GetString("mainmenuMainLabel.Text");
            // 
            // wovMasterEnablePanel
            // 
            this.wovMasterEnablePanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(34)))), ((int)(((byte)(34)))));
            this.wovMasterEnablePanel.Controls.Add(this.wovMasterEnableyesno2Label);
            this.wovMasterEnablePanel.Controls.Add(this.wovMasterEnableyesno1Label);
            this.wovMasterEnablePanel.Controls.Add(this.wovMasterEnablepaneltitleLabel);
            this.wovMasterEnablePanel.Controls.Add(this.wovMasterEnabletitleLabel);
            this.wovMasterEnablePanel.Controls.Add(this.wovMasterEnableMain2Label);
            this.wovMasterEnablePanel.Controls.Add(this.wovMasterEnableMain1Label);
            this.wovMasterEnablePanel.Controls.Add(this.wovMasterEnableSubheadingLabel);
            this.wovMasterEnablePanel.Controls.Add(this.wovMasterEnableScriptButton);
            this.wovMasterEnablePanel.Controls.Add(this.wovMasterEnableServiceButton);
            this.wovMasterEnablePanel.Controls.Add(this.wovMasterEnableBackButton);
            this.wovMasterEnablePanel.Controls.Add(this.wovMasterEnableSaveButton);
            this.wovMasterEnablePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wovMasterEnablePanel.Location = new System.Drawing.Point(0, 0);
            this.wovMasterEnablePanel.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.wovMasterEnablePanel.Name = "wovMasterEnablePanel";
            this.wovMasterEnablePanel.Size = new System.Drawing.Size(670, 732);
            this.wovMasterEnablePanel.TabIndex = 38;
            this.wovMasterEnablePanel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.wovMasterEnablePanel_MouseDown);
            this.wovMasterEnablePanel.MouseUp += new System.Windows.Forms.MouseEventHandler(this.wovMasterEnablePanel_MouseUp);
            // 
            // wovMasterEnableyesno2Label
            // 
            this.wovMasterEnableyesno2Label.AutoSize = true;
            this.wovMasterEnableyesno2Label.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.wovMasterEnableyesno2Label.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Bold);
            this.wovMasterEnableyesno2Label.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(213)))), ((int)(((byte)(213)))));
            this.wovMasterEnableyesno2Label.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.wovMasterEnableyesno2Label.Location = new System.Drawing.Point(30, 330);
            this.wovMasterEnableyesno2Label.Margin = new System.Windows.Forms.Padding(30, 30, 30, 30);
            this.wovMasterEnableyesno2Label.Name = "wovMasterEnableyesno2Label";
            this.wovMasterEnableyesno2Label.Size = new System.Drawing.Size(84, 32);
            this.wovMasterEnableyesno2Label.TabIndex = 46;
            this.wovMasterEnableyesno2Label.Text = "label4";
            this.wovMasterEnableyesno2Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.wovMasterEnableyesno2Label.Click += new System.EventHandler(this.wovMasterEnableyesno2Label_Click);
            this.wovMasterEnableyesno2Label.MouseDown += new System.Windows.Forms.MouseEventHandler(this.wovMasterEnableyesno2Label_MouseDown);
            this.wovMasterEnableyesno2Label.MouseEnter += new System.EventHandler(this.wovMasterEnableyesno2Label_MouseEnter);
            this.wovMasterEnableyesno2Label.MouseLeave += new System.EventHandler(this.wovMasterEnableyesno2Label_MouseLeave);
            // 
            // wovMasterEnableyesno1Label
            // 
            this.wovMasterEnableyesno1Label.AutoSize = true;
            this.wovMasterEnableyesno1Label.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.wovMasterEnableyesno1Label.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Bold);
            this.wovMasterEnableyesno1Label.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(213)))), ((int)(((byte)(213)))));
            this.wovMasterEnableyesno1Label.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.wovMasterEnableyesno1Label.Location = new System.Drawing.Point(34, 158);
            this.wovMasterEnableyesno1Label.Margin = new System.Windows.Forms.Padding(30, 30, 30, 30);
            this.wovMasterEnableyesno1Label.Name = "wovMasterEnableyesno1Label";
            this.wovMasterEnableyesno1Label.Size = new System.Drawing.Size(84, 32);
            this.wovMasterEnableyesno1Label.TabIndex = 45;
            this.wovMasterEnableyesno1Label.Text = "label3";
            this.wovMasterEnableyesno1Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.wovMasterEnableyesno1Label.Click += new System.EventHandler(this.wovMasterEnableyesno1Label_Click);
            this.wovMasterEnableyesno1Label.MouseDown += new System.Windows.Forms.MouseEventHandler(this.wovMasterEnableyesno1Label_MouseDown);
            this.wovMasterEnableyesno1Label.MouseEnter += new System.EventHandler(this.wovMasterEnableyesno1Label_MouseEnter);
            this.wovMasterEnableyesno1Label.MouseLeave += new System.EventHandler(this.wovMasterEnableyesno1Label_MouseLeave);
            // 
            // wovMasterEnablepaneltitleLabel
            // 
            this.wovMasterEnablepaneltitleLabel.AutoSize = true;
            this.wovMasterEnablepaneltitleLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.wovMasterEnablepaneltitleLabel.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Bold);
            this.wovMasterEnablepaneltitleLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(213)))), ((int)(((byte)(213)))));
            this.wovMasterEnablepaneltitleLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.wovMasterEnablepaneltitleLabel.Location = new System.Drawing.Point(26, 65);
            this.wovMasterEnablepaneltitleLabel.Margin = new System.Windows.Forms.Padding(30, 30, 30, 30);
            this.wovMasterEnablepaneltitleLabel.Name = "wovMasterEnablepaneltitleLabel";
            this.wovMasterEnablepaneltitleLabel.Size = new System.Drawing.Size(84, 32);
            this.wovMasterEnablepaneltitleLabel.TabIndex = 44;
            this.wovMasterEnablepaneltitleLabel.Text = "label1";
            // 
            // wovMasterEnabletitleLabel
            // 
            this.wovMasterEnabletitleLabel.AutoSize = true;
            this.wovMasterEnabletitleLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.wovMasterEnabletitleLabel.Font = new System.Drawing.Font("Segoe UI", 14F);
            this.wovMasterEnabletitleLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(153)))), ((int)(((byte)(204)))));
            this.wovMasterEnabletitleLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.wovMasterEnabletitleLabel.Location = new System.Drawing.Point(30, 30);
            this.wovMasterEnabletitleLabel.Margin = new System.Windows.Forms.Padding(0);
            this.wovMasterEnabletitleLabel.MaximumSize = new System.Drawing.Size(610, 0);
            this.wovMasterEnabletitleLabel.Name = "wovMasterEnabletitleLabel";
            this.wovMasterEnabletitleLabel.Size = new System.Drawing.Size(63, 25);
            this.wovMasterEnabletitleLabel.TabIndex = 43;
            this.wovMasterEnabletitleLabel.Text = "label1";
            // 
            // wovMasterEnableMain2Label
            // 
            this.wovMasterEnableMain2Label.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.wovMasterEnableMain2Label.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold);
            this.wovMasterEnableMain2Label.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.wovMasterEnableMain2Label.Location = new System.Drawing.Point(32, 285);
            this.wovMasterEnableMain2Label.Margin = new System.Windows.Forms.Padding(0);
            this.wovMasterEnableMain2Label.Name = "wovMasterEnableMain2Label";
            this.wovMasterEnableMain2Label.Size = new System.Drawing.Size(507, 21);
            this.wovMasterEnableMain2Label.TabIndex = 42;
            this.wovMasterEnableMain2Label.Text = "Enable wakeup phrase to launch Dragon Assistant if not running?";
            // 
            // wovMasterEnableMain1Label
            // 
            this.wovMasterEnableMain1Label.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.wovMasterEnableMain1Label.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.wovMasterEnableMain1Label.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.wovMasterEnableMain1Label.Location = new System.Drawing.Point(31, 208);
            this.wovMasterEnableMain1Label.Margin = new System.Windows.Forms.Padding(0);
            this.wovMasterEnableMain1Label.Name = "wovMasterEnableMain1Label";
            this.wovMasterEnableMain1Label.Size = new System.Drawing.Size(248, 21);
            this.wovMasterEnableMain1Label.TabIndex = 40;
            this.wovMasterEnableMain1Label.Text = "Alway listen for wakeup phrase";
            // 
            // wovMasterEnableSubheadingLabel
            // 
            this.wovMasterEnableSubheadingLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.wovMasterEnableSubheadingLabel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.wovMasterEnableSubheadingLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.wovMasterEnableSubheadingLabel.Location = new System.Drawing.Point(26, 380);
            this.wovMasterEnableSubheadingLabel.Margin = new System.Windows.Forms.Padding(0);
            this.wovMasterEnableSubheadingLabel.Name = "wovMasterEnableSubheadingLabel";
            this.wovMasterEnableSubheadingLabel.Size = new System.Drawing.Size(610, 45);
            this.wovMasterEnableSubheadingLabel.TabIndex = 39;
            this.wovMasterEnableSubheadingLabel.Text = "Enable or disable listening for the wakeup phrase and the ability to automatically" +
    " launch Dragon Assistant.";
            // 
            // wovMasterEnableScriptButton
            // 
            this.wovMasterEnableScriptButton.Appearance = System.Windows.Forms.Appearance.Button;
            this.wovMasterEnableScriptButton.AutoSize = true;
            this.wovMasterEnableScriptButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("wovMasterEnableScriptButton.BackgroundImage")));
            this.wovMasterEnableScriptButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.wovMasterEnableScriptButton.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(34)))), ((int)(((byte)(34)))));
            this.wovMasterEnableScriptButton.FlatAppearance.BorderSize = 0;
            this.wovMasterEnableScriptButton.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(34)))), ((int)(((byte)(34)))));
            this.wovMasterEnableScriptButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(34)))), ((int)(((byte)(34)))));
            this.wovMasterEnableScriptButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(34)))), ((int)(((byte)(34)))));
            this.wovMasterEnableScriptButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.wovMasterEnableScriptButton.Font = new System.Drawing.Font("Segoe UI Light", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.wovMasterEnableScriptButton.Location = new System.Drawing.Point(265, 330);
            this.wovMasterEnableScriptButton.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.wovMasterEnableScriptButton.MinimumSize = new System.Drawing.Size(72, 46);
            this.wovMasterEnableScriptButton.Name = "wovMasterEnableScriptButton";
            this.wovMasterEnableScriptButton.Size = new System.Drawing.Size(72, 46);
            this.wovMasterEnableScriptButton.TabIndex = 1;
            this.wovMasterEnableScriptButton.UseVisualStyleBackColor = true;
            this.wovMasterEnableScriptButton.Click += new System.EventHandler(this.wovMasterEnableScriptButton_Click);
            this.wovMasterEnableScriptButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this.wovMasterEnableNuanceButton_MouseDown);
            this.wovMasterEnableScriptButton.MouseEnter += new System.EventHandler(this.wovMasterEnableNuanceButton_MouseEnter);
            this.wovMasterEnableScriptButton.MouseLeave += new System.EventHandler(this.wovMasterEnableNuanceButton_MouseLeave);
            this.wovMasterEnableScriptButton.MouseUp += new System.Windows.Forms.MouseEventHandler(this.wovMasterEnableNuanceButton_MouseUp);
            // 
            // wovMasterEnableServiceButton
            // 
            this.wovMasterEnableServiceButton.Appearance = System.Windows.Forms.Appearance.Button;
            this.wovMasterEnableServiceButton.AutoSize = true;
            this.wovMasterEnableServiceButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(34)))), ((int)(((byte)(34)))));
            this.wovMasterEnableServiceButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("wovMasterEnableServiceButton.BackgroundImage")));
            this.wovMasterEnableServiceButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.wovMasterEnableServiceButton.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(34)))), ((int)(((byte)(34)))));
            this.wovMasterEnableServiceButton.FlatAppearance.BorderSize = 0;
            this.wovMasterEnableServiceButton.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(34)))), ((int)(((byte)(34)))));
            this.wovMasterEnableServiceButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(34)))), ((int)(((byte)(34)))));
            this.wovMasterEnableServiceButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(34)))), ((int)(((byte)(34)))));
            this.wovMasterEnableServiceButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.wovMasterEnableServiceButton.Font = new System.Drawing.Font("Segoe UI Light", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.wovMasterEnableServiceButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.wovMasterEnableServiceButton.Location = new System.Drawing.Point(494, 208);
            this.wovMasterEnableServiceButton.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.wovMasterEnableServiceButton.MinimumSize = new System.Drawing.Size(72, 46);
            this.wovMasterEnableServiceButton.Name = "wovMasterEnableServiceButton";
            this.wovMasterEnableServiceButton.Size = new System.Drawing.Size(72, 46);
            this.wovMasterEnableServiceButton.TabIndex = 0;
            this.wovMasterEnableServiceButton.UseVisualStyleBackColor = false;
            this.wovMasterEnableServiceButton.Click += new System.EventHandler(this.wovMasterEnableServiceButton_Click);
            this.wovMasterEnableServiceButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this.wovMasterEnableServiceButton_MouseDown);
            this.wovMasterEnableServiceButton.MouseEnter += new System.EventHandler(this.wovMasterEnableServiceButton_MouseEnter);
            this.wovMasterEnableServiceButton.MouseLeave += new System.EventHandler(this.wovMasterEnableServiceButton_MouseLeave);
            this.wovMasterEnableServiceButton.MouseUp += new System.Windows.Forms.MouseEventHandler(this.wovMasterEnableServiceButton_MouseUp);
            // 
            // wovMasterEnableBackButton
            // 
            this.wovMasterEnableBackButton.AutoSize = true;
            this.wovMasterEnableBackButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.wovMasterEnableBackButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(34)))), ((int)(((byte)(34)))));
            this.wovMasterEnableBackButton.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(34)))), ((int)(((byte)(34)))));
            this.wovMasterEnableBackButton.FlatAppearance.BorderSize = 0;
            this.wovMasterEnableBackButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(34)))), ((int)(((byte)(34)))));
            this.wovMasterEnableBackButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(34)))), ((int)(((byte)(34)))));
            this.wovMasterEnableBackButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.wovMasterEnableBackButton.Font = new System.Drawing.Font("Segoe UI", 15F);
            this.wovMasterEnableBackButton.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(13)))), ((int)(((byte)(105)))), ((int)(((byte)(135)))));
            this.wovMasterEnableBackButton.Location = new System.Drawing.Point(38, 647);
            this.wovMasterEnableBackButton.Name = "wovMasterEnableBackButton";
            this.wovMasterEnableBackButton.Size = new System.Drawing.Size(62, 38);
            this.wovMasterEnableBackButton.TabIndex = 2;
            global::VelsaNo.Module1.LoadStringW(hString, (uint)Resource_properties.IDS_BACK, lpstrText, 300);
            this.wovMasterEnableBackButton.Text = new string(lpstrText);
            this.wovMasterEnableBackButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.wovMasterEnableBackButton.UseVisualStyleBackColor = false;
            this.wovMasterEnableBackButton.Click += new System.EventHandler(this.wovMasterEnableBackButton_Click);
            this.wovMasterEnableBackButton.MouseEnter += new System.EventHandler(this.wovMasterEnableBackButton_MouseEnter);
            this.wovMasterEnableBackButton.MouseLeave += new System.EventHandler(this.wovMasterEnableBackButton_MouseLeave);
            // 
            // wovMasterEnableSaveButton
            // 
            this.wovMasterEnableSaveButton.AutoSize = true;
            this.wovMasterEnableSaveButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.wovMasterEnableSaveButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(34)))), ((int)(((byte)(34)))));
            this.wovMasterEnableSaveButton.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(34)))), ((int)(((byte)(34)))));
            this.wovMasterEnableSaveButton.FlatAppearance.BorderSize = 0;
            this.wovMasterEnableSaveButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(34)))), ((int)(((byte)(34)))));
            this.wovMasterEnableSaveButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(34)))), ((int)(((byte)(34)))));
            this.wovMasterEnableSaveButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.wovMasterEnableSaveButton.Font = new System.Drawing.Font("Segoe UI", 15F, System.Drawing.FontStyle.Bold);
            this.wovMasterEnableSaveButton.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(13)))), ((int)(((byte)(105)))), ((int)(((byte)(135)))));
            this.wovMasterEnableSaveButton.Location = new System.Drawing.Point(466, 647);
            this.wovMasterEnableSaveButton.Name = "wovMasterEnableSaveButton";
            this.wovMasterEnableSaveButton.Size = new System.Drawing.Size(66, 38);
            this.wovMasterEnableSaveButton.TabIndex = 3;
            this.wovMasterEnableSaveButton.Text = "Save";
            this.wovMasterEnableSaveButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.wovMasterEnableSaveButton.UseVisualStyleBackColor = false;
            this.wovMasterEnableSaveButton.Click += new System.EventHandler(this.wovMasterEnableSaveButton_Click);
            this.wovMasterEnableSaveButton.MouseEnter += new System.EventHandler(this.wovMasterEnableSaveButton_MouseEnter);
            this.wovMasterEnableSaveButton.MouseLeave += new System.EventHandler(this.wovMasterEnableSaveButton_MouseLeave);
            // 
            // deletePanel
            // 
            this.deletePanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(34)))), ((int)(((byte)(34)))));
            this.deletePanel.Controls.Add(this.deletepaneltitleLabel);
            this.deletePanel.Controls.Add(this.deletetitleLabel);
            this.deletePanel.Controls.Add(this.deleteMicrophoneSelectComboBox);
            this.deletePanel.Controls.Add(this.deleteProfileButton);
            this.deletePanel.Controls.Add(this.deleteHelpButton);
            this.deletePanel.Controls.Add(this.deleteCancelButton);
            this.deletePanel.Controls.Add(this.deleteMainLabel);
            this.deletePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.deletePanel.Location = new System.Drawing.Point(0, 0);
            this.deletePanel.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.deletePanel.MinimumSize = new System.Drawing.Size(620, 582);
            this.deletePanel.Name = "deletePanel";
            this.deletePanel.Size = new System.Drawing.Size(670, 732);
            this.deletePanel.TabIndex = 37;
            this.deletePanel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.deletePanel_MouseDown);
            this.deletePanel.MouseUp += new System.Windows.Forms.MouseEventHandler(this.deletePanel_MouseUp);
            // 
            // deletepaneltitleLabel
            // 
            this.deletepaneltitleLabel.AutoSize = true;
            this.deletepaneltitleLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.deletepaneltitleLabel.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Bold);
            this.deletepaneltitleLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(213)))), ((int)(((byte)(213)))));
            this.deletepaneltitleLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.deletepaneltitleLabel.Location = new System.Drawing.Point(40, 171);
            this.deletepaneltitleLabel.Margin = new System.Windows.Forms.Padding(30, 30, 30, 30);
            this.deletepaneltitleLabel.Name = "deletepaneltitleLabel";
            this.deletepaneltitleLabel.Size = new System.Drawing.Size(84, 32);
            this.deletepaneltitleLabel.TabIndex = 81;
            this.deletepaneltitleLabel.Text = "label1";
            // 
            // deletetitleLabel
            // 
            this.deletetitleLabel.AutoSize = true;
            this.deletetitleLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.deletetitleLabel.Font = new System.Drawing.Font("Segoe UI", 14F);
            this.deletetitleLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(153)))), ((int)(((byte)(204)))));
            this.deletetitleLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.deletetitleLabel.Location = new System.Drawing.Point(30, 30);
            this.deletetitleLabel.Margin = new System.Windows.Forms.Padding(30, 30, 30, 30);
            this.deletetitleLabel.Name = "deletetitleLabel";
            this.deletetitleLabel.Size = new System.Drawing.Size(63, 25);
            this.deletetitleLabel.TabIndex = 80;
            this.deletetitleLabel.Text = "label1";
            // 
            // deleteMicrophoneSelectComboBox
            // 
            this.deleteMicrophoneSelectComboBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(17)))), ((int)(((byte)(17)))), ((int)(((byte)(17)))));
            this.deleteMicrophoneSelectComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.deleteMicrophoneSelectComboBox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.deleteMicrophoneSelectComboBox.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deleteMicrophoneSelectComboBox.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(13)))), ((int)(((byte)(105)))), ((int)(((byte)(135)))));
            this.deleteMicrophoneSelectComboBox.Location = new System.Drawing.Point(24, 363);
            this.deleteMicrophoneSelectComboBox.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.deleteMicrophoneSelectComboBox.Name = "deleteMicrophoneSelectComboBox";
            this.deleteMicrophoneSelectComboBox.Size = new System.Drawing.Size(527, 29);
            this.deleteMicrophoneSelectComboBox.TabIndex = 1;
            // 
            // deleteProfileButton
            // 
            this.deleteProfileButton.AutoSize = true;
            this.deleteProfileButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.deleteProfileButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(34)))), ((int)(((byte)(34)))));
            this.deleteProfileButton.FlatAppearance.BorderSize = 0;
            this.deleteProfileButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(34)))), ((int)(((byte)(34)))));
            this.deleteProfileButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(34)))), ((int)(((byte)(34)))));
            this.deleteProfileButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.deleteProfileButton.Font = new System.Drawing.Font("Segoe UI", 15F, System.Drawing.FontStyle.Bold);
            this.deleteProfileButton.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(13)))), ((int)(((byte)(105)))), ((int)(((byte)(135)))));
            this.deleteProfileButton.Location = new System.Drawing.Point(497, 670);
            this.deleteProfileButton.Name = "deleteProfileButton";
            this.deleteProfileButton.Size = new System.Drawing.Size(153, 38);
            this.deleteProfileButton.TabIndex = 3;
            this.deleteProfileButton.Text = "Delete Profile";
            this.deleteProfileButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.deleteProfileButton.UseVisualStyleBackColor = false;
            this.deleteProfileButton.Click += new System.EventHandler(this.deleteProfileButton_Click);
            this.deleteProfileButton.MouseEnter += new System.EventHandler(this.deleteProfileButton_MouseEnter);
            this.deleteProfileButton.MouseLeave += new System.EventHandler(this.deleteProfileButton_MouseLeave);
            // 
            // deleteHelpButton
            // 
            this.deleteHelpButton.BackColor = System.Drawing.Color.Transparent;
            this.deleteHelpButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deleteHelpButton.BackgroundImage")));
            this.deleteHelpButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.deleteHelpButton.FlatAppearance.BorderSize = 0;
            this.deleteHelpButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.deleteHelpButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.deleteHelpButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.deleteHelpButton.Font = new System.Drawing.Font("Segoe UI Light", 16F);
            this.deleteHelpButton.Location = new System.Drawing.Point(577, 13);
            this.deleteHelpButton.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.deleteHelpButton.Name = "deleteHelpButton";
            this.deleteHelpButton.Size = new System.Drawing.Size(53, 49);
            this.deleteHelpButton.TabIndex = 0;
            this.deleteHelpButton.UseVisualStyleBackColor = false;
            this.deleteHelpButton.Click += new System.EventHandler(this.deleteHelpButton_Click);
            // 
            // deleteCancelButton
            // 
            this.deleteCancelButton.AutoSize = true;
            this.deleteCancelButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.deleteCancelButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(34)))), ((int)(((byte)(34)))));
            this.deleteCancelButton.FlatAppearance.BorderSize = 0;
            this.deleteCancelButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(34)))), ((int)(((byte)(34)))));
            this.deleteCancelButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(34)))), ((int)(((byte)(34)))));
            this.deleteCancelButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.deleteCancelButton.Font = new System.Drawing.Font("Segoe UI", 15F);
            this.deleteCancelButton.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(13)))), ((int)(((byte)(105)))), ((int)(((byte)(135)))));
            this.deleteCancelButton.Location = new System.Drawing.Point(24, 670);
            this.deleteCancelButton.Name = "deleteCancelButton";
            this.deleteCancelButton.Size = new System.Drawing.Size(79, 38);
            this.deleteCancelButton.TabIndex = 2;
            this.deleteCancelButton.Text = "Cancel";
            this.deleteCancelButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.deleteCancelButton.UseVisualStyleBackColor = false;
            this.deleteCancelButton.Click += new System.EventHandler(this.deleteCancelButton_Click);
            this.deleteCancelButton.MouseEnter += new System.EventHandler(this.deleteCancelButton_MouseEnter);
            this.deleteCancelButton.MouseLeave += new System.EventHandler(this.deleteCancelButton_MouseLeave);
            // 
            // deleteMainLabel
            // 
            this.deleteMainLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.deleteMainLabel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deleteMainLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.deleteMainLabel.Location = new System.Drawing.Point(28, 220);
            this.deleteMainLabel.Margin = new System.Windows.Forms.Padding(0);
            this.deleteMainLabel.Name = "deleteMainLabel";
            this.deleteMainLabel.Size = new System.Drawing.Size(358, 25);
            this.deleteMainLabel.TabIndex = 7;
            this.deleteMainLabel.Text = "This will delete below selected microphone profile.";
            // 
            // securityPanel
            // 
            this.securityPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(34)))), ((int)(((byte)(34)))));
            this.securityPanel.Controls.Add(this.securityyesnoLabel);
            this.securityPanel.Controls.Add(this.securityEnoughLabel);
            this.securityPanel.Controls.Add(this.securityQuietLabel);
            this.securityPanel.Controls.Add(this.securityLoudLabel);
            this.securityPanel.Controls.Add(this.securitypaneltitleLabel);
            this.securityPanel.Controls.Add(this.securitytitleLabel);
            this.securityPanel.Controls.Add(this.securitySpeakLabel);
            this.securityPanel.Controls.Add(this.securityVolumePictureBox);
            this.securityPanel.Controls.Add(this.securityTestSuccessLabel);
            this.securityPanel.Controls.Add(this.securityTestFailedLabel);
            this.securityPanel.Controls.Add(this.securityBackButton);
            this.securityPanel.Controls.Add(this.securityMain2Label);
            this.securityPanel.Controls.Add(this.securitySaveButton);
            this.securityPanel.Controls.Add(this.securitySubheading2Label);
            this.securityPanel.Controls.Add(this.securityTryButton);
            this.securityPanel.Controls.Add(this.securitySensitivityPanel);
            this.securityPanel.Controls.Add(this.securityEnableButton);
            this.securityPanel.Controls.Add(this.securityMain1Label);
            this.securityPanel.Controls.Add(this.securitySubheading1Label);
            this.securityPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.securityPanel.Location = new System.Drawing.Point(0, 0);
            this.securityPanel.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.securityPanel.Name = "securityPanel";
            this.securityPanel.Size = new System.Drawing.Size(670, 732);
            this.securityPanel.TabIndex = 27;
            this.securityPanel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.securityPanel_MouseDown);
            this.securityPanel.MouseUp += new System.Windows.Forms.MouseEventHandler(this.securityPanel_MouseUp);
            // 
            // securityyesnoLabel
            // 
            this.securityyesnoLabel.AutoSize = true;
            this.securityyesnoLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.securityyesnoLabel.Font = new System.Drawing.Font("Segoe UI", 17F, System.Drawing.FontStyle.Bold);
            this.securityyesnoLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.securityyesnoLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.securityyesnoLabel.Location = new System.Drawing.Point(42, 119);
            this.securityyesnoLabel.Margin = new System.Windows.Forms.Padding(30, 30, 30, 30);
            this.securityyesnoLabel.Name = "securityyesnoLabel";
            this.securityyesnoLabel.Size = new System.Drawing.Size(79, 31);
            this.securityyesnoLabel.TabIndex = 86;
            this.securityyesnoLabel.Text = "label3";
            this.securityyesnoLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.securityyesnoLabel.Click += new System.EventHandler(this.securityyesnoLabel_Click);
            this.securityyesnoLabel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.securityyesnoLabel_MouseDown);
            this.securityyesnoLabel.MouseEnter += new System.EventHandler(this.securityyesnoLabel_MouseEnter);
            this.securityyesnoLabel.MouseLeave += new System.EventHandler(this.securityyesnoLabel_MouseLeave);
            // 
            // securityEnoughLabel
            // 
            this.securityEnoughLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(204)))), ((int)(((byte)(0)))));
            this.securityEnoughLabel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.securityEnoughLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.securityEnoughLabel.Location = new System.Drawing.Point(245, 578);
            this.securityEnoughLabel.Name = "securityEnoughLabel";
            this.securityEnoughLabel.Size = new System.Drawing.Size(111, 21);
            this.securityEnoughLabel.TabIndex = 84;
            this.securityEnoughLabel.Text = "Loud enough";
            // 
            // securityQuietLabel
            // 
            this.securityQuietLabel.BackColor = System.Drawing.Color.Yellow;
            this.securityQuietLabel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.securityQuietLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.securityQuietLabel.Location = new System.Drawing.Point(151, 575);
            this.securityQuietLabel.Name = "securityQuietLabel";
            this.securityQuietLabel.Size = new System.Drawing.Size(82, 21);
            this.securityQuietLabel.TabIndex = 83;
            this.securityQuietLabel.Text = "Too quiet";
            // 
            // securityLoudLabel
            // 
            this.securityLoudLabel.BackColor = System.Drawing.Color.Red;
            this.securityLoudLabel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.securityLoudLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.securityLoudLabel.Location = new System.Drawing.Point(381, 578);
            this.securityLoudLabel.Name = "securityLoudLabel";
            this.securityLoudLabel.Size = new System.Drawing.Size(80, 0);
            this.securityLoudLabel.TabIndex = 85;
            this.securityLoudLabel.Text = "Too Loud";
            // 
            // securitypaneltitleLabel
            // 
            this.securitypaneltitleLabel.AutoSize = true;
            this.securitypaneltitleLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.securitypaneltitleLabel.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Bold);
            this.securitypaneltitleLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(213)))), ((int)(((byte)(213)))));
            this.securitypaneltitleLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.securitypaneltitleLabel.Location = new System.Drawing.Point(45, 51);
            this.securitypaneltitleLabel.Margin = new System.Windows.Forms.Padding(30, 30, 30, 30);
            this.securitypaneltitleLabel.Name = "securitypaneltitleLabel";
            this.securitypaneltitleLabel.Size = new System.Drawing.Size(84, 32);
            this.securitypaneltitleLabel.TabIndex = 81;
            this.securitypaneltitleLabel.Text = "label1";
            // 
            // securitytitleLabel
            // 
            this.securitytitleLabel.AutoSize = true;
            this.securitytitleLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.securitytitleLabel.Font = new System.Drawing.Font("Segoe UI", 14F);
            this.securitytitleLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(153)))), ((int)(((byte)(204)))));
            this.securitytitleLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.securitytitleLabel.Location = new System.Drawing.Point(30, 30);
            this.securitytitleLabel.Margin = new System.Windows.Forms.Padding(30, 30, 30, 30);
            this.securitytitleLabel.Name = "securitytitleLabel";
            this.securitytitleLabel.Size = new System.Drawing.Size(63, 25);
            this.securitytitleLabel.TabIndex = 80;
            this.securitytitleLabel.Text = "label1";
            // 
            // securitySpeakLabel
            // 
            this.securitySpeakLabel.AutoSize = true;
            this.securitySpeakLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.securitySpeakLabel.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.securitySpeakLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(213)))), ((int)(((byte)(213)))));
            this.securitySpeakLabel.Location = new System.Drawing.Point(214, 615);
            this.securitySpeakLabel.Margin = new System.Windows.Forms.Padding(0);
            this.securitySpeakLabel.Name = "securitySpeakLabel";
            this.securitySpeakLabel.Size = new System.Drawing.Size(100, 21);
            this.securitySpeakLabel.TabIndex = 73;
            this.securitySpeakLabel.Text = "Please Speak";
            this.securitySpeakLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // securityVolumePictureBox
            // 
            this.securityVolumePictureBox.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.securityVolumePictureBox.Location = new System.Drawing.Point(142, 506);
            this.securityVolumePictureBox.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.securityVolumePictureBox.Name = "securityVolumePictureBox";
            this.securityVolumePictureBox.Size = new System.Drawing.Size(485, 60);
            this.securityVolumePictureBox.TabIndex = 72;
            this.securityVolumePictureBox.TabStop = false;
            // 
            // securityTestSuccessLabel
            // 
            this.securityTestSuccessLabel.AutoSize = true;
            this.securityTestSuccessLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(34)))), ((int)(((byte)(34)))));
            this.securityTestSuccessLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.securityTestSuccessLabel.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.securityTestSuccessLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(213)))), ((int)(((byte)(213)))));
            this.securityTestSuccessLabel.Location = new System.Drawing.Point(84, 612);
            this.securityTestSuccessLabel.Margin = new System.Windows.Forms.Padding(0);
            this.securityTestSuccessLabel.Name = "securityTestSuccessLabel";
            this.securityTestSuccessLabel.Size = new System.Drawing.Size(115, 21);
            this.securityTestSuccessLabel.TabIndex = 45;
            this.securityTestSuccessLabel.Text = "Great, it works!";
            this.securityTestSuccessLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // securityTestFailedLabel
            // 
            this.securityTestFailedLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(34)))), ((int)(((byte)(34)))));
            this.securityTestFailedLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.securityTestFailedLabel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.securityTestFailedLabel.ForeColor = System.Drawing.Color.Yellow;
            this.securityTestFailedLabel.Location = new System.Drawing.Point(49, 642);
            this.securityTestFailedLabel.Margin = new System.Windows.Forms.Padding(0);
            this.securityTestFailedLabel.Name = "securityTestFailedLabel";
            this.securityTestFailedLabel.Size = new System.Drawing.Size(555, 21);
            this.securityTestFailedLabel.TabIndex = 51;
            this.securityTestFailedLabel.Text = "Unable to recognize your phrase. Try it again or lower the voice matching level." +
    "";
            this.securityTestFailedLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // securityBackButton
            // 
            this.securityBackButton.AutoSize = true;
            this.securityBackButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.securityBackButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(34)))), ((int)(((byte)(34)))));
            this.securityBackButton.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(34)))), ((int)(((byte)(34)))));
            this.securityBackButton.FlatAppearance.BorderSize = 0;
            this.securityBackButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(34)))), ((int)(((byte)(34)))));
            this.securityBackButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(34)))), ((int)(((byte)(34)))));
            this.securityBackButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.securityBackButton.Font = new System.Drawing.Font("Segoe UI", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.securityBackButton.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(13)))), ((int)(((byte)(105)))), ((int)(((byte)(135)))));
            this.securityBackButton.Location = new System.Drawing.Point(41, 670);
            this.securityBackButton.Name = "securityBackButton";
            this.securityBackButton.Size = new System.Drawing.Size(62, 38);
            this.securityBackButton.TabIndex = 3;
            global::VelsaNo.Module1.LoadStringW(hString, (uint)Resource_properties.IDS_BACK, lpstrText, 300);
            this.securityBackButton.Text = new string(lpstrText);
            this.securityBackButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.securityBackButton.UseVisualStyleBackColor = false;
            this.securityBackButton.Click += new System.EventHandler(this.securityBackButton_Click);
            this.securityBackButton.MouseEnter += new System.EventHandler(this.securityBackButton_MouseEnter);
            this.securityBackButton.MouseLeave += new System.EventHandler(this.securityBackButton_MouseLeave);
            // 
            // securityMain2Label
            // 
            this.securityMain2Label.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(34)))), ((int)(((byte)(34)))));
            this.securityMain2Label.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.securityMain2Label.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.securityMain2Label.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(213)))), ((int)(((byte)(213)))));
            this.securityMain2Label.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.securityMain2Label.Location = new System.Drawing.Point(38, 444);
            this.securityMain2Label.Margin = new System.Windows.Forms.Padding(0);
            this.securityMain2Label.Name = "securityMain2Label";
            this.securityMain2Label.Size = new System.Drawing.Size(610, 47);
            this.securityMain2Label.TabIndex = 44;
            this.securityMain2Label.Text = "Try speaking your phrase a few times. If the computer fails to recognize you, try" +
    " lowering the voice matching level.";
            // 
            // securitySaveButton
            // 
            this.securitySaveButton.AutoSize = true;
            this.securitySaveButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.securitySaveButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(34)))), ((int)(((byte)(34)))));
            this.securitySaveButton.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(34)))), ((int)(((byte)(34)))));
            this.securitySaveButton.FlatAppearance.BorderSize = 0;
            this.securitySaveButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(34)))), ((int)(((byte)(34)))));
            this.securitySaveButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(34)))), ((int)(((byte)(34)))));
            this.securitySaveButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.securitySaveButton.Font = new System.Drawing.Font("Segoe UI", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.securitySaveButton.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(13)))), ((int)(((byte)(105)))), ((int)(((byte)(135)))));
            this.securitySaveButton.Location = new System.Drawing.Point(558, 670);
            this.securitySaveButton.Name = "securitySaveButton";
            this.securitySaveButton.Size = new System.Drawing.Size(66, 38);
            this.securitySaveButton.TabIndex = 4;
            this.securitySaveButton.Text = "Save";
            this.securitySaveButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.securitySaveButton.UseVisualStyleBackColor = false;
            this.securitySaveButton.EnabledChanged += new System.EventHandler(this.securitySaveButton_EnabledChanged);
            this.securitySaveButton.Click += new System.EventHandler(this.securitySaveButton_Click);
            this.securitySaveButton.MouseEnter += new System.EventHandler(this.securitySaveButton_MouseEnter);
            this.securitySaveButton.MouseLeave += new System.EventHandler(this.securitySaveButton_MouseLeave);
            // 
            // securitySubheading2Label
            // 
            this.securitySubheading2Label.AutoSize = true;
            this.securitySubheading2Label.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(34)))), ((int)(((byte)(34)))));
            this.securitySubheading2Label.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.securitySubheading2Label.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold);
            this.securitySubheading2Label.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(213)))), ((int)(((byte)(213)))));
            this.securitySubheading2Label.Location = new System.Drawing.Point(40, 404);
            this.securitySubheading2Label.Margin = new System.Windows.Forms.Padding(0);
            this.securitySubheading2Label.Name = "securitySubheading2Label";
            this.securitySubheading2Label.Size = new System.Drawing.Size(128, 21);
            this.securitySubheading2Label.TabIndex = 43;
            this.securitySubheading2Label.Text = "Try Your Phrase";
            // 
            // securityTryButton
            // 
            this.securityTryButton.Appearance = System.Windows.Forms.Appearance.Button;
            this.securityTryButton.AutoSize = true;
            this.securityTryButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(13)))), ((int)(((byte)(105)))), ((int)(((byte)(135)))));
            this.securityTryButton.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(153)))), ((int)(((byte)(204)))));
            this.securityTryButton.FlatAppearance.BorderSize = 0;
            this.securityTryButton.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(153)))), ((int)(((byte)(204)))));
            this.securityTryButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(153)))), ((int)(((byte)(204)))));
            this.securityTryButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(153)))), ((int)(((byte)(204)))));
            this.securityTryButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.securityTryButton.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            this.securityTryButton.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(34)))), ((int)(((byte)(34)))));
            this.securityTryButton.Image = ((System.Drawing.Image)(resources.GetObject("securityTryButton.Image")));
            this.securityTryButton.Location = new System.Drawing.Point(38, 506);
            this.securityTryButton.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.securityTryButton.MinimumSize = new System.Drawing.Size(90, 90);
            this.securityTryButton.Name = "securityTryButton";
            this.securityTryButton.Size = new System.Drawing.Size(90, 90);
            this.securityTryButton.TabIndex = 2;
            this.securityTryButton.Text = " Try It";
            this.securityTryButton.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.securityTryButton.UseVisualStyleBackColor = false;
            this.securityTryButton.CheckedChanged += new System.EventHandler(this.securityTryButton_CheckedChanged);
            // 
            // securitySensitivityPanel
            // 
            this.securitySensitivityPanel.AutoSize = true;
            this.securitySensitivityPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(34)))), ((int)(((byte)(34)))));
            this.securitySensitivityPanel.Controls.Add(this.securityMoreSecureLabel);
            this.securitySensitivityPanel.Controls.Add(this.securityEasierSecureLabel);
            this.securitySensitivityPanel.Controls.Add(this.securitySensitivityLabel);
            this.securitySensitivityPanel.Controls.Add(this.securitySensitivityTrackBar);
            this.securitySensitivityPanel.Location = new System.Drawing.Point(38, 208);
            this.securitySensitivityPanel.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.securitySensitivityPanel.MinimumSize = new System.Drawing.Size(560, 0);
            this.securitySensitivityPanel.Name = "securitySensitivityPanel";
            this.securitySensitivityPanel.Size = new System.Drawing.Size(560, 139);
            this.securitySensitivityPanel.TabIndex = 1;
            // 
            // securityMoreSecureLabel
            // 
            this.securityMoreSecureLabel.AutoSize = true;
            this.securityMoreSecureLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(34)))), ((int)(((byte)(34)))));
            this.securityMoreSecureLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.securityMoreSecureLabel.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.securityMoreSecureLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(213)))), ((int)(((byte)(213)))));
            this.securityMoreSecureLabel.Location = new System.Drawing.Point(201, 96);
            this.securityMoreSecureLabel.Margin = new System.Windows.Forms.Padding(0);
            this.securityMoreSecureLabel.Name = "securityMoreSecureLabel";
            this.securityMoreSecureLabel.Size = new System.Drawing.Size(145, 21);
            this.securityMoreSecureLabel.TabIndex = 41;
            this.securityMoreSecureLabel.Text = "harder to recognize";
            this.securityMoreSecureLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // securityEasierSecureLabel
            // 
            this.securityEasierSecureLabel.AutoSize = true;
            this.securityEasierSecureLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(34)))), ((int)(((byte)(34)))));
            this.securityEasierSecureLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.securityEasierSecureLabel.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.securityEasierSecureLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(213)))), ((int)(((byte)(213)))));
            this.securityEasierSecureLabel.Location = new System.Drawing.Point(0, 87);
            this.securityEasierSecureLabel.Margin = new System.Windows.Forms.Padding(0);
            this.securityEasierSecureLabel.Name = "securityEasierSecureLabel";
            this.securityEasierSecureLabel.Size = new System.Drawing.Size(155, 21);
            this.securityEasierSecureLabel.TabIndex = 40;
            this.securityEasierSecureLabel.Text = "< Easier to recognize";
            this.securityEasierSecureLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // securitySensitivityLabel
            // 
            this.securitySensitivityLabel.AutoSize = true;
            this.securitySensitivityLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(34)))), ((int)(((byte)(34)))));
            this.securitySensitivityLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.securitySensitivityLabel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.securitySensitivityLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(213)))), ((int)(((byte)(213)))));
            this.securitySensitivityLabel.Location = new System.Drawing.Point(0, 0);
            this.securitySensitivityLabel.Margin = new System.Windows.Forms.Padding(0);
            this.securitySensitivityLabel.Name = "securitySensitivityLabel";
            this.securitySensitivityLabel.Size = new System.Drawing.Size(181, 21);
            this.securitySensitivityLabel.TabIndex = 39;
            this.securitySensitivityLabel.Text = "Sensitivity Level:   Low";
            // 
            // securitySensitivityTrackBar
            // 
            this.securitySensitivityTrackBar.LargeChange = 1;
            this.securitySensitivityTrackBar.Location = new System.Drawing.Point(0, 50);
            this.securitySensitivityTrackBar.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.securitySensitivityTrackBar.Maximum = 4;
            this.securitySensitivityTrackBar.Name = "securitySensitivityTrackBar";
            this.securitySensitivityTrackBar.Size = new System.Drawing.Size(335, 45);
            this.securitySensitivityTrackBar.TabIndex = 0;
            this.securitySensitivityTrackBar.Value = 2;
            this.securitySensitivityTrackBar.ValueChanged += new System.EventHandler(this.securitySensitivityTrackBar_ValueChanged);
            // 
            // securityEnableButton
            // 
            this.securityEnableButton.Appearance = System.Windows.Forms.Appearance.Button;
            this.securityEnableButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("securityEnableButton.BackgroundImage")));
            this.securityEnableButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.securityEnableButton.Checked = true;
            this.securityEnableButton.CheckState = System.Windows.Forms.CheckState.Checked;
            this.securityEnableButton.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(34)))), ((int)(((byte)(34)))));
            this.securityEnableButton.FlatAppearance.BorderSize = 0;
            this.securityEnableButton.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(34)))), ((int)(((byte)(34)))));
            this.securityEnableButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(34)))), ((int)(((byte)(34)))));
            this.securityEnableButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(34)))), ((int)(((byte)(34)))));
            this.securityEnableButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.securityEnableButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.securityEnableButton.Location = new System.Drawing.Point(428, 87);
            this.securityEnableButton.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.securityEnableButton.Name = "securityEnableButton";
            this.securityEnableButton.Size = new System.Drawing.Size(89, 48);
            this.securityEnableButton.TabIndex = 0;
            this.securityEnableButton.CheckedChanged += new System.EventHandler(this.securityEnableButton_CheckedChanged);
            this.securityEnableButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this.securityEnableButton_MouseDown);
            this.securityEnableButton.MouseEnter += new System.EventHandler(this.securityEnableButton_MouseEnter);
            this.securityEnableButton.MouseLeave += new System.EventHandler(this.securityEnableButton_MouseLeave);
            this.securityEnableButton.MouseUp += new System.Windows.Forms.MouseEventHandler(this.securityEnableButton_MouseUp);
            // 
            // securityMain1Label
            // 
            this.securityMain1Label.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(34)))), ((int)(((byte)(34)))));
            this.securityMain1Label.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.securityMain1Label.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.securityMain1Label.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(213)))), ((int)(((byte)(213)))));
            this.securityMain1Label.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.securityMain1Label.Location = new System.Drawing.Point(38, 149);
            this.securityMain1Label.Margin = new System.Windows.Forms.Padding(0);
            this.securityMain1Label.Name = "securityMain1Label";
            this.securityMain1Label.Size = new System.Drawing.Size(610, 41);
            this.securityMain1Label.TabIndex = 20;
            this.securityMain1Label.Text = "If yes, the device will react only to your voice. If no, the device may respond w" +
    "hen the wakeup phrase is spoken by others.";
            // 
            // securitySubheading1Label
            // 
            this.securitySubheading1Label.AutoSize = true;
            this.securitySubheading1Label.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(34)))), ((int)(((byte)(34)))));
            this.securitySubheading1Label.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.securitySubheading1Label.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.securitySubheading1Label.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(213)))), ((int)(((byte)(213)))));
            this.securitySubheading1Label.Location = new System.Drawing.Point(40, 91);
            this.securitySubheading1Label.Margin = new System.Windows.Forms.Padding(0);
            this.securitySubheading1Label.Name = "securitySubheading1Label";
            this.securitySubheading1Label.Size = new System.Drawing.Size(272, 21);
            this.securitySubheading1Label.TabIndex = 19;
            this.securitySubheading1Label.Text = "Enable phrase for your voice only?";
            // 
            // privacyPanel
            // 
            this.privacyPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(34)))), ((int)(((byte)(34)))));
            this.privacyPanel.Controls.Add(this.privacyAgreementPanel);
            this.privacyPanel.Controls.Add(this.privacypaneltitleLabel);
            this.privacyPanel.Controls.Add(this.privacytitleLabel);
            this.privacyPanel.Controls.Add(this.privacyDisagreeButton);
            this.privacyPanel.Controls.Add(this.privacyAgreeButton);
            this.privacyPanel.Controls.Add(this.privacyMainLabel);
            this.privacyPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.privacyPanel.Location = new System.Drawing.Point(0, 0);
            this.privacyPanel.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.privacyPanel.Name = "privacyPanel";
            this.privacyPanel.Size = new System.Drawing.Size(670, 732);
            this.privacyPanel.TabIndex = 40;
            this.privacyPanel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.privacyPanel_MouseDown);
            this.privacyPanel.MouseUp += new System.Windows.Forms.MouseEventHandler(this.privacyPanel_MouseUp);
            // 
            // privacyAgreementPanel
            // 
            this.privacyAgreementPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(17)))), ((int)(((byte)(17)))), ((int)(((byte)(17)))));
            this.privacyAgreementPanel.Controls.Add(this.privacyAgreementLabel);
            this.privacyAgreementPanel.Location = new System.Drawing.Point(34, 218);
            this.privacyAgreementPanel.Name = "privacyAgreementPanel";
            this.privacyAgreementPanel.Size = new System.Drawing.Size(610, 267);
            this.privacyAgreementPanel.TabIndex = 12;
            // 
            // privacyAgreementLabel
            // 
            this.privacyAgreementLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.privacyAgreementLabel.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.privacyAgreementLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.privacyAgreementLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.privacyAgreementLabel.Location = new System.Drawing.Point(20, 20);
            this.privacyAgreementLabel.Margin = new System.Windows.Forms.Padding(0);
            this.privacyAgreementLabel.Name = "privacyAgreementLabel";
            this.privacyAgreementLabel.Size = new System.Drawing.Size(570, 87);
            this.privacyAgreementLabel.TabIndex = 0;
            this.privacyAgreementLabel.Text = resources.GetString("privacyAgreementLabel.Text");
            // 
            // privacypaneltitleLabel
            // 
            this.privacypaneltitleLabel.AutoSize = true;
            this.privacypaneltitleLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.privacypaneltitleLabel.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Bold);
            this.privacypaneltitleLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(213)))), ((int)(((byte)(213)))));
            this.privacypaneltitleLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.privacypaneltitleLabel.Location = new System.Drawing.Point(30, 66);
            this.privacypaneltitleLabel.Margin = new System.Windows.Forms.Padding(0);
            this.privacypaneltitleLabel.Name = "privacypaneltitleLabel";
            this.privacypaneltitleLabel.Size = new System.Drawing.Size(586, 32);
            this.privacypaneltitleLabel.TabIndex = 11;
            this.privacypaneltitleLabel.Text = "Intel® Wake on Voice Setup Opt-in Privacy Notice";
            // 
            // privacytitleLabel
            // 
            this.privacytitleLabel.AutoSize = true;
            this.privacytitleLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.privacytitleLabel.Font = new System.Drawing.Font("Segoe UI", 14F);
            this.privacytitleLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(153)))), ((int)(((byte)(204)))));
            this.privacytitleLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.privacytitleLabel.Location = new System.Drawing.Point(30, 30);
            this.privacytitleLabel.Margin = new System.Windows.Forms.Padding(30, 30, 30, 30);
            this.privacytitleLabel.Name = "privacytitleLabel";
            this.privacytitleLabel.Size = new System.Drawing.Size(197, 25);
            this.privacytitleLabel.TabIndex = 10;
            this.privacytitleLabel.Text = "Intel® Wake on Voice";
            // 
            // privacyDisagreeButton
            // 
            this.privacyDisagreeButton.AutoSize = true;
            this.privacyDisagreeButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.privacyDisagreeButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(34)))), ((int)(((byte)(34)))));
            this.privacyDisagreeButton.FlatAppearance.BorderSize = 0;
            this.privacyDisagreeButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(34)))), ((int)(((byte)(34)))));
            this.privacyDisagreeButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(34)))), ((int)(((byte)(34)))));
            this.privacyDisagreeButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.privacyDisagreeButton.Font = new System.Drawing.Font("Segoe UI", 15F);
            this.privacyDisagreeButton.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(13)))), ((int)(((byte)(105)))), ((int)(((byte)(135)))));
            this.privacyDisagreeButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.privacyDisagreeButton.Location = new System.Drawing.Point(30, 548);
            this.privacyDisagreeButton.MaximumSize = new System.Drawing.Size(0, 40);
            this.privacyDisagreeButton.Name = "privacyDisagreeButton";
            this.privacyDisagreeButton.Size = new System.Drawing.Size(60, 38);
            this.privacyDisagreeButton.TabIndex = 0;
            this.privacyDisagreeButton.Text = "Quit";
            this.privacyDisagreeButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.privacyDisagreeButton.UseVisualStyleBackColor = false;
            this.privacyDisagreeButton.Click += new System.EventHandler(this.privacyDisagreeButton_Click);
            this.privacyDisagreeButton.MouseEnter += new System.EventHandler(this.privacyDisagreeButton_MouseEnter);
            this.privacyDisagreeButton.MouseLeave += new System.EventHandler(this.privacyDisagreeButton_MouseLeave);
            // 
            // privacyAgreeButton
            // 
            this.privacyAgreeButton.AutoSize = true;
            this.privacyAgreeButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.privacyAgreeButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(34)))), ((int)(((byte)(34)))));
            this.privacyAgreeButton.FlatAppearance.BorderSize = 0;
            this.privacyAgreeButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(34)))), ((int)(((byte)(34)))));
            this.privacyAgreeButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(34)))), ((int)(((byte)(34)))));
            this.privacyAgreeButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.privacyAgreeButton.Font = new System.Drawing.Font("Segoe UI", 15F, System.Drawing.FontStyle.Bold);
            this.privacyAgreeButton.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(13)))), ((int)(((byte)(105)))), ((int)(((byte)(135)))));
            this.privacyAgreeButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.privacyAgreeButton.Location = new System.Drawing.Point(548, 558);
            this.privacyAgreeButton.MaximumSize = new System.Drawing.Size(0, 40);
            this.privacyAgreeButton.Name = "privacyAgreeButton";
            this.privacyAgreeButton.Size = new System.Drawing.Size(87, 38);
            this.privacyAgreeButton.TabIndex = 1;
            this.privacyAgreeButton.Text = "Accept";
            this.privacyAgreeButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.privacyAgreeButton.UseVisualStyleBackColor = false;
            this.privacyAgreeButton.Click += new System.EventHandler(this.privacyAgreeButton_Click);
            this.privacyAgreeButton.MouseEnter += new System.EventHandler(this.privacyAgreeButton_MouseEnter);
            this.privacyAgreeButton.MouseLeave += new System.EventHandler(this.privacyAgreeButton_MouseLeave);
            // 
            // privacyMainLabel
            // 
            this.privacyMainLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.privacyMainLabel.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.privacyMainLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.privacyMainLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.privacyMainLabel.Location = new System.Drawing.Point(31, 105);
            this.privacyMainLabel.Margin = new System.Windows.Forms.Padding(0);
            this.privacyMainLabel.Name = "privacyMainLabel";
            this.privacyMainLabel.Size = new System.Drawing.Size(610, 65);
            this.privacyMainLabel.TabIndex = 8;
            this.privacyMainLabel.Text = resources.GetString("privacyMainLabel.Text");
            // 
            // userPanel
            // 
            this.userPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(34)))), ((int)(((byte)(34)))));
            this.userPanel.Controls.Add(this.userNameTextPanel);
            this.userPanel.Controls.Add(this.user5Button);
            this.userPanel.Controls.Add(this.user4Button);
            this.userPanel.Controls.Add(this.user3Button);
            this.userPanel.Controls.Add(this.user2Button);
            this.userPanel.Controls.Add(this.user1Button);
            this.userPanel.Controls.Add(this.userEditButton);
            this.userPanel.Controls.Add(this.userpaneltitleLabel);
            this.userPanel.Controls.Add(this.usertitleLabel);
            this.userPanel.Controls.Add(this.userBackButton);
            this.userPanel.Controls.Add(this.userNextButton);
            this.userPanel.Controls.Add(this.userMainLabel);
            this.userPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.userPanel.Location = new System.Drawing.Point(0, 0);
            this.userPanel.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.userPanel.Name = "userPanel";
            this.userPanel.Size = new System.Drawing.Size(670, 732);
            this.userPanel.TabIndex = 41;
            this.userPanel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.userPanel_MouseDown);
            this.userPanel.MouseUp += new System.Windows.Forms.MouseEventHandler(this.userPanel_MouseUp);
            // 
            // userNameTextPanel
            // 
            this.userNameTextPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(34)))), ((int)(((byte)(34)))));
            this.userNameTextPanel.Controls.Add(this.userNameTextBox);
            this.userNameTextPanel.Location = new System.Drawing.Point(254, 258);
            this.userNameTextPanel.Name = "userNameTextPanel";
            this.userNameTextPanel.Padding = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.userNameTextPanel.Size = new System.Drawing.Size(370, 40);
            this.userNameTextPanel.TabIndex = 5;
            this.userNameTextPanel.MouseClick += new System.Windows.Forms.MouseEventHandler(this.userNameTextPanel_MouseClick);
            this.userNameTextPanel.MouseEnter += new System.EventHandler(this.userNameTextPanel_MouseEnter);
            this.userNameTextPanel.MouseLeave += new System.EventHandler(this.userNameTextPanel_MouseLeave);
            // 
            // userNameTextBox
            // 
            this.userNameTextBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(34)))), ((int)(((byte)(34)))));
            this.userNameTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.userNameTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.userNameTextBox.Font = new System.Drawing.Font("Segoe UI", 15F, System.Drawing.FontStyle.Bold);
            this.userNameTextBox.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(13)))), ((int)(((byte)(105)))), ((int)(((byte)(135)))));
            this.userNameTextBox.Location = new System.Drawing.Point(0, 5);
            this.userNameTextBox.MaxLength = 30;
            this.userNameTextBox.Name = "userNameTextBox";
            this.userNameTextBox.Size = new System.Drawing.Size(370, 27);
            this.userNameTextBox.TabIndex = 0;
            this.userNameTextBox.Text = "User Name";
            this.userNameTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.userNameTextBox.TextChanged += new System.EventHandler(this.userNameTextBox_TextChanged);
            this.userNameTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.userNameTextBox_KeyPress);
            this.userNameTextBox.MouseEnter += new System.EventHandler(this.userNameTextBox_MouseEnter);
            this.userNameTextBox.MouseLeave += new System.EventHandler(this.userNameTextBox_MouseLeave);
            // 
            // user5Button
            // 
            this.user5Button.Appearance = System.Windows.Forms.Appearance.Button;
            this.user5Button.AutoSize = true;
            this.user5Button.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(34)))), ((int)(((byte)(34)))));
            this.user5Button.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(17)))), ((int)(((byte)(17)))), ((int)(((byte)(17)))));
            this.user5Button.FlatAppearance.BorderSize = 0;
            this.user5Button.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(17)))), ((int)(((byte)(17)))), ((int)(((byte)(17)))));
            this.user5Button.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(17)))), ((int)(((byte)(17)))), ((int)(((byte)(17)))));
            this.user5Button.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.user5Button.Font = new System.Drawing.Font("Segoe UI", 15F, System.Drawing.FontStyle.Bold);
            this.user5Button.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(13)))), ((int)(((byte)(105)))), ((int)(((byte)(135)))));
            this.user5Button.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.user5Button.Location = new System.Drawing.Point(61, 350);
            this.user5Button.Name = "user5Button";
            this.user5Button.Size = new System.Drawing.Size(124, 38);
            this.user5Button.TabIndex = 4;
            this.user5Button.Text = "checkBox5";
            this.user5Button.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.user5Button.UseVisualStyleBackColor = false;
            this.user5Button.Click += new System.EventHandler(this.user5Button_Click);
            this.user5Button.MouseEnter += new System.EventHandler(this.user5Button_MouseEnter);
            this.user5Button.MouseLeave += new System.EventHandler(this.user5Button_MouseLeave);
            // 
            // user4Button
            // 
            this.user4Button.Appearance = System.Windows.Forms.Appearance.Button;
            this.user4Button.AutoSize = true;
            this.user4Button.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(34)))), ((int)(((byte)(34)))));
            this.user4Button.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(17)))), ((int)(((byte)(17)))), ((int)(((byte)(17)))));
            this.user4Button.FlatAppearance.BorderSize = 0;
            this.user4Button.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(17)))), ((int)(((byte)(17)))), ((int)(((byte)(17)))));
            this.user4Button.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(17)))), ((int)(((byte)(17)))), ((int)(((byte)(17)))));
            this.user4Button.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.user4Button.Font = new System.Drawing.Font("Segoe UI", 15F, System.Drawing.FontStyle.Bold);
            this.user4Button.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(13)))), ((int)(((byte)(105)))), ((int)(((byte)(135)))));
            this.user4Button.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.user4Button.Location = new System.Drawing.Point(61, 290);
            this.user4Button.Name = "user4Button";
            this.user4Button.Size = new System.Drawing.Size(124, 38);
            this.user4Button.TabIndex = 3;
            this.user4Button.Text = "checkBox4";
            this.user4Button.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.user4Button.UseVisualStyleBackColor = false;
            this.user4Button.Click += new System.EventHandler(this.user4Button_Click);
            this.user4Button.MouseEnter += new System.EventHandler(this.user4Button_MouseEnter);
            this.user4Button.MouseLeave += new System.EventHandler(this.user4Button_MouseLeave);
            // 
            // user3Button
            // 
            this.user3Button.Appearance = System.Windows.Forms.Appearance.Button;
            this.user3Button.AutoSize = true;
            this.user3Button.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(34)))), ((int)(((byte)(34)))));
            this.user3Button.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(17)))), ((int)(((byte)(17)))), ((int)(((byte)(17)))));
            this.user3Button.FlatAppearance.BorderSize = 0;
            this.user3Button.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(17)))), ((int)(((byte)(17)))), ((int)(((byte)(17)))));
            this.user3Button.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(17)))), ((int)(((byte)(17)))), ((int)(((byte)(17)))));
            this.user3Button.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.user3Button.Font = new System.Drawing.Font("Segoe UI", 15F, System.Drawing.FontStyle.Bold);
            this.user3Button.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(13)))), ((int)(((byte)(105)))), ((int)(((byte)(135)))));
            this.user3Button.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.user3Button.Location = new System.Drawing.Point(53, 244);
            this.user3Button.Name = "user3Button";
            this.user3Button.Size = new System.Drawing.Size(124, 38);
            this.user3Button.TabIndex = 2;
            this.user3Button.Text = "checkBox3";
            this.user3Button.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.user3Button.UseVisualStyleBackColor = false;
            this.user3Button.Click += new System.EventHandler(this.user3Button_Click);
            this.user3Button.MouseEnter += new System.EventHandler(this.user3Button_MouseEnter);
            this.user3Button.MouseLeave += new System.EventHandler(this.user3Button_MouseLeave);
            // 
            // user2Button
            // 
            this.user2Button.Appearance = System.Windows.Forms.Appearance.Button;
            this.user2Button.AutoSize = true;
            this.user2Button.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(34)))), ((int)(((byte)(34)))));
            this.user2Button.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(17)))), ((int)(((byte)(17)))), ((int)(((byte)(17)))));
            this.user2Button.FlatAppearance.BorderSize = 0;
            this.user2Button.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(17)))), ((int)(((byte)(17)))), ((int)(((byte)(17)))));
            this.user2Button.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(17)))), ((int)(((byte)(17)))), ((int)(((byte)(17)))));
            this.user2Button.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.user2Button.Font = new System.Drawing.Font("Segoe UI", 15F, System.Drawing.FontStyle.Bold);
            this.user2Button.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(13)))), ((int)(((byte)(105)))), ((int)(((byte)(135)))));
            this.user2Button.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.user2Button.Location = new System.Drawing.Point(22, 203);
            this.user2Button.Name = "user2Button";
            this.user2Button.Size = new System.Drawing.Size(124, 38);
            this.user2Button.TabIndex = 1;
            this.user2Button.Text = "checkBox2";
            this.user2Button.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.user2Button.UseVisualStyleBackColor = false;
            this.user2Button.Click += new System.EventHandler(this.user2Button_Click);
            this.user2Button.MouseEnter += new System.EventHandler(this.user2Button_MouseEnter);
            this.user2Button.MouseLeave += new System.EventHandler(this.user2Button_MouseLeave);
            // 
            // user1Button
            // 
            this.user1Button.Appearance = System.Windows.Forms.Appearance.Button;
            this.user1Button.AutoSize = true;
            this.user1Button.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(34)))), ((int)(((byte)(34)))));
            this.user1Button.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(17)))), ((int)(((byte)(17)))), ((int)(((byte)(17)))));
            this.user1Button.FlatAppearance.BorderSize = 0;
            this.user1Button.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(17)))), ((int)(((byte)(17)))), ((int)(((byte)(17)))));
            this.user1Button.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(17)))), ((int)(((byte)(17)))), ((int)(((byte)(17)))));
            this.user1Button.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.user1Button.Font = new System.Drawing.Font("Segoe UI", 15F, System.Drawing.FontStyle.Bold);
            this.user1Button.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(13)))), ((int)(((byte)(105)))), ((int)(((byte)(135)))));
            this.user1Button.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.user1Button.Location = new System.Drawing.Point(30, 159);
            this.user1Button.Name = "user1Button";
            this.user1Button.Size = new System.Drawing.Size(124, 38);
            this.user1Button.TabIndex = 0;
            this.user1Button.Text = "checkBox1";
            this.user1Button.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.user1Button.UseVisualStyleBackColor = false;
            this.user1Button.Click += new System.EventHandler(this.user1Button_Click);
            this.user1Button.MouseEnter += new System.EventHandler(this.user1Button_MouseEnter);
            this.user1Button.MouseLeave += new System.EventHandler(this.user1Button_MouseLeave);
            // 
            // userEditButton
            // 
            this.userEditButton.AutoSize = true;
            this.userEditButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.userEditButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(34)))), ((int)(((byte)(34)))));
            this.userEditButton.FlatAppearance.BorderSize = 0;
            this.userEditButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(34)))), ((int)(((byte)(34)))));
            this.userEditButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(34)))), ((int)(((byte)(34)))));
            this.userEditButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.userEditButton.Font = new System.Drawing.Font("Segoe UI", 15F, System.Drawing.FontStyle.Bold);
            this.userEditButton.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(13)))), ((int)(((byte)(105)))), ((int)(((byte)(135)))));
            this.userEditButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.userEditButton.Location = new System.Drawing.Point(585, 22);
            this.userEditButton.MaximumSize = new System.Drawing.Size(0, 40);
            this.userEditButton.Name = "userEditButton";
            this.userEditButton.Size = new System.Drawing.Size(59, 38);
            this.userEditButton.TabIndex = 6;
            this.userEditButton.Text = "Edit";
            this.userEditButton.UseVisualStyleBackColor = false;
            this.userEditButton.Visible = true;
            this.userEditButton.Click += new System.EventHandler(this.userEditButton_Click);
            this.userEditButton.MouseEnter += new System.EventHandler(this.userEditButton_MouseEnter);
            this.userEditButton.MouseLeave += new System.EventHandler(this.userEditButton_MouseLeave);
            // 
            // userpaneltitleLabel
            // 
            this.userpaneltitleLabel.AutoSize = true;
            this.userpaneltitleLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.userpaneltitleLabel.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Bold);
            this.userpaneltitleLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(213)))), ((int)(((byte)(213)))));
            this.userpaneltitleLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.userpaneltitleLabel.Location = new System.Drawing.Point(30, 66);
            this.userpaneltitleLabel.Margin = new System.Windows.Forms.Padding(0);
            this.userpaneltitleLabel.Name = "userpaneltitleLabel";
            this.userpaneltitleLabel.Size = new System.Drawing.Size(250, 32);
            this.userpaneltitleLabel.TabIndex = 11;
            global::VelsaNo.Module1.LoadStringW(hString, (uint) 423, lpstrText, 300);
            this.userpaneltitleLabel.Text = new string(lpstrText);
            // 
            // usertitleLabel
            // 
            this.usertitleLabel.AutoSize = true;
            this.usertitleLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.usertitleLabel.Font = new System.Drawing.Font("Segoe UI", 14F);
            this.usertitleLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(153)))), ((int)(((byte)(204)))));
            this.usertitleLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.usertitleLabel.Location = new System.Drawing.Point(30, 30);
            this.usertitleLabel.Margin = new System.Windows.Forms.Padding(30, 30, 30, 30);
            this.usertitleLabel.Name = "usertitleLabel";
            this.usertitleLabel.Size = new System.Drawing.Size(197, 25);
            this.usertitleLabel.TabIndex = 10;
            this.usertitleLabel.Text = "Intel® Wake on Voice";
            // 
            // userBackButton
            // 
            this.userBackButton.AutoSize = true;
            this.userBackButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.userBackButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(34)))), ((int)(((byte)(34)))));
            this.userBackButton.FlatAppearance.BorderSize = 0;
            this.userBackButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(34)))), ((int)(((byte)(34)))));
            this.userBackButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(34)))), ((int)(((byte)(34)))));
            this.userBackButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.userBackButton.Font = new System.Drawing.Font("Segoe UI", 15F);
            this.userBackButton.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(13)))), ((int)(((byte)(105)))), ((int)(((byte)(135)))));
            this.userBackButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.userBackButton.Location = new System.Drawing.Point(30, 548);
            this.userBackButton.MaximumSize = new System.Drawing.Size(0, 40);
            this.userBackButton.Name = "userBackButton";
            this.userBackButton.Size = new System.Drawing.Size(62, 38);
            this.userBackButton.TabIndex = 7;
            global::VelsaNo.Module1.LoadStringW(hString, (uint)Resource_properties.IDS_BACK, lpstrText, 300);
            this.userBackButton.Text = new string(lpstrText);
            this.userBackButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.userBackButton.UseVisualStyleBackColor = false;
            this.userBackButton.Click += new System.EventHandler(this.userBackButton_Click);
            this.userBackButton.MouseEnter += new System.EventHandler(this.userBackButton_MouseEnter);
            this.userBackButton.MouseLeave += new System.EventHandler(this.userBackButton_MouseLeave);
            // 
            // userNextButton
            // 
            this.userNextButton.AutoSize = true;
            this.userNextButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.userNextButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(34)))), ((int)(((byte)(34)))));
            this.userNextButton.FlatAppearance.BorderSize = 0;
            this.userNextButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(34)))), ((int)(((byte)(34)))));
            this.userNextButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(34)))), ((int)(((byte)(34)))));
            this.userNextButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.userNextButton.Font = new System.Drawing.Font("Segoe UI", 15F, System.Drawing.FontStyle.Bold);
            this.userNextButton.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(13)))), ((int)(((byte)(105)))), ((int)(((byte)(135)))));
            this.userNextButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.userNextButton.Location = new System.Drawing.Point(548, 558);
            this.userNextButton.MaximumSize = new System.Drawing.Size(0, 40);
            this.userNextButton.Name = "userNextButton";
            this.userNextButton.Size = new System.Drawing.Size(68, 38);
            this.userNextButton.TabIndex = 8;
            global::VelsaNo.Module1.LoadStringW(hString, (uint)Resource_properties.IDS_NEXT, lpstrText, 300);
            this.userNextButton.Text = new string(lpstrText);
            this.userNextButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.userNextButton.UseVisualStyleBackColor = false;
            this.userNextButton.Click += new System.EventHandler(this.userNextButton_Click);
            this.userNextButton.MouseEnter += new System.EventHandler(this.userNextButton_MouseEnter);
            this.userNextButton.MouseLeave += new System.EventHandler(this.userNextButton_MouseLeave);
            // 
            // userMainLabel
            // 
            this.userMainLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.userMainLabel.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.userMainLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.userMainLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.userMainLabel.Location = new System.Drawing.Point(31, 105);
            this.userMainLabel.Margin = new System.Windows.Forms.Padding(0);
            this.userMainLabel.Name = "userMainLabel";
            this.userMainLabel.Size = new System.Drawing.Size(610, 21);
            this.userMainLabel.TabIndex = 8;
            global::VelsaNo.Module1.LoadStringW(hString, (uint) 415, lpstrText, 300);
            this.userMainLabel.Text = new string(lpstrText);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(670, 732);
            this.Controls.Add(this.userPanel);
            this.Controls.Add(this.privacyPanel);
            this.Controls.Add(this.recordPanel);
            this.Controls.Add(this.securityPanel);
            this.Controls.Add(this.mainmenuPanel);
            this.Controls.Add(this.wovMasterEnablePanel);
            this.Controls.Add(this.deletePanel);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MainForm";
            this.Text = "Enrollment Application";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.recordPanel.ResumeLayout(false);
            this.recordPanel.PerformLayout();
            this.recordPhraseAcceptedPanel.ResumeLayout(false);
            this.recordPhraseAcceptedPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.recordPhraseAcceptedPictureBox)).EndInit();
            this.recordPhraseRejectedPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.recordPhraseRejectedPictureBox)).EndInit();
            this.recordWarningPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.recordWarningPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.recordVolumePictureBox)).EndInit();
            this.recordExpertSettingsPanel.ResumeLayout(false);
            this.mainmenuPanel.ResumeLayout(false);
            this.mainmenuPanel.PerformLayout();
            this.wovMasterEnablePanel.ResumeLayout(false);
            this.wovMasterEnablePanel.PerformLayout();
            this.deletePanel.ResumeLayout(false);
            this.deletePanel.PerformLayout();
            this.securityPanel.ResumeLayout(false);
            this.securityPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.securityVolumePictureBox)).EndInit();
            this.securitySensitivityPanel.ResumeLayout(false);
            this.securitySensitivityPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.securitySensitivityTrackBar)).EndInit();
            this.privacyPanel.ResumeLayout(false);
            this.privacyPanel.PerformLayout();
            this.privacyAgreementPanel.ResumeLayout(false);
            this.userPanel.ResumeLayout(false);
            this.userPanel.PerformLayout();
            this.userNameTextPanel.ResumeLayout(false);
            this.userNameTextPanel.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel recordPanel;
        private System.Windows.Forms.Panel recordPhraseAcceptedPanel;
        private System.Windows.Forms.Label recordPhraseScoreLabel;
        private System.Windows.Forms.PictureBox recordPhraseAcceptedPictureBox;
        private System.Windows.Forms.Label recordPhraseAcceptedLabel;
        private System.Windows.Forms.Panel recordPhraseRejectedPanel;
        private System.Windows.Forms.PictureBox recordPhraseRejectedPictureBox;
        private System.Windows.Forms.Label recordPhraseRejectedLabel;
        private System.Windows.Forms.Panel recordWarningPanel;
        private System.Windows.Forms.PictureBox recordWarningPictureBox;
        private System.Windows.Forms.Label recordWarningLabel;
        private System.Windows.Forms.Label recordEnoughLabel;
        private System.Windows.Forms.Label recordQuietLabel;
        private System.Windows.Forms.Label recordLoudLabel;
        private System.Windows.Forms.Label recordpaneltitleLabel;
        private System.Windows.Forms.Label recordtitleLabel;
        private System.Windows.Forms.Button recordHear3Button;
        private System.Windows.Forms.Button recordHear2Button;
        private System.Windows.Forms.Button recordHear1Button;
        private System.Windows.Forms.PictureBox recordVolumePictureBox;
        private System.Windows.Forms.Button recordExpertSettingsButton;
        private System.Windows.Forms.Panel recordExpertSettingsPanel;
        private ComboBox recordMicrophoneSelectComboBox;
        private System.Windows.Forms.Label recordExpertSettingsLabel;
        private CheckBox record3Button;
        private CheckBox record2Button;
        private System.Windows.Forms.Button recordHelpButton;
        private System.Windows.Forms.Label recordAskLabel;
        private CheckBox record1Button;
        private System.Windows.Forms.Button recordCancelButton;
        private System.Windows.Forms.Button recordNextButton;
        private System.Windows.Forms.Label recordMainLabel;
        private System.Windows.Forms.Label recordSubheadingLabel;
        private System.Windows.Forms.Panel mainmenuPanel;
        private System.Windows.Forms.Label mainmenupaneltitleLabel;
        private System.Windows.Forms.Label mainmenutitleLabel;
        private System.Windows.Forms.Button wovMasterEnableButton;
        private System.Windows.Forms.Button deleteButton;
        private System.Windows.Forms.Label mainmenuCurrentLabel;
        private System.Windows.Forms.Button mainmenuExitButton;
        private System.Windows.Forms.Button defaultPhraseButton;
        private System.Windows.Forms.Button securityButton;
        private System.Windows.Forms.Button recordButton;
        private System.Windows.Forms.Label mainmenuMainLabel;
        private System.Windows.Forms.Panel wovMasterEnablePanel;
        private System.Windows.Forms.Label wovMasterEnableyesno2Label;
        private System.Windows.Forms.Label wovMasterEnableyesno1Label;
        private System.Windows.Forms.Label wovMasterEnablepaneltitleLabel;
        private System.Windows.Forms.Label wovMasterEnabletitleLabel;
        private System.Windows.Forms.Label wovMasterEnableMain2Label;
        private System.Windows.Forms.Label wovMasterEnableMain1Label;
        private System.Windows.Forms.Label wovMasterEnableSubheadingLabel;
        private CheckBox wovMasterEnableScriptButton;
        private System.Windows.Forms.CheckBox wovMasterEnableServiceButton;
        private System.Windows.Forms.Button wovMasterEnableBackButton;
        private System.Windows.Forms.Button wovMasterEnableSaveButton;
        private System.Windows.Forms.Panel deletePanel;
        private System.Windows.Forms.Label deletepaneltitleLabel;
        private System.Windows.Forms.Label deletetitleLabel;
        private ComboBox deleteMicrophoneSelectComboBox;
        private System.Windows.Forms.Button deleteProfileButton;
        private System.Windows.Forms.Button deleteHelpButton;
        private System.Windows.Forms.Button deleteCancelButton;
        private System.Windows.Forms.Label deleteMainLabel;
        private System.Windows.Forms.Panel securityPanel;
        private System.Windows.Forms.Label securityyesnoLabel;
        private System.Windows.Forms.Label securityEnoughLabel;
        private System.Windows.Forms.Label securityQuietLabel;
        private System.Windows.Forms.Label securityLoudLabel;
        private System.Windows.Forms.Label securitypaneltitleLabel;
        private System.Windows.Forms.Label securitytitleLabel;
        private System.Windows.Forms.Label securitySpeakLabel;
        private System.Windows.Forms.PictureBox securityVolumePictureBox;
        private System.Windows.Forms.Label securityTestSuccessLabel;
        private System.Windows.Forms.Label securityTestFailedLabel;
        private System.Windows.Forms.Button securityBackButton;
        private System.Windows.Forms.Label securityMain2Label;
        private System.Windows.Forms.Button securitySaveButton;
        private System.Windows.Forms.Label securitySubheading2Label;
        private CheckBox securityTryButton;
        private System.Windows.Forms.Panel securitySensitivityPanel;
        private System.Windows.Forms.Label securityMoreSecureLabel;
        private System.Windows.Forms.Label securityEasierSecureLabel;
        private System.Windows.Forms.Label securitySensitivityLabel;
        private System.Windows.Forms.TrackBar securitySensitivityTrackBar;
        private CheckBox securityEnableButton;
        private System.Windows.Forms.Label securityMain1Label;
        private System.Windows.Forms.Label securitySubheading1Label;
        private Panel privacyPanel;
        private Panel privacyAgreementPanel;
        private Label privacyAgreementLabel;
        private Label privacypaneltitleLabel;
        private Label privacytitleLabel;
        private Button privacyDisagreeButton;
        private Button privacyAgreeButton;
        private Label privacyMainLabel;
        private Panel userPanel;
        private Panel userNameTextPanel;
        private TextBox userNameTextBox;
        private CheckBox user5Button;
        private CheckBox user4Button;
        private CheckBox user3Button;
        private CheckBox user2Button;
        private CheckBox user1Button;
        private Button userEditButton;
        private Label userpaneltitleLabel;
        private Label usertitleLabel;
        private Button userBackButton;
        private Button userNextButton;
        private Label userMainLabel;
        }
    }
