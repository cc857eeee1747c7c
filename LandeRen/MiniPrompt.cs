/*
 * Shows a small borderless, always-on-top notification in the bottom-right corner of the screen,
 * displaying the message passed to the constructor. Load picks a font size from the screen DPI and
 * applies the light theme when dark mode is off. For certain messages it also shows a seconds
 * label and a close button, and it starts a one-second countdown that closes the form at zero.
 * Hovering anywhere over the form resets the countdown. A click closes the form unless the message
 * is one of the update messages. LocalSettings._DisableMainOnTop stays true from Load until
 * FormClosed.
 */
using System;


using System.ComponentModel;

using System.Drawing;

using System.Threading;

using System.Windows.Forms;

using CyberLock.Properties;


namespace CyberLock
{
	internal class MiniPrompt : Form
	{
		/// <summary>
		/// MiniPromptMessage is assigned after InitializeFormData, so the placeholder text set
		/// there is replaced when Load copies MiniPromptMessage into lbMessage.
		/// </summary>
		internal MiniPrompt(string _MiniPromptMessage)
		{
			this._Main = (Main)Application.OpenForms[df.cfj(".", 8)];
			this.UserPromptTime = LocalSettings._UserPromptDisplayTime;
			this.InitializeComponent();
			this.InitializeFormData();
			this.MiniPromptMessage = _MiniPromptMessage;
		}

		private void MiniPrompt_Load(object sender, EventArgs e)
		{
			Rectangle workingArea = default(Rectangle);
			int num = default(int), num2 = default(int);
			try
			{
				LocalSettings._DisableMainOnTop = true;
				// The client size is fixed at 306x70 with AutoScaleMode None, so higher scaling
				// gets a smaller point size. For example, 1.5 gives 10pt, 1.25 gives 12pt and 1.0
				// gives 14pt.
				if (LocalSettings._ScreenDPI >= 1.5)
				{
					this.lbMessage.Font = new Font(df.cfj("𝻣", 7), 10f);
				}
				else if (LocalSettings._ScreenDPI >= 1.25)
				{
					this.lbMessage.Font = new Font(df.cfj("𝻣", 7), 12f);
				}
				else if (LocalSettings._ScreenDPI < 1.25)
				{
					this.lbMessage.Font = new Font(df.cfj("𝻠", 4), 14f);
				}
				// The designer defaults are the dark colours (32,34,46), so only light mode needs
				// these overrides.
				if (!LocalSettings._DarkMode)
				{
					this.BackColor = Colors.SmallPanelColor;
					this.lbAutoCloseMiniPrompt.ForeColor = Colors.RedTextColor;
					this.btnXminiform.BackgroundImage = CyberLock.Properties.Resources.closedark;
					this.lbMessage.BackColor = Colors.SmallPanelColor;
					this.lbMessage.ForeColor = Colors.LabelColor;
				}
				// The designer hides the seconds label and the close button, so only messages that
				// auto-close show them.
				if (this.IsAutoClosingMiniPrompt())
				{
					this.UserPromptTime = LocalSettings._UserPromptDisplayTime;
					this.btnXminiform.Visible = true;
					this.lbAutoCloseMiniPrompt.Visible = true;
				}
				if (this.MiniPromptMessage.Equals(CurrentData.RM.GetString(df.cfj("", 0))) || this.MiniPromptMessage.Equals(CurrentData.RM.GetString(df.cfj("", 0))))
				{
					this.UserPromptTime = 10;
				}
				this.lbAutoCloseMiniPrompt.Text = this.UserPromptTime.ToString();
				this.lbMessage.Text = this.MiniPromptMessage;
				// Only width and height are used. For example, a 1920x1040 working area and a
				// 306x70 form give a location of (1614, 970).
				workingArea = Screen.GetWorkingArea(new Point(0, 0));
				num = workingArea.Width - base.Width;
				num2 = workingArea.Height - base.Height;
				base.Location = new Point(num, num2);
				FormSlideEffect.animateWin(this, true, false);
				// Without the countdown setting the timer never starts, and the prompt stays until
				// it is clicked.
				if (LocalSettings._EnableCountdownTimer)
				{
					this.CountdownTimer.Start();
				}
			}
			catch (Exception ex)
			{
				bool flag2 = false;
				while (!flag2)
				{
					DeveloperLog.LogError(df.cfj("𝻉", 8) + ex.Message + df.cfj("𝻊", 3) + ex.StackTrace);
					flag2 = true;
				}
			}
		}

