/*
 * A borderless confirm dialog for deleting one user's wake phrase profile, built like
 * ConfirmDefaultForm: OK returns OK (the caller deletes), Cancel only closes, and a failure while
 * loading the texts is logged, shown, and returns Abort. Dragging the panel moves the window.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace VelsaNo
{
    public class ConfirmDeleteForm : Form
    {
        private Button okButton;
        private Button cancelButton;
        private Label mainLabel;
        private Label headingLabel;
        private Panel confirmDeletePanel;
        private string userName;
        private int iMouseX;
        private int iMouseY;
        /// <summary>
        /// Module handle from MainForm.LoadStringModule; every text of the form is loaded from it.
        /// </summary>
        private unsafe HINSTANCE__* hString;

        public unsafe ConfirmDeleteForm(string userName)
        {
            this.userName = userName;
            // Loaded before InitializeComponent, because the Load handler it registers needs the
            // handle.
            hString = MainForm.LoadStringModule();
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.okButton = new Button();
            this.cancelButton = new Button();
            this.mainLabel = new Label();
            this.headingLabel = new Label();
            this.confirmDeletePanel = new Panel();
            this.confirmDeletePanel.SuspendLayout();
            this.SuspendLayout();
            foreach (Button button in new Button[] { this.okButton, this.cancelButton })
            {
                button.AutoSize = true;
                button.BackColor = Color.Black;
                button.FlatStyle = FlatStyle.Flat;
                button.FlatAppearance.BorderColor = Color.Black;
                button.FlatAppearance.BorderSize = 0;
                button.FlatAppearance.MouseDownBackColor = Color.Black;
                button.FlatAppearance.MouseOverBackColor = Color.Black;
                button.Font = new Font("Segoe UI", 15F, FontStyle.Bold);
                button.ForeColor = Color.FromArgb(13, 105, 135);
                button.UseVisualStyleBackColor = false;
                button.MouseEnter += new EventHandler(this.button_MouseEnter);
                button.MouseLeave += new EventHandler(this.button_MouseLeave);
            }
            this.okButton.DialogResult = DialogResult.OK;
            this.okButton.Name = "okButton";
            this.okButton.Location = new Point(380, 160);
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Location = new Point(30, 160);
            this.headingLabel.AutoSize = true;
            this.headingLabel.Font = new Font("Segoe UI", 18F, FontStyle.Bold);
            this.headingLabel.ForeColor = Color.FromArgb(213, 213, 213);
            this.headingLabel.Location = new Point(30, 30);
            this.headingLabel.Name = "headingLabel";
            this.mainLabel.Font = new Font("Segoe UI", 12F);
            this.mainLabel.ForeColor = Color.FromArgb(213, 213, 213);
            this.mainLabel.Location = new Point(30, 80);
            this.mainLabel.Name = "mainLabel";
            this.mainLabel.Size = new Size(440, 60);
            this.confirmDeletePanel.BackColor = Color.Black;
            this.confirmDeletePanel.Controls.Add(this.mainLabel);
            this.confirmDeletePanel.Controls.Add(this.cancelButton);
            this.confirmDeletePanel.Controls.Add(this.okButton);
            this.confirmDeletePanel.Controls.Add(this.headingLabel);
            this.confirmDeletePanel.Dock = DockStyle.Fill;
            this.confirmDeletePanel.Name = "confirmDeletePanel";
            this.confirmDeletePanel.MouseDown += new MouseEventHandler(this.confirmDeletePanel_MouseDown);
            this.confirmDeletePanel.MouseUp += new MouseEventHandler(this.confirmDeletePanel_MouseUp);
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new Size(500, 220);
            this.Controls.Add(this.confirmDeletePanel);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "ConfirmDeleteForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Load += new EventHandler(this.ConfirmDeleteForm_Load);
            this.confirmDeletePanel.ResumeLayout(false);
            this.confirmDeletePanel.PerformLayout();
            this.ResumeLayout(false);
        }

        private unsafe void ConfirmDeleteForm_Load(object sender, EventArgs e)
        {
            // 600 bytes hold 300 UTF-16 characters, matching the 300 passed to each LoadStringW
            // below.
            char* buffer = (char*)Module1.operator_new(600ul);
            try
            {
                Module1.LoadStringW(hString, 425u, buffer, 300);
                // new string reads the buffer up to its terminating null.
                headingLabel.Text = new string(buffer);
                Text = headingLabel.Text;
                Module1.LoadStringW(hString, 426u, buffer, 300);
                // The message is built from two strings with the user name between them.
                mainLabel.Text = new string(buffer) + " " + userName + " ";
                Module1.LoadStringW(hString, 427u, buffer, 300);
                mainLabel.Text += new string(buffer);
                Module1.LoadStringW(hString, 359u, buffer, 300);
                okButton.Text = new string(buffer);
                Module1.LoadStringW(hString, (uint)Resource_properties.IDS_CANCEL, buffer, 300);
                cancelButton.Text = new string(buffer);
                // AutoSize has resized OK once its text is set, so it is right-aligned again 30
                // pixels from the edge: a width of 90 in the 500-wide client puts it at x = 380.
                okButton.Location = new Point(ClientSize.Width - okButton.Width - 30, okButton.Location.Y);
            }
            catch (Exception ex)
            {
                IntelEventLogger.Instance.LogException("Loading the delete confirmation failed! Inner message: " + ex.ToString());
                Module1.LoadStringW(hString, (uint)Resource_properties.IDS_INTERNAL_ERROR2, buffer, 300);
                string message = new string(buffer);
                Module1.LoadStringW(hString, (uint)Resource_properties.IDS_TITLE_ERROR, buffer, 100);
                MessageBox.Show(message, new string(buffer), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                DialogResult = DialogResult.Abort;
                Close();
            }
            finally
            {
                // Frees the buffer on both the success path and the error path.
                Module1.operator_delete(buffer);
            }
        }

        private void confirmDeletePanel_MouseDown(object sender, MouseEventArgs e)
        {
            iMouseX = e.Location.X;
            iMouseY = e.Location.Y;
            // MouseMove is attached only while the button is down, so plain hovering never moves
            // the window.
            confirmDeletePanel.MouseMove += new MouseEventHandler(confirmDeletePanel_MouseMove);
        }

        private void confirmDeletePanel_MouseMove(object sender, MouseEventArgs e)
        {
            // The offset from the press point moves the form. Pressed at (100, 50), a move to
            // (110, 55) shifts the form by (10, 5), which brings the pointer back to (100, 50) in
            // panel coordinates.
            Location = new Point(Location.X + e.Location.X - iMouseX, Location.Y + e.Location.Y - iMouseY);
        }

        private void confirmDeletePanel_MouseUp(object sender, MouseEventArgs e)
        {
            // Removal works with a new delegate because delegates for the same method and target
            // compare equal.
            confirmDeletePanel.MouseMove -= new MouseEventHandler(confirmDeletePanel_MouseMove);
        }

        /// <summary>
        /// FromArgb with a bare RGB integer gives alpha 0, so the alpha is forced to 255.
        /// </summary>
        private void button_MouseEnter(object sender, EventArgs e)
        {
            ((Button)sender).ForeColor = Color.FromArgb(255, Color.FromArgb(0x0099CC));
        }

        /// <summary>
        /// Restores the initial colour set in InitializeComponent, (13, 105, 135).
        /// </summary>
        private void button_MouseLeave(object sender, EventArgs e)
        {
            ((Button)sender).ForeColor = Color.FromArgb(255, Color.FromArgb(0x0D6987));
        }
    }
}
