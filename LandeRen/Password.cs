/*
 * A borderless, always-on-top password prompt that checks typed text against a stored secret and
 * reports the result through DialogResult. The constructor builds the controls, applies localized
 * text and records which caller opened the prompt; Load then adapts the layout to that caller.
 * When the caller is "managementconsole", the expected value is the registration code rather than
 * the saved password. A wrong entry shakes the form and shows a message, while a correct one
 * closes it with OK, after which SavePassword tells the caller whether the user asked to keep the
 * password. Load sets LocalSettings._DisableMainOnTop and FormClosed clears it, so the flag stays
 * raised only while this prompt is open.
 */
namespace CyberLock
{
    using CyberLock.Properties;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Threading;
    using System.Windows.Forms;

    internal class Password : Form
    {
        /// <summary>
        /// Used in the shown code only to open a settings page from the management-console path in
        /// Load.
        /// </summary>
        internal Main _Main;
        /// <summary>
        /// Height the form returns to before an error or hint message is shown; Load sets it and
        /// the click handlers reuse it.
        /// </summary>
        private int _baseHeight;
        /// <summary>
        /// Caller tag passed to the constructor; it selects both the expected secret and the
        /// message layout.
        /// </summary>
        private string _lastForm;
        /// <summary>
        /// Set only on a correct entry with the checkbox ticked, and read afterwards through
        /// SavePassword.
        /// </summary>
        private bool _savePassword;
        private IContainer components;
        internal CheckBox cbSavePassword;
        internal Button btnCancel;
        internal Label lbIncorrectPassword;
        internal Button btnHint;
        internal Label lbHeader;
        internal TextBox txtPassword;
        internal Button btnOK;

        internal Password(string _LastForm)
        {
            // Finds the main window by name among the open forms and casts it to Main.
            this._Main = (Main) Application.OpenForms[df.cfj("", 3)];
            // ApplyLanguage must come after this call, because it writes to controls that are
            // created here.
            this.InitializeComponent();
            this.ApplyLanguage();
            this._lastForm = _LastForm;
        }

        private void Password_FormClosed(object c, FormClosedEventArgs e)
        {
            LocalSettings._DisableMainOnTop = false;
        }

