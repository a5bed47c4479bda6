/*
 * A borderless confirm dialog. OK asks the native layer to apply a new configuration, and only on
 * success empties the saved-data folder, then closes. Any failure is logged, a localized error is
 * loaded from string resources and shown, and the result becomes Abort. Cancel only closes.
 * Dragging the panel moves the window.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml;

namespace VelsaNo
{
    public class ConfirmDefaultForm : Form
    {
        private Button okButton;
        private Button cancelButton;
        private Label mainLabel;
        private Label headingLabel;
        private Panel confirmDefaultPanel;
        private Label defaultPhrase1Label;
        private Label noteLabel;
        private Label defaultPhrase2Label;
        private Container components;
        private int iMouseX;
        private int iMouseY;
        private unsafe HINSTANCE__* hString;
        private XmlDocument xmlWoVconfig;

        public unsafe ConfirmDefaultForm()
        {
            hString = MainForm.LoadStringModule();
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ConfirmDefaultForm));
            this.okButton = new Button();
            this.cancelButton = new Button();
            this.mainLabel = new Label();
            this.headingLabel = new Label();
            this.confirmDefaultPanel = new Panel();
            this.defaultPhrase2Label = new Label();
            this.noteLabel = new Label();
            this.defaultPhrase1Label = new Label();
            this.confirmDefaultPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // okButton
            // 
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.BackColor = Color.Black;
            this.okButton.DialogResult = DialogResult.OK;
            this.okButton.FlatAppearance.BorderColor = Color.Black;
            this.okButton.FlatAppearance.BorderSize = 0;
            this.okButton.FlatAppearance.MouseDownBackColor = Color.Black;
            this.okButton.FlatAppearance.MouseOverBackColor = Color.Black;
            this.okButton.ForeColor = Color.FromArgb(13, 105, 135);
            this.okButton.Name = "okButton";
            this.okButton.UseVisualStyleBackColor = false;
            this.okButton.Click += new EventHandler(this.okButton_Click);
            this.okButton.MouseEnter += new EventHandler(this.okButton_MouseEnter);
            this.okButton.MouseLeave += new EventHandler(this.okButton_MouseLeave);
            // 
            // cancelButton
            // 
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.BackColor = Color.Black;
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.FlatAppearance.BorderColor = Color.Black;
            this.cancelButton.FlatAppearance.BorderSize = 0;
            this.cancelButton.FlatAppearance.MouseDownBackColor = Color.Black;
            this.cancelButton.FlatAppearance.MouseOverBackColor = Color.Black;
            this.cancelButton.ForeColor = Color.FromArgb(13, 105, 135);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.UseVisualStyleBackColor = false;
            this.cancelButton.Click += new EventHandler(this.cancelButton_Click);
            this.cancelButton.MouseEnter += new EventHandler(this.cancelButton_MouseEnter);
            this.cancelButton.MouseLeave += new EventHandler(this.cancelButton_MouseLeave);
            // 
            // mainLabel
            // 
            this.mainLabel.FlatStyle = FlatStyle.System;
            resources.ApplyResources(this.mainLabel, "mainLabel");
            this.mainLabel.ForeColor = Color.FromArgb(213, 213, 213);
            this.mainLabel.Name = "mainLabel";
            // 
            // headingLabel
            // 
            resources.ApplyResources(this.headingLabel, "headingLabel");
            this.headingLabel.BackColor = Color.Black;
            this.headingLabel.FlatStyle = FlatStyle.System;
            this.headingLabel.ForeColor = Color.FromArgb(213, 213, 213);
            this.headingLabel.Name = "headingLabel";
            // 
            // confirmDefaultPanel
            // 
            this.confirmDefaultPanel.BackColor = Color.Black;
            this.confirmDefaultPanel.Controls.Add(this.defaultPhrase2Label);
            this.confirmDefaultPanel.Controls.Add(this.noteLabel);
            this.confirmDefaultPanel.Controls.Add(this.defaultPhrase1Label);
            this.confirmDefaultPanel.Controls.Add(this.mainLabel);
            this.confirmDefaultPanel.Controls.Add(this.cancelButton);
            this.confirmDefaultPanel.Controls.Add(this.okButton);
            this.confirmDefaultPanel.Controls.Add(this.headingLabel);
            resources.ApplyResources(this.confirmDefaultPanel, "confirmDefaultPanel");
            this.confirmDefaultPanel.Name = "confirmDefaultPanel";
            this.confirmDefaultPanel.MouseDown += new MouseEventHandler(this.confirmDefaultPanel_MouseDown);
            this.confirmDefaultPanel.MouseUp += new MouseEventHandler(this.confirmDefaultPanel_MouseUp);
            // 
            // defaultPhrase2Label
            // 
            resources.ApplyResources(this.defaultPhrase2Label, "defaultPhrase2Label");
            this.defaultPhrase2Label.FlatStyle = FlatStyle.System;
            this.defaultPhrase2Label.ForeColor = Color.FromArgb(213, 213, 213);
            this.defaultPhrase2Label.Name = "defaultPhrase2Label";
            // 
            // noteLabel
            // 
            resources.ApplyResources(this.noteLabel, "noteLabel");
            this.noteLabel.FlatStyle = FlatStyle.System;
            this.noteLabel.ForeColor = Color.Yellow;
            this.noteLabel.Name = "noteLabel";
            // 
            // defaultPhrase1Label
            // 
            resources.ApplyResources(this.defaultPhrase1Label, "defaultPhrase1Label");
            this.defaultPhrase1Label.FlatStyle = FlatStyle.System;
            this.defaultPhrase1Label.ForeColor = Color.FromArgb(213, 213, 213);
            this.defaultPhrase1Label.Name = "defaultPhrase1Label";
            // 
            // ConfirmDefaultForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.Controls.Add(this.confirmDefaultPanel);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "ConfirmDefaultForm";
            this.confirmDefaultPanel.ResumeLayout(false);
            this.confirmDefaultPanel.PerformLayout();
            this.ResumeLayout(false);
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        private unsafe void okButton_Click(object sender, EventArgs e)
        {
            try
            {
                // A nonzero status throws before any file is touched, so a failed native call
                // leaves the save folder intact.
                uint status = Module1.WSSetUserModelsAndSv(0x7FFFFFFFu, 0L);
                if (status != 0u)
                {
                    throw new Exception("Failed to set new WoV configuration while changing to default! " + "WSSetUserModelsAndSv FAILED! CalrinoWovSetupStatus: " + status.ToString());
                }

                // If the folder is missing, GetFiles throws DirectoryNotFoundException, which
                // lands in the catch below.
                string savePath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\Intel\\Intel(R) Wake on Voice Setup\\save\\";
                DirectoryInfo saveDirectory = new DirectoryInfo(savePath);
                foreach (FileInfo file in saveDirectory.GetFiles())
                {
                    file.Delete();
                }
                // Subfolders are removed recursively, so together with the loop above the folder
                // is emptied while the folder itself is kept.
                foreach (DirectoryInfo directory in saveDirectory.GetDirectories())
                {
                    directory.Delete(true);
                }
                // Close keeps the OK result that okButton's DialogResult already set.
                Close();
            }
            catch (Exception ex)
            {
                // Every failure is logged with the full exception text before the user sees
                // anything, including a delete that stops partway.
                IntelEventLogger.Instance.LogException("Switching to default failed! Inner message: " + ex.ToString());
                // Each size is twice the character limit later passed to LoadStringW (600 for 300,
                // 200 for 100), which is one two-byte UTF-16 char each.
                char* messageBuffer = (char*)Module1.operator_new(600ul);
                char* captionBuffer = (char*)Module1.operator_new(200ul);
                Module1.LoadStringW(hString, (uint)Resource_properties.IDS_INTERNAL_ERROR2, messageBuffer, 300);
                // new string(char*) reads up to the first null, which LoadStringW writes after the
                // text.
                string message = new string(messageBuffer);
                Module1.LoadStringW(hString, (uint)Resource_properties.IDS_TITLE_ERROR, captionBuffer, 100);
                MessageBox.Show(message, new string(captionBuffer), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                Module1.operator_delete(messageBuffer);
                Module1.operator_delete(captionBuffer);
                // Abort replaces the button's OK result, so the caller can tell the reset did not
                // complete.
                DialogResult = DialogResult.Abort;
                Close();
            }
        }

        /// <summary>
        /// Records the grab point inside the panel and tracks moves until MouseUp.
        /// </summary>
        private void confirmDefaultPanel_MouseDown(object sender, MouseEventArgs e)
        {
            iMouseX = e.Location.X;
            iMouseY = e.Location.Y;
            confirmDefaultPanel.MouseMove += new MouseEventHandler(confirmDefaultPanel_MouseMove);
        }

        private void confirmDefaultPanel_MouseMove(object sender, MouseEventArgs e)
        {
            // Event coordinates are relative to the panel, so the form shifts by the pointer's
            // distance from the grab point. For example, grab at (10,10) and move to (15,12)
            // shifts it 5 right and 2 down.
            Location = new Point(Location.X + e.Location.X - iMouseX, Location.Y + e.Location.Y - iMouseY);
        }

        private void confirmDefaultPanel_MouseUp(object sender, MouseEventArgs e)
        {
            // Removing a new delegate works because delegates for the same method and target
            // compare equal.
            confirmDefaultPanel.MouseMove -= new MouseEventHandler(confirmDefaultPanel_MouseMove);
        }

        private void cancelButton_MouseEnter(object sender, EventArgs e)
        {
            cancelButton.ForeColor = Color.FromArgb(255, Color.FromArgb(0x0099CC));
        }

        private void cancelButton_MouseLeave(object sender, EventArgs e)
        {
            // 0x0D6987 has the same RGB as (13, 105, 135) from InitializeComponent, so leaving
            // restores the starting color.
            cancelButton.ForeColor = Color.FromArgb(255, Color.FromArgb(0x0D6987));
        }

        private void okButton_MouseEnter(object sender, EventArgs e)
        {
            okButton.ForeColor = Color.FromArgb(255, Color.FromArgb(0x0099CC));
        }

        private void okButton_MouseLeave(object sender, EventArgs e)
        {
            okButton.ForeColor = Color.FromArgb(255, Color.FromArgb(0x0D6987));
        }

        /// <summary>
        /// Disposes the designer components, then lets the base Form release the window even if
        /// that step throws.
        /// </summary>
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    if (components != null)
                    {
                        components.Dispose();
                    }
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }
    }
}
