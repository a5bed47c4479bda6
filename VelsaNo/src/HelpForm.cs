/*
 * A borderless help window whose title, heading, body and button text come from string resources,
 * chosen by a text order of 2 or 4. Each body is several resource strings joined end to end. After
 * the text is loaded, the layout is rebuilt from the heading's left margin, and the form widens
 * when the heading does not fit. Escape closes the window from the form or the text box, and
 * dragging the form body moves it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace VelsaNo
{
    public class HelpForm : Form
    {
        /// <summary>
        /// These are concatenated in this order with no separator, so order and any spacing inside
        /// each string shape the body for text order 2.
        /// </summary>
        private static readonly uint[] TextOrder2Ids =
        {
            128u, 129u, 130u, 131u, 132u, 133u, 134u, 135u, 136u, 1136u,
            137u, 138u, 139u, 140u, 141u, 142u, 143u, 144u, 145u, 1145u
        };

        /// <summary>
        /// Body ids for text order 4, joined the same way.
        /// </summary>
        private static readonly uint[] TextOrder4Ids = { 124u, 125u, 126u, 127u };

        private RichTextBox helpMainTextBox;
        private Label helpHeadingLabel;
        private Button okButton;
        private Panel helpMainPanel;
        private Container components;
        private unsafe HINSTANCE__* hString;
        private int iMouseX;
        private int iMouseY;

        public unsafe HelpForm(int iTextOrder)
        {
            hString = MainForm.LoadStringModule();
            InitializeComponent();
            InitializeTextAndLocation(iTextOrder);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(HelpForm));
            this.helpMainTextBox = new RichTextBox();
            this.helpHeadingLabel = new Label();
            this.okButton = new Button();
            this.helpMainPanel = new Panel();
            this.helpMainPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // helpMainTextBox
            // 
            this.helpMainTextBox.BackColor = Color.FromArgb(17, 17, 17);
            this.helpMainTextBox.BorderStyle = BorderStyle.None;
            this.helpMainTextBox.Dock = DockStyle.Fill;
            this.helpMainTextBox.Font = new Font("Segoe UI", 12F);
            this.helpMainTextBox.ForeColor = Color.FromArgb(204, 204, 204);
            this.helpMainTextBox.Location = new Point(20, 20);
            this.helpMainTextBox.Name = "helpMainTextBox";
            this.helpMainTextBox.ReadOnly = true;
            this.helpMainTextBox.ScrollBars = RichTextBoxScrollBars.Vertical;
            this.helpMainTextBox.Size = new Size(413, 482);
            this.helpMainTextBox.TabIndex = 0;
            this.helpMainTextBox.Text = "helpMainTextBox";
            this.helpMainTextBox.KeyPress += new KeyPressEventHandler(this.helpMainTextBox_KeyPress);
            // 
            // helpHeadingLabel
            // 
            this.helpHeadingLabel.AutoSize = true;
            this.helpHeadingLabel.FlatStyle = FlatStyle.System;
            this.helpHeadingLabel.Font = new Font("Segoe UI", 18F, FontStyle.Bold);
            this.helpHeadingLabel.ForeColor = Color.FromArgb(213, 213, 213);
            this.helpHeadingLabel.Location = new Point(30, 30);
            this.helpHeadingLabel.Name = "helpHeadingLabel";
            this.helpHeadingLabel.Size = new Size(220, 32);
            this.helpHeadingLabel.TabIndex = 1;
            this.helpHeadingLabel.Text = "helpHeadingLabel";
            // 
            // okButton
            // 
            this.okButton.AutoSize = true;
            this.okButton.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.okButton.BackColor = Color.FromArgb(34, 34, 34);
            this.okButton.DialogResult = DialogResult.OK;
            this.okButton.FlatAppearance.BorderSize = 0;
            this.okButton.FlatStyle = FlatStyle.Flat;
            this.okButton.Font = new Font("Segoe UI", 15F, FontStyle.Bold);
            this.okButton.ForeColor = Color.FromArgb(13, 105, 135);
            this.okButton.Location = new Point(398, 615);
            this.okButton.Name = "okButton";
            this.okButton.Size = new Size(110, 38);
            this.okButton.TabIndex = 5;
            this.okButton.Text = "okButton";
            this.okButton.UseVisualStyleBackColor = false;
            this.okButton.MouseEnter += new EventHandler(this.okButton_MouseEnter);
            this.okButton.MouseLeave += new EventHandler(this.okButton_MouseLeave);
            // 
            // helpMainPanel
            // 
            this.helpMainPanel.BackColor = Color.FromArgb(17, 17, 17);
            this.helpMainPanel.Controls.Add(this.helpMainTextBox);
            this.helpMainPanel.Location = new Point(27, 87);
            this.helpMainPanel.Name = "helpMainPanel";
            this.helpMainPanel.Padding = new Padding(20);
            this.helpMainPanel.Size = new Size(453, 522);
            this.helpMainPanel.TabIndex = 6;
            // 
            // HelpForm
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackColor = Color.FromArgb(34, 34, 34);
            this.ClientSize = new Size(520, 680);
            this.Controls.Add(this.helpMainPanel);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.helpHeadingLabel);
            this.ForeColor = Color.Black;
            this.FormBorderStyle = FormBorderStyle.None;
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.Margin = new Padding(48, 24, 48, 24);
            this.Name = "HelpForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Help";
            this.KeyPress += new KeyPressEventHandler(this.HelpForm_KeyPress);
            this.MouseDown += new MouseEventHandler(this.HelpForm_MouseDown);
            this.MouseUp += new MouseEventHandler(this.HelpForm_MouseUp);
            this.helpMainPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Any other iTextOrder leaves the heading and body at their designer text, but the title
        /// and button caption still load.
        /// </summary>
        private unsafe void InitializeTextAndLocation(int iTextOrder)
        {
            // The heading's X (30 in the designer) is the single margin used for every gap below.
            int margin = helpHeadingLabel.Location.X;
            // One buffer is reused for every load; 16000 covers the 8000-char cap at two bytes per
            // char.
            char* buffer = (char*)Module1.operator_new(16000ul);

            Module1.LoadStringW(hString, 351u, buffer, 8000);
            Text = new string(buffer);

            switch (iTextOrder)
            {
                case 2:
                    Module1.LoadStringW(hString, 354u, buffer, 8000);
                    helpHeadingLabel.Text = new string(buffer);
                    helpMainTextBox.Text = LoadJoinedStrings(TextOrder2Ids, buffer);
                    break;
                case 4:
                    Module1.LoadStringW(hString, 353u, buffer, 8000);
                    helpHeadingLabel.Text = new string(buffer);
                    helpMainTextBox.Text = LoadJoinedStrings(TextOrder4Ids, buffer);
                    break;
            }

            Module1.LoadStringW(hString, 359u, buffer, 8000);
            okButton.Text = new string(buffer);
            Module1.operator_delete(buffer);

            // The heading is autosized, so a long localized heading can exceed the space between
            // margins. With width 520 and margin 30 the limit is 460, and a 500-wide heading makes
            // the panel 500 wide and the form 560.
            if (helpHeadingLabel.Width > this.Width - margin * 2)
            {
                // The height leaves room for the heading, the button and four margins. With the
                // designer sizes that is 680 - 38 - 32 - 120 = 490.
                helpMainPanel.Size = new Size(helpHeadingLabel.Width, this.Height - okButton.Height - helpHeadingLabel.Height - margin * 4);
                this.Size = new Size(helpHeadingLabel.Width + margin * 2, this.Height);
            }
            else
            {
                helpMainPanel.Size = new Size(this.Width - margin * 2, this.Height - okButton.Height - helpHeadingLabel.Height - margin * 4);
            }

            helpMainPanel.Location = new Point(margin, helpHeadingLabel.Location.Y + helpHeadingLabel.Height + margin);
            // Integer division puts the text box at 30 * 2 / 3 = 20 inside the panel.
            helpMainTextBox.Location = new Point(margin * 2 / 3, margin * 2 / 3);
            // Computed after any widening, so the button stays one margin from the new
            // bottom-right corner.
            okButton.Location = new Point(this.Width - okButton.Width - margin, this.Height - okButton.Height - margin);
            helpMainTextBox.Focus();
        }

        /// <summary>
        /// Each id overwrites the shared buffer, so its text is copied into a managed string before
        /// the next load.
        /// </summary>
        private unsafe string LoadJoinedStrings(uint[] ids, char* buffer)
        {
            string text = string.Empty;
            foreach (uint id in ids)
            {
                Module1.LoadStringW(hString, id, buffer, 8000);
                text = string.Concat(text, new string(buffer));
            }
            return text;
        }

        private void HelpForm_KeyPress(object sender, KeyPressEventArgs e)
        {
            // 27 is the Escape character.
            if (e.KeyChar == (char)27)
            {
                Close();
            }
        }

        private void helpMainTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // The text box takes focus at load, so Escape must be caught here as well as on the
            // form.
            if (e.KeyChar == (char)27)
            {
                Close();
            }
        }

        private void okButton_MouseEnter(object sender, EventArgs e)
        {
            okButton.ForeColor = Color.FromArgb(255, Color.FromArgb(0x0099CC));
            // A new bold Font is built from the current family and size on every hover; the old one
            // is disposed.
            Font oldFont = okButton.Font;
            okButton.Font = new Font(okButton.Font.FontFamily, okButton.Font.Size, FontStyle.Bold);
            oldFont.Dispose();
        }

        private void okButton_MouseLeave(object sender, EventArgs e)
        {
            okButton.ForeColor = Color.FromArgb(255, Color.FromArgb(0x0D6987));
            Font oldFont = okButton.Font;
            okButton.Font = new Font(okButton.Font.FontFamily, okButton.Font.Size, FontStyle.Bold);
            oldFont.Dispose();
        }

        private void HelpForm_MouseDown(object sender, MouseEventArgs e)
        {
            iMouseX = e.Location.X;
            iMouseY = e.Location.Y;
            // Same drag scheme as the confirm dialog, but on the form itself, so offsets are
            // form-relative.
            this.MouseMove += new MouseEventHandler(HelpForm_MouseMove);
        }

        private void HelpForm_MouseMove(object sender, MouseEventArgs e)
        {
            Location = new Point(Location.X + e.Location.X - iMouseX, Location.Y + e.Location.Y - iMouseY);
        }

        private void HelpForm_MouseUp(object sender, MouseEventArgs e)
        {
            // The handler is removed so plain mouse moves stop shifting the window.
            this.MouseMove -= new MouseEventHandler(HelpForm_MouseMove);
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
