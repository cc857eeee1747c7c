/*
 * Shows a small borderless, topmost prompt near the mouse cursor that offers two choices. The
 * constructor copies the allow and sandbox flags from a ProcessContainer into this form. A click
 * on the upper panel, its label or its icon runs Deny, and a click on the lower panel, its label
 * or its icon runs Allow. Each path hides and closes the form, so the caller reads allowsValue and
 * runinsandboxValue once the form has closed.
 */
namespace CyberLock
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Windows.Forms;
    using CyberLock.Properties;

    internal class MicroPrompt : Form
    {
        /// <summary>
        /// Result flags: they start as copies of the ProcessContainer's values and are changed only
        /// by Allow, Deny or the close button.
        /// </summary>
        private bool allows;
        private bool runinsandbox;
        private IContainer components;
        internal Button btnClose;
        internal Label lbOpenWith;
        private Label label1;
        private PictureBox pictureBox1;
        private Label label2;
        private PictureBox pictureBox2;
        private Panel panel1;
        private Panel panel2;

        /// <summary>
        /// SetText runs right after InitializeComponent so that its localized strings replace the
        /// designer text before the form is shown.
        /// </summary>
        internal MicroPrompt(ProcessContainer _VC)
        {
            this.InitializeComponent();
            this.SetText();
            this.allows = _VC.allows;
            this.runinsandbox = _VC.runinsandbox;
        }

        internal bool allowsValue
        {
            get
            {
                return this.allows;
            }
            set
            {
                this.allows = value;
            }
        }

        internal bool runinsandboxValue
        {
            get
            {
                return this.runinsandbox;
            }
            set
            {
                this.runinsandbox = value;
            }
        }

        /// <summary>
        /// Handles Load. The lower choice shows the system default browser's name and icon, or
        /// "Unknown" with a generic icon when no browser path exists.
        /// </summary>
        private void frmWelcome_Load(object c, EventArgs e)
        {
            try
            {
                string path = Utilities.GetSystemDefaultWebBrowser();
                if (!string.IsNullOrWhiteSpace(path) && File.Exists(path))
                {
                    this.label2.Text = CSM.Get().GetApplicationName(path);
                    this.pictureBox2.Image = Utilities.GetAppIcon(path, 0x10);
                }
                else
                {
                    this.label2.Text = "Unknown";
                    this.pictureBox2.Image = SystemIcons.Application.ToBitmap();
                }
                string iconPath = "";
                if (File.Exists(iconPath))
                {
                    this.pictureBox1.Image = Utilities.GetAppIcon(iconPath, 0x10);
                }
                else
                {
                    this.pictureBox1.Image = SystemIcons.Shield.ToBitmap();
                }
                // The form is centred horizontally on the cursor. It opens below the cursor if it
                // fits above the working area's bottom, otherwise above it. For example, with a
                // bottom of 1040 and a height of 106, a cursor Y of 900 gives Top 900, and a
                // cursor Y of 960 gives Top 854.
                Rectangle workingArea = Screen.GetWorkingArea(Cursor.Position);
                Point position = Cursor.Position;
                base.Left = position.X - (base.Width / 2);
                position = Cursor.Position;
                if ((position.Y + base.Height) < workingArea.Bottom)
                {
                    position = Cursor.Position;
                    base.Top = position.Y;
                }
                else
                {
                    position = Cursor.Position;
                    base.Top = position.Y - base.Height;
                }
                // These clamps run after the placement so that the form stays inside the working
                // area of the monitor under the cursor, even at screen edges.
                if (base.Left < workingArea.Left)
                {
                    base.Left = workingArea.Left;
                }
                if ((base.Left + base.Width) > workingArea.Right)
                {
                    base.Left = workingArea.Right - base.Width;
                }
                if (base.Top < workingArea.Top)
                {
                    base.Top = workingArea.Top;
                }
                if ((base.Top + base.Height) > workingArea.Bottom)
                {
                    base.Top = workingArea.Bottom - base.Height;
                }
            }
            catch (Exception exception2)
            {
                DeveloperLog.LogError(exception2.Message + " " + exception2.StackTrace);
                this.label2.Text = "Unknown";
                this.pictureBox2.Image = SystemIcons.Application.ToBitmap();
            }
        }

        /// <summary>
        /// The close button and Escape (through CancelButton) clear allows but leave runinsandbox
        /// as it was, unlike Deny, which sets it to true.
        /// </summary>
        private void btnClose_Click(object c, EventArgs e)
        {
            this.Visible = false;
            this.allows = false;
            base.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void frmWelcome_Click(object sender, EventArgs e)
        {
            this.Deny();
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(MicroPrompt));
            btnClose = new Button();
            this.lbOpenWith = new Label();
            this.label1 = new Label();
            this.pictureBox1 = new PictureBox();
            this.label2 = new Label();
            this.pictureBox2 = new PictureBox();
            this.panel1 = new Panel();
            this.panel2 = new Panel();
            ((ISupportInitialize) this.pictureBox1).BeginInit();
            ((ISupportInitialize) this.pictureBox2).BeginInit();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            base.SuspendLayout();
            btnClose.BackColor = Color.Transparent;
            btnClose.BackgroundImage = Resources.closelight;
            btnClose.BackgroundImageLayout = ImageLayout.Center;
            btnClose.DialogResult = DialogResult.Cancel;
            btnClose.FlatAppearance.BorderSize = 0;
            btnClose.FlatAppearance.MouseDownBackColor = Color.Transparent;
            btnClose.FlatAppearance.MouseOverBackColor = Color.Transparent;
            btnClose.FlatStyle = FlatStyle.Flat;
            btnClose.Font = new Font("Microsoft Sans Serif", 7.8f, FontStyle.Bold, GraphicsUnit.Point, 0);
            btnClose.Location = new Point(0x85, 3);
            btnClose.Name = "btnClose";
            btnClose.Size = new Size(20, 20);
            btnClose.TabIndex = 2;
            btnClose.UseVisualStyleBackColor = false;
            btnClose.Click += new EventHandler(this.btnClose_Click);
            btnClose.MouseEnter += new EventHandler(this.btnClose_MouseEnter);
            btnClose.MouseLeave += new EventHandler(this.btnClose_MouseLeave);
            this.lbOpenWith.AutoSize = true;
            this.lbOpenWith.BackColor = Color.Transparent;
            this.lbOpenWith.Font = new Font("Impact", 11.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lbOpenWith.ForeColor = Color.White;
            this.lbOpenWith.Location = new Point(10, 3);
            this.lbOpenWith.Margin = new Padding(0);
            this.lbOpenWith.Name = "lbOpenWith";
            this.lbOpenWith.Size = new Size(0x51, 20);
            this.lbOpenWith.TabIndex = 3;
            this.lbOpenWith.Text = "Microprompt";
            this.lbOpenWith.TextAlign = ContentAlignment.MiddleCenter;
            this.label1.AutoSize = true;
            this.label1.BackColor = Color.Transparent;
            this.label1.ForeColor = Color.White;
            this.label1.Location = new Point(0x1a, 6);
            this.label1.Name = "label1";
            this.label1.Size = new Size(0x6b, 13);
            this.label1.TabIndex = 4;
            this.label1.Text = "Allow for Everyone?";
            this.label1.Click += new EventHandler(this.frmWelcome_Click);
            this.pictureBox1.BackColor = Color.Transparent;
            this.pictureBox1.Location = new Point(5, 5);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(0x10, 0x10);
            this.pictureBox1.TabIndex = 5;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Click += new EventHandler(this.pictureBox1_Click);
            this.label2.AutoSize = true;
            this.label2.BackColor = Color.Transparent;
            this.label2.ForeColor = Color.White;
            this.label2.Location = new Point(0x1a, 6);
            this.label2.Name = "label2";
            this.label2.Size = new Size(45, 13);
            this.label2.TabIndex = 6;
            this.label2.Text = "label2";
            this.label2.Click += new EventHandler(this.lbProgramName_Click);
            this.pictureBox2.BackColor = Color.Transparent;
            this.pictureBox2.Location = new Point(5, 5);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new Size(0x10, 0x10);
            this.pictureBox2.TabIndex = 7;
            this.pictureBox2.TabStop = false;
            this.pictureBox2.Click += new EventHandler(this.lbProgramName_Click);
            this.panel1.BackColor = Color.FromArgb(0x2d, 0x37, 80);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.pictureBox1);
            this.panel1.Location = new Point(10, 0x23);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(0x88, 0x1a);
            this.panel1.TabIndex = 8;
            this.panel1.Click += new EventHandler(this.panel1_Click);
            this.panel1.MouseEnter += new EventHandler(this.panel1_MouseEnter);
            this.panel1.MouseLeave += new EventHandler(this.panel1_MouseLeave);
            this.panel2.BackColor = Color.FromArgb(0x2d, 0x37, 80);
            this.panel2.Controls.Add(this.label2);
            this.panel2.Controls.Add(this.pictureBox2);
            this.panel2.Location = new Point(10, 0x46);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(0x88, 0x1a);
            this.panel2.TabIndex = 9;
            this.panel2.Click += new EventHandler(this.panel2_Click);
            this.panel2.MouseEnter += new EventHandler(this.panel2_MouseEnter);
            this.panel2.MouseLeave += new EventHandler(this.panel2_MouseLeave);
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(0x1b, 0x1c, 0x21);
            base.CancelButton = btnClose;
            base.ClientSize = new Size(0x9c, 0x6a);
            base.Controls.Add(btnClose);
            base.Controls.Add(this.panel2);
            base.Controls.Add(this.panel1);
            base.Controls.Add(this.lbOpenWith);
            this.DoubleBuffered = true;
            base.FormBorderStyle = FormBorderStyle.None;
            base.Icon = (Icon) resources.GetObject("$this.Icon");
            this.Name = "frmWelcome";
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "LandeRen";
            base.TopMost = true;
            base.Load += new EventHandler(this.frmWelcome_Load);
            this.Paint += new PaintEventHandler(this.frmConsent_Paint);
            ((ISupportInitialize) this.pictureBox1).EndInit();
            ((ISupportInitialize) this.pictureBox2).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        private void lbProgramName_Click(object c, EventArgs e)
        {
            this.Allow();
        }

        private void btnClose_MouseEnter(object c, EventArgs e)
        {
            if (LocalSettings._DarkMode)
            {
                this.btnClose.BackgroundImage = Properties.Resources.closegrey;
            }
            else
            {
                this.btnClose.BackgroundImage = Resources.closedark;
            }
        }

        private void btnClose_MouseLeave(object c, EventArgs e)
        {
            if (LocalSettings._DarkMode)
            {
                this.btnClose.BackgroundImage = Resources.closelight;
            }
            else
            {
                this.btnClose.BackgroundImage = Properties.Resources.closegrey;
            }
        }

        private void panel1_Click(object c, EventArgs e)
        {
            this.Deny();
        }

        private void panel1_MouseEnter(object c, EventArgs e)
        {
            this.panel1.BackColor = Colors.MediumGreyColor;
        }

        /// <summary>
        /// MouseLeave also fires when the pointer moves onto the panel's own label or icon. The
        /// bounds check keeps the hover colour until the pointer really leaves the panel.
        /// </summary>
        private void panel1_MouseLeave(object c, EventArgs e)
        {
            Rectangle clientRectangle = this.panel1.ClientRectangle;
            if (!clientRectangle.Contains(this.panel1.PointToClient(Control.MousePosition)))
            {
                this.panel1.BackColor = Colors.ButtonColor;
            }
        }

        private void panel2_Click(object c, EventArgs e)
        {
            this.Allow();
        }

        private void panel2_MouseEnter(object c, EventArgs e)
        {
            this.panel2.BackColor = Colors.MediumGreyColor;
        }

        private void panel2_MouseLeave(object c, EventArgs e)
        {
            Rectangle clientRectangle = this.panel2.ClientRectangle;
            if (!clientRectangle.Contains(this.panel2.PointToClient(Control.MousePosition)))
            {
                this.panel2.BackColor = Colors.ButtonColor;
            }
        }

        private void pictureBox1_Click(object c, EventArgs e)
        {
            this.Deny();
        }

        /// <summary>
        /// Visible is cleared before Close so the prompt disappears at once. The flags are set
        /// before Close so that they are in place once the form has closed.
        /// </summary>
        private void Deny()
        {
            this.Visible = false;
            this.allows = false;
            this.runinsandbox = true;
            base.Close();
        }

        private void Allow()
        {
            this.Visible = false;
            this.allows = true;
            base.Close();
        }

        /// <summary>
        /// The rectangle is one pixel smaller than the client area because DrawRectangle covers
        /// width plus one pixels, and the full size would clip the right and bottom border lines.
        /// </summary>
        private void frmConsent_Paint(object sender, PaintEventArgs e)
        {
            using (Pen pen = new Pen(Colors.ControlBorderColor, 1f))
            {
                Rectangle rect = new Rectangle(0, 0, base.ClientSize.Width - 1, base.ClientSize.Height - 1);
                e.Graphics.DrawRectangle(pen, rect);
            }
        }

        /// <summary>
        /// Runs only when a resource manager is available after SetCulture. Otherwise, or on any
        /// exception, which is logged, the designer texts stay.
        /// </summary>
        private void SetText()
        {
            try
            {
                CurrentData.SetCulture();
                if (CurrentData.RM != null)
                {
                    this.Text = "LandeRen" + " - " + CurrentData.RM.GetString("Micro Prompt");
                    this.lbOpenWith.Text = CurrentData.RM.GetString("OPEN_PROGRAM_WITH");
                }
            }
            catch (Exception exception)
            {
                DeveloperLog.LogError("Set label text failed: " + exception.Message + " " + exception.StackTrace);
            }
        }
    }
}