		private void MiniPrompt_FormClosed(object sender, FormClosedEventArgs e)
		{
			LocalSettings._DisableMainOnTop = false;
		}

		/// <summary>
		/// When the shown text equals one specific resource string and the close came from a click
		/// on the body, the form closes first and then Main opens settings page 13. The close
		/// button never sets MouseDownClick, so it only closes.
		/// </summary>
		private void CloseMiniPrompt()
		{
			try
			{
				if (this.lbMessage.Text.Equals(CurrentData.RM.GetString(df.cfj("𝻋", 6))))
				{
					base.Close();
					if (this.MouseDownClick)
					{
						this._Main.OpenSettings(13);
					}
				}
				else
				{
					base.Close();
				}
			}
			catch (Exception ex)
			{
				bool flag2 = false;
				while (!flag2)
				{
					DeveloperLog.LogError(df.cfj("𝻉", 8) + ex.Message + df.cfj("𝻌", 2) + ex.StackTrace);
					flag2 = true;
				}
			}
		}

		/// <summary>
		/// Update messages return before any change, so they never count down. Hovering resets to
		/// the full display time, so the prompt stays open while the pointer is over it. With a
		/// display time of 5 and no hovering, the seconds go 4, 3, 2, 1, 0 and the form closes on
		/// the fifth tick. A start value of zero or less decrements past zero and never matches the
		/// check.
		/// </summary>
		private void CountdownTimer_Tick(object sender, EventArgs e)
		{
			if (this.IsUpdateMiniPrompt())
			{
				return;
			}
			if (this.MouseInside)
			{
				this.UserPromptTime = LocalSettings._UserPromptDisplayTime;
			}
			else
			{
				this.UserPromptTime--;
			}
			if (base.InvokeRequired)
			{
				base.BeginInvoke(new MiniPrompt.UpdateUserPromptFormDelegate(this.UpdateMiniPromptForm));
			}
			else
			{
				this.UpdateMiniPromptForm();
			}
			if (this.UserPromptTime == 0)
			{
				if (base.InvokeRequired)
				{
					base.BeginInvoke(new MiniPrompt.CloseFormDelegate(this.CloseMiniPrompt));
					return;
				}
				// On the UI thread this closes directly instead of going through CloseMiniPrompt,
				// so a countdown close never opens settings.
				base.Close();
			}
		}

		/// <summary>
		/// Returns true when the message equals any of six localized resource strings.
		/// </summary>
		private bool IsAutoClosingMiniPrompt()
		{
			return this.MiniPromptMessage.Equals(CurrentData.RM.GetString(df.cfj("𝻍", 7))) || this.MiniPromptMessage.Equals(CurrentData.RM.GetString(df.cfj("𝻊", 3))) || this.MiniPromptMessage.Equals(CurrentData.RM.GetString(df.cfj("𝻠", 0))) || this.MiniPromptMessage.Equals(CurrentData.RM.GetString(df.cfj("𝻌", 0))) || this.MiniPromptMessage.Equals(CurrentData.RM.GetString(df.cfj("𝻏", 1))) || this.MiniPromptMessage.Equals(CurrentData.RM.GetString(df.cfj("𝻍", 2)));
		}

		/// <summary>
		/// Returns true for four localized messages. The timer and body clicks ignore these
		/// messages.
		/// </summary>
		private bool IsUpdateMiniPrompt()
		{
			return this.MiniPromptMessage.Equals(CurrentData.RM.GetString(df.cfj("𝻋", 7))) || this.MiniPromptMessage.Equals(CurrentData.RM.GetString(df.cfj("𝻏", 2))) || this.MiniPromptMessage.Equals(CurrentData.RM.GetString(df.cfj("𝻍", 4))) || this.MiniPromptMessage.Equals(CurrentData.RM.GetString(df.cfj("𝻍", 6)));
		}

		private void UpdateMiniPromptForm()
		{
			bool flag = false;
			while (!flag)
			{

				this.lbAutoCloseMiniPrompt.Text = this.UserPromptTime.ToString();
				flag = true;
			}
		}

		private void MiniPrompt_MouseEnter(object sender, EventArgs e)
		{
			this.MouseInside = true;
		}

		/// <summary>
		/// MouseLeave also fires when the pointer moves from the form onto a child control, so
		/// MouseInside is cleared only when the cursor is really outside the client area. The other
		/// child handlers repeat this check.
		/// </summary>
		private void MiniPrompt_MouseLeave(object sender, EventArgs e)
		{
			bool flag = false;
			while (!flag)
			{
				if (!base.ClientRectangle.Contains(base.PointToClient(Control.MousePosition)))
				{
					this.MouseInside = false;
				}
				flag = true;
			}
		}