        private void Password_Load(object c, EventArgs e)
        {
            LocalSettings._DisableMainOnTop = true;
            // Room for one two-line message; for example, a 127-pixel form with a 17-pixel label
            // gives 161.
            this._baseHeight = this.Height + this.lbIncorrectPassword.Height * 2;
            if (this._lastForm.Equals("managementconsole"))
            {
                // This branch runs only when no registration code has been stored yet.
                if (string.IsNullOrEmpty(LocalSettings._RegCode))
                {
                    if (CurrentData.UsingProductKey(LocalSettings._Email))
                    {
                        // Stores the code and persists it, so later opens skip this branch.
                        LocalSettings._RegCode = df.cfj("", 0);
                        VSSettings.SetStringItem("RegCode", LocalSettings._RegCode);
                    }
                    else if (LocalSettings._CyberLockPro)
                    {
                        // Yes opens settings page 15 on the main form and No closes the prompt;
                        // other users get neither question.
                        if (MessageBox.Show(CurrentData.RM.GetString(df.cfj("", 4))
                            + Environment.NewLine + Environment.NewLine + CurrentData.RM.GetString(df.cfj("", 4)), CurrentData.RM.GetString(df.cfj("", 3)), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
                        {
                            this._Main.OpenSettings(15);
                        }
                        else
                        {
                            this.Close();
                        }
                    }
                }
                // The save checkbox is offered only while no password is stored.
                this.cbSavePassword.Visible = true;
                if (!string.IsNullOrEmpty(LocalSettings._Password))
                {
                    this.cbSavePassword.Visible = false;
                }
                this.lbHeader.Text = CurrentData.RM.GetString(df.cfj("", 5));
                // With the hint button hidden, OK is centred horizontally on its own.
                this.btnOK.Location = new Point(this.ClientSize.Width / 2 - this.btnOK.Width / 2, this.btnOK.Top);
                this.btnHint.Visible = false;
                // Grows the form by one label height, then sets the base one label height above
                // that; for example, 127 becomes 144 with a base of 161.
                this.Height += this.lbIncorrectPassword.Height;
                this._baseHeight = this.Height + this.lbIncorrectPassword.Height;
            }
            this.lbHeader.Left = (this.Width - this.lbHeader.Width) / 2;
            // Designer colours are the dark theme, so only the light theme needs to override them.
            if (!LocalSettings._DarkMode)
            {
                this.BackColor = Colors.SmallPanelColor;
                this.btnCancel.BackgroundImage = Resources.closegrey;
                this.cbSavePassword.ForeColor = Colors.LabelColor;
                this.lbHeader.ForeColor = Colors.LabelColor;
                this.lbIncorrectPassword.ForeColor = Colors.LabelColor;
                this.txtPassword.BackColor = Colors.SmallPanelColor;
                this.txtPassword.ForeColor = Colors.LabelColor;
            }
        }

        private void Password_Shown(object c, EventArgs e)
        {
            this.Activate();
        }

        private void btnOK_Click(object c, EventArgs e)
        {
            // The management console checks the registration code; every other caller checks the
            // saved password.
            string result = LocalSettings._Password;
            if (this._lastForm.Equals("managementconsole"))
            {
                result = LocalSettings._RegCode;
            }
            // string.Equals is an ordinal, case-sensitive comparison, so the entry must match
            // exactly.
            if (this.txtPassword.Text.Equals(result))
            {
                if (this.cbSavePassword.Checked)
                {
                    this._savePassword = true;
                }
                this.DialogResult = DialogResult.OK;
                this.Close();
                return;
            }
            // The shake runs before the resize, so the form moves at its old size.
            this.ShakeForm();
            this.Height = this._baseHeight;
            this.lbIncorrectPassword.Text = CurrentData.RM.GetString(df.cfj("", 1));
            // Centres the message two label heights above the bottom edge of the resized form.
            this.lbIncorrectPassword.Location = new Point(this.ClientSize.Width / 2 - this.lbIncorrectPassword.Width / 2, this.Height - this.lbIncorrectPassword.Height * 2);
            // For these two callers the message sits below the checkbox, and the form grows by two
            // more label heights to fit it.
            if (this._lastForm.Equals(df.cfj("", 4)) | this._lastForm.Equals(df.cfj("", 1)))
            {
                this.lbIncorrectPassword.Location = new Point(this.ClientSize.Width / 2 - this.lbIncorrectPassword.Width / 2, this.cbSavePassword.Top + this.cbSavePassword.Height + this.cbSavePassword.Height);
                this.Height = this._baseHeight + this.lbIncorrectPassword.Height * 2;
            }
            this.lbIncorrectPassword.Visible = true;
            // Forces a repaint so the painted border follows the new height.
            this.Refresh();
            this.txtPassword.Focus();
        }

        /// <summary>
        /// Reuses the error label to show the stored hint, placed where an error message would
        /// appear.
        /// </summary>
        private void btnHint_Click(object c, EventArgs e)
        {
            this.Height = this._baseHeight;
            this.lbIncorrectPassword.Text = LocalSettings._Hint;
            this.lbIncorrectPassword.Location = new Point(this.ClientSize.Width / 2 - this.lbIncorrectPassword.Width / 2, this.Height - this.lbIncorrectPassword.Height * 2);
            this.lbIncorrectPassword.Show();
            this.Refresh();
            this.txtPassword.Focus();
        }

        private void btnCancel_Click(object c, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Meaningful after the dialog has closed with OK; otherwise it stays false.
        /// </summary>
        internal bool SavePassword()
        {
            return this._savePassword;
        }

        /// <summary>
        /// Moves the window left and right by 20, 10 and then 5 pixels, pausing 33 ms each time.
        /// This blocks the UI thread for about 198 ms and then restores the saved Left.
        /// </summary>
        private void ShakeForm()
        {
            int num = this.Left;
            this.Left -= 20;
            Thread.Sleep(33);
            this.Left += 20;
            Thread.Sleep(33);
            this.Left -= 10;
            Thread.Sleep(33);
            this.Left += 10;
            Thread.Sleep(33);
            this.Left -= 5;
            Thread.Sleep(33);
            this.Left += 5;
            Thread.Sleep(33);
            this.Left = num;
        }

        /// <summary>
        /// Any failure is logged rather than thrown, and the designer text then remains.
        /// </summary>
        private void ApplyLanguage()
        {
            try
            {
                CurrentData.SetCulture();
                if (CurrentData.RM != null)
                {
                    this.cbSavePassword.Text = CurrentData.RM.GetString(df.cfj("", 0));
                    this.lbIncorrectPassword.Text = CurrentData.RM.GetString(df.cfj("", 7));
                    this.btnHint.Text = CurrentData.RM.GetString(df.cfj("", 0));
                    this.lbHeader.Text = CurrentData.RM.GetString(df.cfj("", 8));
                    this.btnOK.Text = CurrentData.RM.GetString(df.cfj("", 1));
                    this.Text = CurrentData.RM.GetString(df.cfj("", 7));
                }
            }
            catch (Exception ex)
            {
                DeveloperLog.LogError(df.cfj("", 2) + ex.Message
                    + df.cfj("", 7) + ex.StackTrace);
            }
        }

        /// <summary>
        /// With no window border, this paints a 1-pixel frame around the form and another around
        /// the borderless text box. Subtracting 1 keeps the right and bottom edges inside the
        /// client area.
        /// </summary>
        private void Password_Paint(object c, PaintEventArgs e)
        {
            Pen pen = new Pen(Colors.ControlBorderColor, 1f);
            try
            {
                e.Graphics.DrawRectangle(pen, new Rectangle(0, 0, this.ClientSize.Width - 1, this.ClientSize.Height - 1));
            }
            finally
            {
                if (pen != null)
                {
                    pen.Dispose();
                }
            }
            Pen pen2 = new Pen(Colors.ControlBorderColor, 1f);
            try
            {
                e.Graphics.DrawRectangle(pen2,
                    new Rectangle(this.txtPassword.Location.X - 1, this.txtPassword.Location.Y - 1, this.txtPassword.Width + 1,
                        this.txtPassword.Height + 1));
            }
            finally
            {
                if (pen2 != null)
                {
                    pen2.Dispose();
                }
            }
        }

        /// <summary>
        /// Hover image; MouseLeave restores each theme's resting image, closelight in dark mode and
        /// closegrey in light mode.
        /// </summary>
        private void btnCancel_MouseEnter(object c, EventArgs e)
        {
            if (LocalSettings._DarkMode)
            {
                this.btnCancel.BackgroundImage = Resources.closegrey;
            }
            else
            {
                this.btnCancel.BackgroundImage = Resources.closedark;
            }
        }

        private void btnCancel_MouseLeave(object c, EventArgs e)
        {
            if (LocalSettings._DarkMode)
            {
                this.btnCancel.BackgroundImage = Resources.closelight;
            }
            else
            {
                this.btnCancel.BackgroundImage = Resources.closegrey;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the dark-theme layout. AcceptButton makes Enter run the OK check, and TopMost
        /// with no control box leaves Cancel as the only visible way to close the prompt.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager manager = new ComponentResourceManager(typeof(Password));
            this.cbSavePassword = new CheckBox();
            this.btnCancel = new Button();
            this.lbIncorrectPassword = new Label();
            this.btnHint = new Button();
            this.lbHeader = new Label();
            this.txtPassword = new TextBox();
            this.btnOK = new Button();
            this.SuspendLayout();
            this.cbSavePassword.AutoSize = true;
            this.cbSavePassword.BackColor = Color.Transparent;
            this.cbSavePassword.Font = new Font(df.cfj("", 1), 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.cbSavePassword.ForeColor = Color.White;
            this.cbSavePassword.Location = new Point(89, 119);
            this.cbSavePassword.Name = df.cfj("", 6);
            this.cbSavePassword.Size = new Size(114, 21);
            this.cbSavePassword.TabIndex = 0x6f;
            this.cbSavePassword.Text = df.cfj("", 0);
            this.cbSavePassword.UseVisualStyleBackColor = false;
            this.cbSavePassword.Visible = false;
            this.btnCancel.BackColor = Color.Transparent;
            this.btnCancel.BackgroundImage = Resources.closelight;
            this.btnCancel.BackgroundImageLayout = ImageLayout.Center;
            this.btnCancel.FlatAppearance.BorderSize = 0;
            this.btnCancel.FlatAppearance.MouseDownBackColor = Color.Transparent;
            this.btnCancel.FlatAppearance.MouseOverBackColor = Color.Transparent;
            this.btnCancel.FlatStyle = FlatStyle.Flat;
            this.btnCancel.Font = new Font(df.cfj("", 8), 7.8f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.btnCancel.Location = new Point(261, 1);
            this.btnCancel.Name = df.cfj("", 4);
            this.btnCancel.Size = new Size(20, 20);
            this.btnCancel.TabIndex = 110;
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            this.btnCancel.MouseEnter += new EventHandler(this.btnCancel_MouseEnter);
            this.btnCancel.MouseLeave += new EventHandler(this.btnCancel_MouseLeave);
            this.lbIncorrectPassword.AutoSize = true;
            this.lbIncorrectPassword.BackColor = Color.Transparent;
            this.lbIncorrectPassword.Font = new Font(df.cfj("", 7), 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lbIncorrectPassword.ForeColor = Color.White;
            this.lbIncorrectPassword.Location = new Point(80, 119);
            this.lbIncorrectPassword.Name = df.cfj("", 2);
            this.lbIncorrectPassword.Size = new Size(123, 17);
            this.lbIncorrectPassword.TabIndex = 0x6d;
            this.lbIncorrectPassword.Text = df.cfj("", 1);
            this.lbIncorrectPassword.TextAlign = ContentAlignment.TopCenter;
            this.lbIncorrectPassword.Visible = false;
            this.btnHint.BackColor = Color.FromArgb(0x2d, 0x37, 80);
            this.btnHint.FlatAppearance.BorderColor = Color.FromArgb(0x2d, 0x37, 80);
            this.btnHint.FlatAppearance.BorderSize = 0;
            this.btnHint.FlatAppearance.MouseDownBackColor = Color.FromArgb(0x45, 80, 110);
            this.btnHint.FlatAppearance.MouseOverBackColor = Color.FromArgb(0x45, 80, 110);
            this.btnHint.FlatStyle = FlatStyle.Flat;
            this.btnHint.Font = new Font(df.cfj("", 3), 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.btnHint.ForeColor = Color.White;
            this.btnHint.Location = new Point(152, 87);
            this.btnHint.Name = df.cfj("", 5);
            this.btnHint.Size = new Size(0x4b, 0x19);
            this.btnHint.TabIndex = 0x6b;
            this.btnHint.TabStop = false;
            this.btnHint.Text = df.cfj("", 7);
            this.btnHint.UseVisualStyleBackColor = false;
            this.btnHint.Click += new EventHandler(this.btnHint_Click);
            this.lbHeader.AutoSize = true;
            this.lbHeader.BackColor = Color.Transparent;
            this.lbHeader.Font = new Font(df.cfj("", 5), 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lbHeader.ForeColor = Color.White;
            this.lbHeader.Location = new Point(40, 20);
            this.lbHeader.Name = df.cfj("", 2);
            this.lbHeader.Size = new Size(0xcb, 0x11);
            this.lbHeader.TabIndex = 0x6c;
            this.lbHeader.Text = df.cfj("", 6);
            this.lbHeader.TextAlign = ContentAlignment.TopCenter;
            this.txtPassword.BackColor = Color.FromArgb(0x20, 0x22, 0x2e);
            this.txtPassword.BorderStyle = BorderStyle.None;
            this.txtPassword.Font = new Font(df.cfj("", 7), 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.txtPassword.ForeColor = Color.White;
            this.txtPassword.Location = new Point(0x5c, 0x33);
            this.txtPassword.Name = df.cfj("", 4);
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Size = new Size(100, 18);
            this.txtPassword.TabIndex = 0x69;
            this.btnOK.BackColor = Color.FromArgb(0x2d, 0x37, 80);
            this.btnOK.FlatAppearance.BorderColor = Color.FromArgb(0x2d, 0x37, 80);
            this.btnOK.FlatAppearance.BorderSize = 0;
            this.btnOK.FlatAppearance.MouseDownBackColor = Color.FromArgb(0x45, 80, 110);
            this.btnOK.FlatAppearance.MouseOverBackColor = Color.FromArgb(0x45, 80, 110);
            this.btnOK.FlatStyle = FlatStyle.Flat;
            this.btnOK.Font = new Font(df.cfj("", 2), 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.btnOK.ForeColor = Color.White;
            this.btnOK.Location = new Point(58, 87);
            this.btnOK.Name = df.cfj("", 1);
            this.btnOK.Size = new Size(0x4b, 0x19);
            this.btnOK.TabIndex = 0x6a;
            this.btnOK.Text = df.cfj("", 4);
            this.btnOK.UseVisualStyleBackColor = false;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new SizeF(96f, 96f);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackColor = Color.FromArgb(0x20, 0x22, 0x2e);
            this.ClientSize = new Size(0x11c, 0x7f);
            this.ControlBox = false;
            this.Controls.Add(this.cbSavePassword);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.lbIncorrectPassword);
            this.Controls.Add(this.btnHint);
            this.Controls.Add(this.lbHeader);
            this.Controls.Add(this.txtPassword);
            this.Controls.Add(this.btnOK);
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.None;
            this.Icon = (Icon) manager.GetObject("$this.Icon");
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = df.cfj("", 0);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = df.cfj("", 1);
            this.TopMost = true;
            this.FormClosed += new FormClosedEventHandler(this.Password_FormClosed);
            this.Load += new EventHandler(this.Password_Load);
            this.Shown += new EventHandler(this.Password_Shown);
            this.Paint += new PaintEventHandler(this.Password_Paint);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