		private void pbShield_MouseEnter(object sender, EventArgs e)
		{
			this.MouseInside = true;
		}

		private void pbShield_MouseLeave(object sender, EventArgs e)
		{
			bool flag = false;
			while (!flag)
			{
				if (!base.ClientRectangle.Contains(base.PointToClient(Control.MousePosition)))
				{
					this.MouseInside = false;
				}
				flag = true;
			}
		}

		private void lbMessage_MouseEnter(object sender, EventArgs e)
		{
			this.MouseInside = true;
		}

		private void lbMessage_MouseLeave(object sender, EventArgs e)
		{
			bool flag = false;
			while (!flag)
			{
				if (!base.ClientRectangle.Contains(base.PointToClient(Control.MousePosition)))
				{
					this.MouseInside = false;
				}
				flag = true;
			}
		}

		private void lbAutoCloseMiniPrompt_MouseEnter(object sender, EventArgs e)
		{
			this.MouseInside = true;
		}

		private void lbAutoCloseMiniPrompt_MouseLeave(object sender, EventArgs e)
		{
			bool flag = false;
			while (!flag)
			{
				if (!base.ClientRectangle.Contains(base.PointToClient(Control.MousePosition)))
				{
					this.MouseInside = false;
				}
				flag = true;
			}
		}

		/// <summary>
		/// Swaps the close icon for a hover variant that matches the theme. MouseLeave restores the
		/// normal icon.
		/// </summary>
		private void btnXMiniForm_MouseEnter(object sender, EventArgs e)
		{
			this.MouseInside = true;
			bool flag = false;
			while (!flag)
			{
				if (LocalSettings._DarkMode)
				{
					this.btnXminiform.BackgroundImage = CyberLock.Properties.Resources.closegrey;
				}
				else
				{
					this.btnXminiform.BackgroundImage = CyberLock.Properties.Resources.closedark;
				}
				flag = true;
			}
		}

		private void btnXMiniForm_MouseLeave(object sender, EventArgs e)
		{
			Rectangle clientRectangle = base.ClientRectangle;
			bool flag = false;
			while (!flag)
			{
				if (!clientRectangle.Contains(base.PointToClient(Control.MousePosition)))
				{
					this.MouseInside = false;
				}
				if (LocalSettings._DarkMode)
				{
					this.btnXminiform.BackgroundImage = CyberLock.Properties.Resources.closelight;
				}
				else
				{
					this.btnXminiform.BackgroundImage = CyberLock.Properties.Resources.closegrey;
				}
				flag = true;
			}
		}

		/// <summary>
		/// MouseDownClick is set before closing so that CloseMiniPrompt can tell a click on the
		/// body apart from the close button.
		/// </summary>
		private void MiniPrompt_MouseDown(object sender, MouseEventArgs e)
		{
			if (this.IsUpdateMiniPrompt())
			{
				return;
			}
			this.MouseDownClick = true;
			this.CloseMiniPrompt();
		}

		private void pbShield_MouseDown(object sender, MouseEventArgs e)
		{
			if (this.IsUpdateMiniPrompt())
			{
				return;
			}
			this.MouseDownClick = true;
			this.CloseMiniPrompt();
		}

		private void lbMessage_MouseDown(object sender, MouseEventArgs e)
		{
			if (this.IsUpdateMiniPrompt())
			{
				return;
			}
			this.MouseDownClick = true;
			this.CloseMiniPrompt();
		}

		private void btnXMiniForm_MouseDown(object sender, MouseEventArgs e)
		{
			this.CloseMiniPrompt();
		}

		/// <summary>
		/// Sets the culture first so that the resource strings below come from the current
		/// language. It skips the texts if no resource manager is available.
		/// </summary>
		private void InitializeFormData()
		{
			try
			{
				CurrentData.SetCulture();
				if (CurrentData.RM != null)
				{
					this.lbMessage.Text = CurrentData.RM.GetString(df.cfj("𝻋", 0));
					this.Text = CurrentData.RM.GetString(df.cfj("𝻍", 4));
				}
			}
			catch (Exception ex)
			{
				bool flag2 = false;
				while (!flag2)
				{
					DeveloperLog.LogError(df.cfj("𝻉", 8) + ex.Message + df.cfj("𝻎", 1) + ex.StackTrace);
					flag2 = true;
				}
			}
		}

		/// <summary>
		/// Draws a one-pixel border. The width and height are reduced by one because DrawRectangle
		/// includes the right and bottom edges, so 306x70 becomes (0,0,305,69).
		/// </summary>
		private void MiniPrompt_Paint(object sender, PaintEventArgs e)
		{
			using (Pen pen = new Pen(Colors.ControlBorderColor, 1f))
			{
				Rectangle rectangle = new Rectangle(0, 0, base.ClientSize.Width - 1, base.ClientSize.Height - 1);
				bool flag = false;
				while (!flag)
				{
					e.Graphics.DrawRectangle(pen, rectangle);
					flag = true;
				}
			}
		}

		/// <summary>
		/// The timer was created inside components, so it is stopped before the container is
		/// disposed.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				if (this.CountdownTimer.Enabled)
				{
					this.CountdownTimer.Stop();
				}
				this.CountdownTimer.Dispose();
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the fixed 306x70 layout. The shield, message, seconds label and close button all
		/// share the form's enter and leave handling. Every control except the seconds label also
		/// closes the form on mouse-down. The 1000 ms interval makes each tick one second of
		/// UserPromptTime.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager componentResourceManager = default(ComponentResourceManager);
			this.components = new Container();
			
			while (true)
			{
				componentResourceManager = new ComponentResourceManager(typeof(MiniPrompt));
				this.pbShield = new PictureBox();
				this.lbAutoCloseMiniPrompt = new Label();
				this.btnXminiform = new Button();
				this.lbMessage = new Label();
				this.CountdownTimer = new System.Windows.Forms.Timer(this.components);
				((ISupportInitialize)this.pbShield).BeginInit();
				this.SuspendLayout();
				this.pbShield.BackColor = Color.Transparent;
				this.pbShield.BackgroundImage = CyberLock.Properties.Resources.minipromptlogo;
				this.pbShield.BackgroundImageLayout = ImageLayout.None;
				this.pbShield.Location = new Point(10, 10);
				this.pbShield.Name = df.cfj("𝻍", 0);
				this.pbShield.Size = new Size(50, 56);
				this.pbShield.TabIndex = 47;
				this.pbShield.TabStop = false;
				this.pbShield.MouseDown += new MouseEventHandler(this.pbShield_MouseDown);
				this.pbShield.MouseEnter += new EventHandler(this.pbShield_MouseEnter);
				this.pbShield.MouseLeave += new EventHandler(this.pbShield_MouseLeave);
				this.lbAutoCloseMiniPrompt.BackColor = Color.Transparent;
				this.lbAutoCloseMiniPrompt.Font = new Font(df.cfj("𝻈", 3), 7.8f, FontStyle.Regular, GraphicsUnit.Point, 0);
				this.lbAutoCloseMiniPrompt.ForeColor = Color.FromArgb(75, 145, 255);
				this.lbAutoCloseMiniPrompt.Location = new Point(258, 4);
				this.lbAutoCloseMiniPrompt.Name = df.cfj("𝻎", 5);
				this.lbAutoCloseMiniPrompt.Size = new Size(25, 20);
				this.lbAutoCloseMiniPrompt.TabIndex = 49;
				this.lbAutoCloseMiniPrompt.Text = df.cfj("𝻊", 3);
				this.lbAutoCloseMiniPrompt.TextAlign = ContentAlignment.MiddleRight;
				this.lbAutoCloseMiniPrompt.Visible = false;
				this.lbAutoCloseMiniPrompt.MouseEnter += new EventHandler(this.lbAutoCloseMiniPrompt_MouseEnter);
				this.lbAutoCloseMiniPrompt.MouseLeave += new EventHandler(this.lbAutoCloseMiniPrompt_MouseLeave);
				this.btnXminiform.BackColor = Color.Transparent;
				this.btnXminiform.BackgroundImage = CyberLock.Properties.Resources.closelight;
				this.btnXminiform.BackgroundImageLayout = ImageLayout.Center;
				this.btnXminiform.DialogResult = DialogResult.Cancel;
				this.btnXminiform.FlatAppearance.BorderSize = 0;
				this.btnXminiform.FlatAppearance.MouseDownBackColor = Color.Transparent;
				this.btnXminiform.FlatAppearance.MouseOverBackColor = Color.Transparent;
				this.btnXminiform.FlatStyle = FlatStyle.Flat;
				this.btnXminiform.Font = new Font(df.cfj("𝻏", 7), 12f, FontStyle.Regular, GraphicsUnit.Point, 0);
				this.btnXminiform.ForeColor = Color.Transparent;
				this.btnXminiform.Location = new Point(281, 5);
				this.btnXminiform.Margin = new Padding(2);
				this.btnXminiform.Name = df.cfj("𝻄", 6);
				this.btnXminiform.Size = new Size(20, 20);
				this.btnXminiform.TabIndex = 48;
				this.btnXminiform.TabStop = false;
				this.btnXminiform.UseVisualStyleBackColor = false;
				this.btnXminiform.Visible = false;
				this.btnXminiform.MouseDown += new MouseEventHandler(this.btnXMiniForm_MouseDown);
				this.btnXminiform.MouseEnter += new EventHandler(this.btnXMiniForm_MouseEnter);
				this.btnXminiform.MouseLeave += new EventHandler(this.btnXMiniForm_MouseLeave);
				this.lbMessage.BackColor = Color.FromArgb(32, 34, 46);
				this.lbMessage.Font = new Font(df.cfj("𝻎", 5), 18f, FontStyle.Regular, GraphicsUnit.Point, 0);
				this.lbMessage.ForeColor = Color.White;
				this.lbMessage.Location = new Point(71, 5);
				this.lbMessage.Name = df.cfj("𝻇", 1);
				this.lbMessage.Size = new Size(229, 60);
				this.lbMessage.TabIndex = 50;
				this.lbMessage.Text = df.cfj("𝻏", 8);
				this.lbMessage.TextAlign = ContentAlignment.MiddleCenter;
				this.lbMessage.MouseDown += new MouseEventHandler(this.lbMessage_MouseDown);
				this.lbMessage.MouseEnter += new EventHandler(this.lbMessage_MouseEnter);
				this.lbMessage.MouseLeave += new EventHandler(this.lbMessage_MouseLeave);
				this.CountdownTimer.Interval = 1000;
				this.CountdownTimer.Tick += new EventHandler(this.CountdownTimer_Tick);
				base.AutoScaleMode = AutoScaleMode.None;
				this.BackColor = Color.FromArgb(32, 34, 46);
				this.BackgroundImageLayout = ImageLayout.Center;
				base.ClientSize = new Size(306, 70);
				base.ControlBox = false;
				base.Controls.Add(this.lbAutoCloseMiniPrompt);
				base.Controls.Add(this.btnXminiform);
				base.Controls.Add(this.pbShield);
				base.Controls.Add(this.lbMessage);
				this.DoubleBuffered = true;
				base.FormBorderStyle = FormBorderStyle.None;
				base.Icon = (Icon)componentResourceManager.GetObject("$this.Icon");
				base.Name = df.cfj("𝻍", 0);
				base.ShowIcon = false;
				base.ShowInTaskbar = false;
				this.Text = df.cfj("𝻉", 4);
				base.TopMost = true;
				base.FormClosed += new FormClosedEventHandler(this.MiniPrompt_FormClosed);
				base.Load += new EventHandler(this.MiniPrompt_Load);
				this.Paint += new PaintEventHandler(this.MiniPrompt_Paint);
				base.MouseDown += new MouseEventHandler(this.MiniPrompt_MouseDown);
				base.MouseEnter += new EventHandler(this.MiniPrompt_MouseEnter);
				base.MouseLeave += new EventHandler(this.MiniPrompt_MouseLeave);
				((ISupportInitialize)this.pbShield).EndInit();
				this.ResumeLayout(false);
				break;
			}
		}

		/// <summary>
		/// The main window, fetched by name from Application.OpenForms, and used to open settings
		/// after a click closes the prompt.
		/// </summary>
		internal Main _Main;

		internal string MiniPromptMessage;

		/// <summary>
		/// Seconds left before the countdown closes the form.
		/// </summary>
		private int UserPromptTime;

		/// <summary>
		/// True while the pointer is over the form or any of its controls. It keeps the countdown
		/// at full time.
		/// </summary>
		private bool MouseInside;

		/// <summary>
		/// Set only by a click on the body, and read by CloseMiniPrompt.
		/// </summary>
		private bool MouseDownClick;

		private IContainer components;

		internal PictureBox pbShield;

		internal Label lbAutoCloseMiniPrompt;

		internal Button btnXminiform;

		internal Label lbMessage;

		internal System.Windows.Forms.Timer CountdownTimer;

		/// <summary>
		/// These delegates are used with BeginInvoke when a tick arrives off the UI thread.
		/// </summary>
		internal delegate void CloseFormDelegate();

		internal delegate void UpdateUserPromptFormDelegate();
	}
}
