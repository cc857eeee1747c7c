/*
 * Runs a borderless modal dialog that activates the application either with a pro account (an
 * email or product key, plus a password) or with a free email registration. Load pre-fills the pro
 * fields from the constructor arguments. During a silent install it runs the pro check at once and
 * keeps the form invisible if the check passes. Both activation paths check server reachability,
 * validate input, disable the buttons, end any existing session, log in and then report through
 * the error labels and message boxes. A successful login with an active session sets DialogResult
 * to OK, and callers then read the credentials through Username and Password.
 */
using LandeRen.API.Entities;
using CyberLock.Properties;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Net.Mail;
using System.Resources;
using System.Windows.Forms;

namespace CyberLock;

internal class LoginDialog : Form
{
	/// <summary>
	/// Credentials passed in at construction; Load copies them into the pro fields only when both
	/// are non-empty.
	/// </summary>
	private string _email;

	private string _regCode;

	private bool _isFreeUser;

	/// <summary>
	/// Result of the last login call, where a non-empty string means the login failed.
	/// </summary>
	private string _loginError;

	/// <summary>
	/// Drag state shared by the form and both heading labels, so any of them can move the
	/// borderless window.
	/// </summary>
	private bool _isDragging;

	private int _dragOffsetX;

	private int _dragOffsetY;

	private IContainer components;

	internal Panel pnProUser;

	internal TextBox txtProEmail;

	internal TextBox txtProPassword;

	internal Button btnRegisterPro;

	internal Label lbProError;

	internal Label lbPassword;

	internal Label lbEmailPro;

	internal Button btnPurchaseLicense;

	internal Label lbFreeError;

	internal Label lbEmailFree;

	internal Button btnRegisterFree;

	internal TextBox txtFreeEmail;

	internal Button btnExit;

	internal Label lbProRegistration;

	internal Label lbRegistration;

	internal Label lbInstructions;

	internal Panel pnFreeUser;

	internal PictureBox pbFlag;

	internal ComboBox cbbUILanguage;

	/// <summary>
	/// UpdateText runs before the credential fields are assigned because it only touches controls.
	/// _isFreeUser starts true and changes only after a successful pro login.
	/// </summary>
	internal LoginDialog(string _Email, string _RegCode)
	{
		_isFreeUser = true;
		InitializeComponent();
		UpdateText();
		_email = _Email;
		_regCode = _RegCode;
	}

	private void LoginDialog_Load(object c, EventArgs e)
	{
		// Set for the dialog's lifetime and cleared in FormClosed.
		LocalSettings._DisableMainOnTop = true;
		lbInstructions.Text = CurrentData.RM.GetString("SEE_RESULT_WINDOW") + Environment.NewLine + Environment.NewLine + CurrentData.RM.GetString("MUST_ACCEPT_EULA");
		// Fits the form height to the wrapped instructions label plus a fixed 22-pixel margin.
		Height = lbInstructions.Top + lbInstructions.Height + 22;
		// The region is in the combo box's own coordinates and starts at (1,1), so it clips the
		// left column and the top and bottom rows; Paint then draws a border just outside the box.
		cbbUILanguage.Region = new Region(new Rectangle(1, 1, cbbUILanguage.Width, cbbUILanguage.Height - 2));
		if (!_email.Equals(string.Empty) && !_regCode.Equals(string.Empty))
		{
			txtProEmail.Text = _email;
			txtProPassword.Text = _regCode;
			// In a silent install a passing check leaves Opacity at the zero set by
			// InitializeComponent and hides the taskbar entry. When a session is active,
			// CheckLicenseKey has already set DialogResult, which closes the modal dialog.
			if (LocalSettings._SilentInstall && CheckLicenseKey())
			{
				Opacity = 0.0;
				ShowInTaskbar = false;
				return;
			}
		}
		Opacity = 1.0;
	}

	private void LoginDialog_Shown(object c, EventArgs e)
	{
		// Stays on top briefly so the dialog comes forward. After 250 ms a one-shot timer clicks
		// the email box and clears TopMost.
		TopMost = true;
		Timer timer = new Timer();
		timer.Interval = 250;
		timer.Tick += delegate(object s, EventArgs ev)
		{
			timer.Stop();
			timer.Dispose();
			// The tick can arrive after the form has closed, so the control is touched only while
			// the form is alive and has a handle.
			if (!IsDisposed && IsHandleCreated)
			{
				NativeInput.ClickControl(txtProEmail);
				TopMost = false;
			}
		};
		timer.Start();
	}

	private void LoginDialog_FormClosed(object c, FormClosedEventArgs e)
	{
		LocalSettings._DisableMainOnTop = false;
	}

	/// <summary>
	/// Free path: reachability, email format, then a trial check (skipped for pro installs), then
	/// the free login. Any exception is only logged.
	/// </summary>
	private void RegisterFree()
	{
		try
		{
			// Passes 3000 to the reachability check and stops before any input validation if the
			// server is unreachable.
			if (!Utilities.CheckForConnectionToVoodooURL(3000))
			{
				MessageBox.Show(CurrentData.RM.GetString("UNABLE_CONNECT_TO_PRODUCT_SERVER") + Environment.NewLine + Environment.NewLine + CurrentData.RM.GetString("MUST_ACCEPT_EULA"), "UNABLE_CONNECT_TO_PRODUCT_SERVER", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				lbProError.Text = CurrentData.RM.GetString("SEE_RESULT_WINDOW");
				lbProError.Show();
				txtFreeEmail.Focus();
				return;
			}
			if (txtFreeEmail.Text == null)
			{
				lbFreeError.Text = CurrentData.RM.GetString("PRO_KEY_NOT_VALID");
				lbFreeError.Show();
				txtFreeEmail.Focus();
				return;
			}
			if (!IsValidEmail(txtFreeEmail.Text))
			{
				lbFreeError.Text = CurrentData.RM.GetString("INCORRECT_EMAIL_FORMAT");
				lbFreeError.Show();
				txtFreeEmail.Focus();
				return;
			}
			if (!LocalSettings._CyberLockPro)
			{
				// CheckTrial returns a date. Two fixed sentinel dates mean "no trial yet" (create
				// one) and "clock problem" (ask the user). Any other date is the trial end, which
				// is compared with network time.
				DateTime dateTime = SQL.CheckTrial(VSSettings.GetStringItem("49547C434C5F454E47494E45"), VSSettings.GetStringItem("4954964C434B5F4C4F474F"));
				if (dateTime == DateTime.Parse("1900-01-01", System.Globalization.CultureInfo.InvariantCulture))
				{
					SQL.CreateTrial(LocalSettings._MachineName, LocalSettings._GUID);
				}
				else if (dateTime == DateTime.Parse("1900-01-03", System.Globalization.CultureInfo.InvariantCulture))
				{
					if (MessageBox.Show(CurrentData.RM.GetString("SYSTEM_TIME_SET_INCORRECTLY") + Environment.NewLine + Environment.NewLine + CurrentData.RM.GetString("MUST_ACCEPT_EULA"), CurrentData.RM.GetString("SYSTEM_ERROR"), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.No)
					{
						// Answering No ends the whole process, not just the dialog.
						Environment.Exit(-1);
					}
				}
				else if (dateTime < Utilities.GetNistTime())
				{
					if (MessageBox.Show(CurrentData.RM.GetString("YOUR_TRIAL_HAS_EXPIRED") + Environment.NewLine + Environment.NewLine + CurrentData.RM.GetString("MUST_ACCEPT_EULA"), CurrentData.RM.GetString("TRIAL_EXPIRED"), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
					{
						System.Diagnostics.Process.Start("https://brarobex.com/shop/");
					}
					// An expired trial always exits the process. Yes first opens the purchase
					// page.
					Environment.Exit(-1);
				}
			}
			DisableControls();
			// Ends any current session so the free login starts from a clean state.
			if (LorviTo.Instance.IsUserLoggedIn)
			{
				LorviTo.Instance.Logout();
			}
			_loginError = LorviTo.LoginFree(txtFreeEmail.Text);
			if (!string.IsNullOrEmpty(_loginError))
			{
				lbFreeError.Text = CurrentData.RM.GetString("ENTER_VALID_PRODUCT_KEY");
				lbFreeError.Show();
				txtFreeEmail.Focus();
				EnableControls();
			}
			else
			{
				if (LorviTo.Instance.IsUserLoggedIn)
				{
					lbFreeError.ForeColor = Colors.BlueColor;
					lbFreeError.Text = CurrentData.RM.GetString("DEVICE_ALREADY_REGISTERED");
					lbFreeError.Show();
					// Only this branch sets DialogResult. The other success branch re-enables the
					// buttons and leaves the dialog open after the confirmation message.
					DialogResult = DialogResult.OK;
				}
				else
				{
					EnableControls();
					MessageBox.Show(CurrentData.RM.GetString("REGISTRATION_COMPLETE") + Environment.NewLine + Environment.NewLine + CurrentData.RM.GetString("CONFIRMATION_EMAIL_SENT") + " " + txtFreeEmail.Text + ". " + CurrentData.RM.GetString("MUST_ACCEPT_EULA") + Environment.NewLine + Environment.NewLine + CurrentData.RM.GetString("CHECK_YOUR_EMAIL"), CurrentData.RM.GetString("CYBERLOCK_ACCOUNT"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}
			}
		}
		catch (Exception ex)
		{
			DeveloperLog.LogError("LoginDialog->btnRegisterFreeTest_Click: " + ex.Message + Environment.NewLine + ex.StackTrace);
		}
	}

	/// <summary>
	/// Returns true only when login succeeds and the account is neither expired nor over its
	/// license count. Every earlier exit returns false, and an exception is logged and also gives
	/// false.
	/// </summary>
	private bool CheckLicenseKey()
	{
		try
		{
			if (!Utilities.CheckForConnectionToVoodooURL(3000))
			{
				MessageBox.Show(CurrentData.RM.GetString("CANT_CONTACT_SERVER_ACCOUNT") + Environment.NewLine + Environment.NewLine + CurrentData.RM.GetString("SEE_RESULT_WINDOW"), "SEE_RESULT_WINDOW", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				lbProError.Text = CurrentData.RM.GetString("UNABLE_CONNECT_TO_PRODUCT_SERVER");
				lbProError.Show();
				txtProPassword.Focus();
				return false;
			}
			if (txtProEmail.Text == "")
			{
				lbProError.Text = CurrentData.RM.GetString("SEE_RESULT_WINDOW");
				lbProError.Show();
				txtProEmail.Focus();
				return false;
			}
			// The password may be blank only when the email box holds a product key.
			if (txtProPassword.Text == "" && !CurrentData.UsingProductKey(txtProEmail.Text))
			{
				lbProError.Text = CurrentData.RM.GetString("CANT_LEAVE_PASSWORD_BLANK");
				lbProError.Show();
				txtProPassword.Focus();
				return false;
			}
			DisableControls();
			if (LorviTo.Instance.IsUserLoggedIn)
			{
				LorviTo.Instance.Logout();
			}
			// A product key logs in with an empty password. Otherwise the typed password is sent.
			_loginError = ((!CurrentData.UsingProductKey(txtProEmail.Text)) ? LorviTo.LoginPro(txtProEmail.Text, txtProPassword.Text, CurrentData.CyberLockURL) : LorviTo.LoginPro(txtProEmail.Text, "", CurrentData.CyberLockURL));
			if (!string.IsNullOrEmpty(_loginError))
			{
				lbProError.Text = _loginError;
				lbProError.Show();
				txtProEmail.Focus();
				MessageBox.Show(CurrentData.RM.GetString("SEE_RESULT_WINDOW") + Environment.NewLine + Environment.NewLine + CurrentData.RM.GetString("SEE_RESULT_WINDOW"), CurrentData.RM.GetString("CANT_CONTACT_SERVER_ACCOUNT"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				DeveloperLog.LogInfo("Login Failed: " + _loginError);
				EnableControls();
				return false;
			}
			// Set before the expiry and quantity checks, so a later rejection still leaves
			// Username and Password reporting the pro fields.
			_isFreeUser = false;
			AccountData accountData = LorviTo.GetAccountData(true);
			DateTime nistTime = Utilities.GetNistTime();
			DateTime? dateExpires = accountData.DateExpires;
			// An account with no expiry date never expires here. With a date, it expires once
			// network time is later than that date.
			if (dateExpires.HasValue && nistTime > dateExpires.GetValueOrDefault())
			{
				lbProError.Text = CurrentData.RM.GetString("SEE_RESULT_WINDOW");
				lbProError.Show();
				txtProEmail.Focus();
				MessageBox.Show(CurrentData.RM.GetString("ACCOUNT_EXPIRED") + Environment.NewLine + Environment.NewLine + CurrentData.RM.GetString("PLEASE_PURCHASE_MORE_LICENSES"), CurrentData.RM.GetString("CYBERLOCK_ACCOUNT"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				EnableControls();
				return false;
			}
			// Only a count strictly above the maximum is rejected. For example, a quantity of 6
			// with a maximum of 5 fails, while 5 of 5 passes.
			if (accountData.Quantity > accountData.MaxQuantity)
			{
				lbProError.Text = CurrentData.RM.GetString("SEE_RESULT_WINDOW");
				lbProError.Show();
				txtProEmail.Focus();
				MessageBox.Show(CurrentData.RM.GetString("LICENSE_LIMIT_REACHED") + Environment.NewLine + Environment.NewLine + CurrentData.RM.GetString("PLEASE_PURCHASE_MORE_LICENSES"), CurrentData.RM.GetString("CYBERLOCK_ACCOUNT"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				EnableControls();
				return false;
			}
			// The device is registered and the dialog closed only while a session is active. The
			// method still returns true without one, leaving the buttons disabled.
			if (LorviTo.Instance.IsUserLoggedIn)
			{
				lbProError.ForeColor = Colors.BlueColor;
				lbProError.Text = CurrentData.RM.GetString("DEVICE_ALREADY_REGISTERED");
				lbProError.Show();
				LorviTo.RegisterDevice();
				DialogResult = DialogResult.OK;
			}
			return true;
		}
		catch (Exception ex)
		{
			DeveloperLog.LogError("LoginDialog->CheckLicenseKey: " + ex.Message + Environment.NewLine + ex.StackTrace);
		}
		return false;
	}

	/// <summary>
	/// Blocks re-entry while a network call runs. EnableControls undoes it on the failure paths.
	/// </summary>
	private void DisableControls()
	{
		btnRegisterFree.Enabled = false;
		btnRegisterPro.Enabled = false;
		btnPurchaseLicense.Enabled = false;
		btnExit.Enabled = false;
		Cursor = Cursors.WaitCursor;
	}

	private void EnableControls()
	{
		btnRegisterFree.Enabled = true;
		btnRegisterPro.Enabled = true;
		btnPurchaseLicense.Enabled = true;
		btnExit.Enabled = true;
		Cursor = Cursors.Default;
	}

	/// <summary>
	/// Picks the free or pro email box depending on which path last succeeded.
	/// </summary>
	internal string Username()
	{
		if (_isFreeUser)
		{
			return txtFreeEmail.Text;
		}
		return txtProEmail.Text;
	}

	/// <summary>
	/// Gives null for a free user, an empty string for a product-key login and the typed password
	/// otherwise, matching what CheckLicenseKey sent.
	/// </summary>
	internal string Password()
	{
		if (_isFreeUser)
		{
			return null;
		}
		if (CurrentData.UsingProductKey(txtProEmail.Text))
		{
			return "";
		}
		return txtProPassword.Text;
	}

	private void btnExit_Click(object c, EventArgs e)
	{
		if (MessageBox.Show(CurrentData.RM.GetString("CLOSE_CYBERLOCK_CONFIRM") + Environment.NewLine + Environment.NewLine + CurrentData.RM.GetString("CYBERLOCK_PRODUCT_NOTICE") + Environment.NewLine + Environment.NewLine + CurrentData.RM.GetString("EXIT_MESSAGE_NOTICE"), CurrentData.RM.GetString("CYBERLOCK_PRODUCT_NOTICE"), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
		{
			// Removes the silent-install file before cancelling, after the user confirms with Yes.
			if (File.Exists(LocalSettings._SilentInstallRegisterFile))
			{
				File.Delete(LocalSettings._SilentInstallRegisterFile);
			}
			DialogResult = DialogResult.Cancel;
			Close();
		}
	}

	private void btnRegisterPro_Click(object c, EventArgs e)
	{
		CheckLicenseKey();
	}

	/// <summary>
	/// Trims the entry first, so the product-key test and a later login see the trimmed text. For a
	/// product key the password box is cleared and disabled.
	/// </summary>
	private void txtProEmail_Leave(object c, EventArgs e)
	{
		txtProEmail.Text = txtProEmail.Text.Trim();
		if (CurrentData.UsingProductKey(txtProEmail.Text))
		{
			txtProPassword.Text = null;
			txtProPassword.Enabled = false;
		}
		else
		{
			txtProPassword.Enabled = true;
		}
	}

	private void txtProPassword_KeyDown(object c, KeyEventArgs e)
	{
		if (e.KeyCode == Keys.Return)
		{
			CheckLicenseKey();
		}
	}

	private void btnRegisterFree_Click(object c, EventArgs e)
	{
		RegisterFree();
	}

	private void txtFreeEmail_KeyDown(object c, KeyEventArgs e)
	{
		if (e.KeyCode == Keys.Return)
		{
			RegisterFree();
		}
	}

	private bool IsValidEmail(string c)
	{
		try
		{
			return new MailAddress(c).Address.Equals(c);
		}
		catch
		{
			return false;
		}
	}

	private void btnPurchaseLicense_Click(object c, EventArgs e)
	{
		System.Diagnostics.Process.Start("https://brarobex.com/shop/");
	}

	/// <summary>
	/// Stores the cursor offset from the form's corner in screen coordinates. With the cursor at
	/// X=500 and Left=300 the offset is 200, so a cursor move to 520 sets Left to 320.
	/// </summary>
	private void LoginDialog_MouseDown(object c, MouseEventArgs e)
	{
		_isDragging = true;
		_dragOffsetX = Cursor.Position.X - Left;
		_dragOffsetY = Cursor.Position.Y - Top;
	}

	private void LoginDialog_MouseMove(object c, MouseEventArgs e)
	{
		if (_isDragging)
		{
			Left = Cursor.Position.X - _dragOffsetX;
			Top = Cursor.Position.Y - _dragOffsetY;
		}
	}

	private void LoginDialog_MouseUp(object c, MouseEventArgs e)
	{
		_isDragging = false;
	}

	private void lbProRegistration_MouseDown(object c, MouseEventArgs e)
	{
		_isDragging = true;
		_dragOffsetX = Cursor.Position.X - Left;
		_dragOffsetY = Cursor.Position.Y - Top;
	}

	private void lbProRegistration_MouseMove(object c, MouseEventArgs e)
	{
		if (_isDragging)
		{
			Left = Cursor.Position.X - _dragOffsetX;
			Top = Cursor.Position.Y - _dragOffsetY;
		}
	}

	private void lbProRegistration_MouseUp(object c, MouseEventArgs e)
	{
		_isDragging = false;
	}

	private void lbRegistration_MouseDown(object c, MouseEventArgs e)
	{
		_isDragging = true;
		_dragOffsetX = Cursor.Position.X - Left;
		_dragOffsetY = Cursor.Position.Y - Top;
	}

	private void lbRegistration_MouseMove(object c, MouseEventArgs e)
	{
		if (_isDragging)
		{
			Left = Cursor.Position.X - _dragOffsetX;
			Top = Cursor.Position.Y - _dragOffsetY;
		}
	}

	private void lbRegistration_MouseUp(object c, MouseEventArgs e)
	{
		_isDragging = false;
	}

	/// <summary>
	/// Applies the culture, then reloads every visible string and refits the height. A null
	/// resource manager leaves the current texts, and exceptions are only logged.
	/// </summary>
	private void UpdateText()
	{
		try
		{
			CurrentData.SetCulture();
			if (CurrentData.RM != null)
			{
				btnRegisterPro.Text = CurrentData.RM.GetString("ACTIVATE");
				lbProError.Text = CurrentData.RM.GetString("SEE_RESULT_WINDOW");
				lbPassword.Text = CurrentData.RM.GetString("PASSWORD");
				lbEmailPro.Text = CurrentData.RM.GetString("EMAIL_ADDRESS");
				btnPurchaseLicense.Text = CurrentData.RM.GetString("PURCHASE_LICENSE");
				lbFreeError.Text = CurrentData.RM.GetString("EMAIL_ADDRESS");
				lbEmailFree.Text = CurrentData.RM.GetString("PRO_REGISTRATION");
				btnRegisterFree.Text = CurrentData.RM.GetString("ACTIVATE");
				lbProRegistration.Text = CurrentData.RM.GetString("EMAIL_ADDRESS");
				lbRegistration.Text = CurrentData.RM.GetString("PRO_REGISTRATION");
				lbInstructions.Text = CurrentData.RM.GetString("MUST_ACCEPT_EULA") + Environment.NewLine + Environment.NewLine + CurrentData.RM.GetString("ACTIVATE");
				Text = CurrentData.RM.GetString("SEE_RESULT_WINDOW");
				Height = lbInstructions.Top + lbInstructions.Height + 22;
			}
		}
		catch (Exception ex)
		{
			DeveloperLog.LogError("LoginDialog->UpdateText: " + ex.Message + Environment.NewLine + ex.StackTrace);
		}
	}

	/// <summary>
	/// Each index must match the order of the items added in InitializeComponent. For example,
	/// index 5 is the English entry and stores "en-US". An index outside 0–26 changes nothing but
	/// still saves and reapplies the current language.
	/// </summary>
	private void cbbUILanguage_SelectedIndexChanged(object c, EventArgs e)
	{
		if (cbbUILanguage.SelectedIndex == -1)
		{
			return;
		}
		switch (cbbUILanguage.SelectedIndex)
		{
		case 0:
			LocalSettings._UILanguage = "bg-BG";
			pbFlag.BackgroundImage = Resources.flag_bg_BG;
			break;
		case 1:
			LocalSettings._UILanguage = "zh-CN";
			pbFlag.BackgroundImage = Resources.flag_zh_CN;
			break;
		case 2:
			LocalSettings._UILanguage = "cs-CZ";
			pbFlag.BackgroundImage = Resources.flag_cs_CZ;
			break;
		case 3:
			LocalSettings._UILanguage = "da-DK";
			pbFlag.BackgroundImage = Resources.flag_da_DK;
			break;
		case 4:
			LocalSettings._UILanguage = "nl-NL";
			pbFlag.BackgroundImage = Resources.flag_nl_NL;
			break;
		case 5:
			LocalSettings._UILanguage = "en-US";
			pbFlag.BackgroundImage = Resources.flag_en_US;
			break;
		case 6:
			LocalSettings._UILanguage = "et-EE";
			pbFlag.BackgroundImage = Resources.flag_et_EE;
			break;
		case 7:
			LocalSettings._UILanguage = "fi-FI";
			pbFlag.BackgroundImage = Resources.flag_fi_FI;
			break;
		case 8:
			LocalSettings._UILanguage = "fr-FR";
			pbFlag.BackgroundImage = Resources.flag_fr_FR;
			break;
		case 9:
			LocalSettings._UILanguage = "de-DE";
			pbFlag.BackgroundImage = Resources.flag_de_DE;
			break;
		case 10:
			LocalSettings._UILanguage = "el-GR";
			pbFlag.BackgroundImage = Resources.flag_el_GR;
			break;
		case 11:
			LocalSettings._UILanguage = "hu-HU";
			pbFlag.BackgroundImage = Resources.flag_hu_HU;
			break;
		case 12:
			LocalSettings._UILanguage = "it-IT";
			pbFlag.BackgroundImage = Resources.flag_it_IT;
			break;
		case 13:
			LocalSettings._UILanguage = "ja-JP";
			pbFlag.BackgroundImage = Resources.flag_ja_JP;
			break;
		case 14:
			LocalSettings._UILanguage = "lv-LV";
			pbFlag.BackgroundImage = Resources.flag_lv_LV;
			break;
		case 15:
			LocalSettings._UILanguage = "lt-LT";
			pbFlag.BackgroundImage = Resources.flag_lt_LT;
			break;
		case 16:
			LocalSettings._UILanguage = "pl-PL";
			pbFlag.BackgroundImage = Resources.flag_pl_PL;
			break;
		case 17:
			LocalSettings._UILanguage = "pt-PT";
			pbFlag.BackgroundImage = Resources.flag_pt_PT;
			break;
		case 18:
			LocalSettings._UILanguage = "pt-BR";
			pbFlag.BackgroundImage = Resources.flag_pt_BR;
			break;
		case 19:
			LocalSettings._UILanguage = "ro-RO";
			pbFlag.BackgroundImage = Resources.flag_ro_RO;
			break;
		case 20:
			LocalSettings._UILanguage = "ru-RU";
			pbFlag.BackgroundImage = Resources.flag_ru_RU;
			break;
		case 21:
			LocalSettings._UILanguage = "sk-SK";
			pbFlag.BackgroundImage = Resources.flag_sk_SK;
			break;
		case 22:
			LocalSettings._UILanguage = "sl-SI";
			pbFlag.BackgroundImage = Resources.flag_sl_SI;
			break;
		case 23:
			LocalSettings._UILanguage = "es-ES";
			pbFlag.BackgroundImage = Resources.flag_es_ES;
			break;
		case 24:
			LocalSettings._UILanguage = "sv-SE";
			pbFlag.BackgroundImage = Resources.flag_sv_SE;
			break;
		case 25:
			LocalSettings._UILanguage = "tr-TR";
			pbFlag.BackgroundImage = Resources.flag_tr_TR;
			break;
		case 26:
			LocalSettings._UILanguage = "uk-UA";
			pbFlag.BackgroundImage = Resources.flag_uk_UA;
			break;
		}
		// Saves the choice before UpdateText reapplies the culture and reloads the texts.
		VSSettings.SetStringItem("4954964B4F5277417A7A443F756B7946627A6370", LocalSettings._UILanguage);
		UpdateText();
	}

	/// <summary>
	/// Draws a one-pixel frame around the clipped combo box, offset by −1 and enlarged by +1 on
	/// each axis.
	/// </summary>
	private void LoginDialog_Paint(object c, PaintEventArgs e)
	{
		using (Pen pen = new Pen(Colors.ControlBorderColor))
		{
			e.Graphics.DrawRectangle(pen, new Rectangle(cbbUILanguage.Location.X - 1, cbbUILanguage.Location.Y - 1, cbbUILanguage.Width + 1, cbbUILanguage.Height + 1));
		}
	}

	/// <summary>
	/// Swaps the close button image on hover, and MouseLeave restores the default.
	/// </summary>
	private void btnExit_MouseEnter(object c, EventArgs e)
	{
		btnExit.BackgroundImage = Resources.closegrey;
	}

	private void btnExit_MouseLeave(object c, EventArgs e)
	{
		btnExit.BackgroundImage = Resources.closelight;
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// Builds two side-by-side 273×246 panels, the pro one on the left and the free one on the
	/// right. The purchase and pro activate buttons share coordinates but sit in different panels.
	/// The form starts fully transparent, so it appears only after Load sets Opacity to 1.
	/// </summary>
	private void InitializeComponent()
	{
		ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(LoginDialog));
		pnProUser = new Panel();
		txtProEmail = new TextBox();
		txtProPassword = new TextBox();
		btnRegisterPro = new Button();
		lbProError = new Label();
		lbPassword = new Label();
		lbEmailPro = new Label();
		btnPurchaseLicense = new Button();
		lbFreeError = new Label();
		lbEmailFree = new Label();
		btnRegisterFree = new Button();
		txtFreeEmail = new TextBox();
		btnExit = new Button();
		lbProRegistration = new Label();
		lbRegistration = new Label();
		lbInstructions = new Label();
		pnFreeUser = new Panel();
		pbFlag = new PictureBox();
		cbbUILanguage = new ComboBox();
		pnProUser.SuspendLayout();
		pnFreeUser.SuspendLayout();
		((ISupportInitialize)pbFlag).BeginInit();
		SuspendLayout();
		pnProUser.BackColor = Color.FromArgb(32, 34, 46);
		pnProUser.Controls.Add(txtProEmail);
		pnProUser.Controls.Add(txtProPassword);
		pnProUser.Controls.Add(btnRegisterPro);
		pnProUser.Controls.Add(lbProError);
		pnProUser.Controls.Add(lbPassword);
		pnProUser.Controls.Add(lbEmailPro);
		pnProUser.Location = new Point(20, 140);
		pnProUser.Margin = new Padding(2);
		pnProUser.Name = "pnProUser";
		pnProUser.Size = new Size(273, 246);
		pnProUser.TabIndex = 107;
		txtProEmail.BackColor = Color.FromArgb(32, 34, 46);
		txtProEmail.BorderStyle = BorderStyle.FixedSingle;
		txtProEmail.Font = new Font("Segoe UI", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
		txtProEmail.ForeColor = Color.White;
		txtProEmail.Location = new Point(16, 36);
		txtProEmail.Name = "txtProEmail";
		txtProEmail.Size = new Size(241, 25);
		txtProEmail.TabIndex = 0;
		txtProEmail.Leave += txtProEmail_Leave;
		txtProPassword.BackColor = Color.FromArgb(32, 34, 46);
		txtProPassword.BorderStyle = BorderStyle.FixedSingle;
		txtProPassword.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
		txtProPassword.ForeColor = Color.White;
		txtProPassword.Location = new Point(16, 96);
		txtProPassword.Name = "txtProPassword";
		txtProPassword.PasswordChar = '*';
		txtProPassword.Size = new Size(241, 25);
		txtProPassword.TabIndex = 1;
		txtProPassword.KeyDown += txtProPassword_KeyDown;
		btnRegisterPro.BackColor = Color.FromArgb(45, 55, 80);
		btnRegisterPro.FlatAppearance.BorderColor = Color.FromArgb(45, 55, 80);
		btnRegisterPro.FlatAppearance.BorderSize = 0;
		btnRegisterPro.FlatAppearance.MouseDownBackColor = Color.FromArgb(69, 80, 110);
		btnRegisterPro.FlatAppearance.MouseOverBackColor = Color.FromArgb(69, 80, 110);
		btnRegisterPro.FlatStyle = FlatStyle.Flat;
		btnRegisterPro.Font = new Font("Calibri", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
		btnRegisterPro.ForeColor = Color.White;
		btnRegisterPro.Location = new Point(55, 140);
		btnRegisterPro.Name = "btnRegisterPro";
		btnRegisterPro.Size = new Size(162, 40);
		btnRegisterPro.TabIndex = 2;
		btnRegisterPro.Text = "Activate";
		btnRegisterPro.UseVisualStyleBackColor = false;
		btnRegisterPro.Click += btnRegisterPro_Click;
		lbProError.Font = new Font("Segoe UI", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
		lbProError.ForeColor = Color.FromArgb(255, 85, 105);
		lbProError.Location = new Point(13, 203);
		lbProError.Name = "lbProError";
		lbProError.Size = new Size(244, 17);
		lbProError.TabIndex = 103;
		lbProError.Text = "See Resulting Window";
		lbProError.TextAlign = ContentAlignment.TopCenter;
		lbProError.Visible = false;
		lbPassword.AutoSize = true;
		lbPassword.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
		lbPassword.ForeColor = Color.White;
		lbPassword.Location = new Point(16, 80);
		lbPassword.Name = "lbPassword";
		lbPassword.Size = new Size(236, 13);
		lbPassword.TabIndex = 101;
		lbPassword.Text = "See Resulting Window";
		lbEmailPro.AutoSize = true;
		lbEmailPro.Font = new Font("Calibri", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
		lbEmailPro.ForeColor = Color.White;
		lbEmailPro.Location = new Point(16, 20);
		lbEmailPro.Name = "lbEmailPro";
		lbEmailPro.Size = new Size(160, 13);
		lbEmailPro.TabIndex = 100;
		lbEmailPro.Text = "Pro Registration Product Key";
		btnPurchaseLicense.BackColor = Color.FromArgb(45, 55, 80);
		btnPurchaseLicense.FlatAppearance.BorderColor = Color.FromArgb(45, 55, 80);
		btnPurchaseLicense.FlatAppearance.BorderSize = 0;
		btnPurchaseLicense.FlatAppearance.MouseDownBackColor = Color.FromArgb(69, 80, 110);
		btnPurchaseLicense.FlatAppearance.MouseOverBackColor = Color.FromArgb(69, 80, 110);
		btnPurchaseLicense.FlatStyle = FlatStyle.Flat;
		btnPurchaseLicense.Font = new Font("Segoe UI", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
		btnPurchaseLicense.ForeColor = Color.White;
		btnPurchaseLicense.Location = new Point(55, 140);
		btnPurchaseLicense.Name = "btnPurchaseLicense";
		btnPurchaseLicense.Size = new Size(162, 40);
		btnPurchaseLicense.TabIndex = 5;
		btnPurchaseLicense.Text = "Purchase License";
		btnPurchaseLicense.UseVisualStyleBackColor = false;
		btnPurchaseLicense.Click += btnPurchaseLicense_Click;
		lbFreeError.Font = new Font("Calibri", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
		lbFreeError.ForeColor = Color.FromArgb(255, 85, 105);
		lbFreeError.Location = new Point(13, 203);
		lbFreeError.Name = "lbFreeError";
		lbFreeError.Size = new Size(244, 17);
		lbFreeError.TabIndex = 104;
		lbFreeError.Text = "See Resulting Window";
		lbFreeError.TextAlign = ContentAlignment.TopCenter;
		lbFreeError.Visible = false;
		lbEmailFree.AutoSize = true;
		lbEmailFree.Font = new Font("Calibri", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
		lbEmailFree.ForeColor = Color.White;
		lbEmailFree.Location = new Point(16, 20);
		lbEmailFree.Name = "lbEmailFree";
		lbEmailFree.Size = new Size(78, 13);
		lbEmailFree.TabIndex = 99;
		lbEmailFree.Text = "Email address";
		btnRegisterFree.BackColor = Color.FromArgb(45, 55, 80);
		btnRegisterFree.FlatAppearance.BorderColor = Color.FromArgb(45, 55, 80);
		btnRegisterFree.FlatAppearance.BorderSize = 0;
		btnRegisterFree.FlatAppearance.MouseDownBackColor = Color.FromArgb(69, 80, 110);
		btnRegisterFree.FlatAppearance.MouseOverBackColor = Color.FromArgb(69, 80, 110);
		btnRegisterFree.FlatStyle = FlatStyle.Flat;
		btnRegisterFree.Font = new Font("Calibri", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
		btnRegisterFree.ForeColor = Color.White;
		btnRegisterFree.Location = new Point(55, 80);
		btnRegisterFree.Name = "btnRegisterFree";
		btnRegisterFree.Size = new Size(162, 40);
		btnRegisterFree.TabIndex = 4;
		btnRegisterFree.Text = "Activate";
		btnRegisterFree.UseVisualStyleBackColor = false;
		btnRegisterFree.Click += btnRegisterFree_Click;
		txtFreeEmail.BackColor = Color.FromArgb(32, 34, 46);
		txtFreeEmail.BorderStyle = BorderStyle.FixedSingle;
		txtFreeEmail.Font = new Font("Segoe UI", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
		txtFreeEmail.ForeColor = Color.White;
		txtFreeEmail.Location = new Point(16, 36);
		txtFreeEmail.Name = "txtFreeEmail";
		txtFreeEmail.Size = new Size(241, 25);
		txtFreeEmail.TabIndex = 3;
		txtFreeEmail.KeyDown += txtFreeEmail_KeyDown;
		btnExit.BackColor = Color.Transparent;
		btnExit.BackgroundImage = Resources.closelight;
		btnExit.BackgroundImageLayout = ImageLayout.Center;
		btnExit.FlatAppearance.BorderSize = 0;
		btnExit.FlatAppearance.MouseDownBackColor = Color.Transparent;
		btnExit.FlatAppearance.MouseOverBackColor = Color.Transparent;
		btnExit.FlatStyle = FlatStyle.Flat;
		btnExit.Font = new Font("Segoe UI", 7.8f, FontStyle.Bold, GraphicsUnit.Point, 0);
		btnExit.Location = new Point(600, 6);
		btnExit.Name = "btnExit";
		btnExit.Size = new Size(20, 20);
		btnExit.TabIndex = 112;
		btnExit.TabStop = false;
		btnExit.UseVisualStyleBackColor = false;
		btnExit.Click += btnExit_Click;
		btnExit.MouseEnter += btnExit_MouseEnter;
		btnExit.MouseLeave += btnExit_MouseLeave;
		lbProRegistration.BackColor = Color.Transparent;
		lbProRegistration.Font = new Font("Segoe UI Semibold", 18f, FontStyle.Bold, GraphicsUnit.Point, 0);
		lbProRegistration.ForeColor = Color.White;
		lbProRegistration.Location = new Point(20, 60);
		lbProRegistration.Margin = new Padding(0);
		lbProRegistration.Name = "lbProRegistration";
		lbProRegistration.Size = new Size(273, 70);
		lbProRegistration.TabIndex = 110;
		lbProRegistration.Text = "Email Address";
		lbProRegistration.TextAlign = ContentAlignment.MiddleCenter;
		lbProRegistration.MouseDown += lbProRegistration_MouseDown;
		lbProRegistration.MouseMove += lbProRegistration_MouseMove;
		lbProRegistration.MouseUp += lbProRegistration_MouseUp;
		lbRegistration.BackColor = Color.Transparent;
		lbRegistration.Font = new Font("Calibri", 18f, FontStyle.Bold, GraphicsUnit.Point, 0);
		lbRegistration.ForeColor = Color.White;
		lbRegistration.Location = new Point(333, 60);
		lbRegistration.Margin = new Padding(0);
		lbRegistration.Name = "lbRegistration";
		lbRegistration.Size = new Size(273, 70);
		lbRegistration.TabIndex = 109;
		lbRegistration.Text = "Pro Registration";
		lbRegistration.TextAlign = ContentAlignment.MiddleCenter;
		lbRegistration.MouseDown += lbRegistration_MouseDown;
		lbRegistration.MouseMove += lbRegistration_MouseMove;
		lbRegistration.MouseUp += lbRegistration_MouseUp;
		lbInstructions.AutoSize = true;
		lbInstructions.Font = new Font("Segoe UI", 11.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
		lbInstructions.ForeColor = Color.White;
		lbInstructions.Location = new Point(23, 408);
		lbInstructions.MaximumSize = new Size(583, 0);
		lbInstructions.MinimumSize = new Size(583, 0);
		lbInstructions.Name = "lbInstructions";
		lbInstructions.Size = new Size(583, 20);
		lbInstructions.TabIndex = 111;
		lbInstructions.Text = "You Must Accept The EULA";
		pnFreeUser.BackColor = Color.FromArgb(32, 34, 46);
		pnFreeUser.Controls.Add(btnPurchaseLicense);
		pnFreeUser.Controls.Add(lbFreeError);
		pnFreeUser.Controls.Add(lbEmailFree);
		pnFreeUser.Controls.Add(btnRegisterFree);
		pnFreeUser.Controls.Add(txtFreeEmail);
		pnFreeUser.Location = new Point(333, 140);
		pnFreeUser.Margin = new Padding(2);
		pnFreeUser.Name = "pnFreeUser";
		pnFreeUser.Size = new Size(273, 246);
		pnFreeUser.TabIndex = 108;
		pbFlag.BackColor = Color.White;
		pbFlag.BackgroundImage = Resources.flag_en_US;
		pbFlag.BackgroundImageLayout = ImageLayout.Stretch;
		pbFlag.BorderStyle = BorderStyle.FixedSingle;
		pbFlag.Location = new Point(393, 16);
		pbFlag.Name = "pbFlag";
		pbFlag.Size = new Size(47, 32);
		pbFlag.SizeMode = PictureBoxSizeMode.AutoSize;
		pbFlag.TabIndex = 179;
		pbFlag.TabStop = false;
		cbbUILanguage.BackColor = Color.FromArgb(32, 34, 46);
		cbbUILanguage.FlatStyle = FlatStyle.Flat;
		cbbUILanguage.Font = new Font("Segoe UI", 14.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
		cbbUILanguage.ForeColor = Color.White;
		cbbUILanguage.FormattingEnabled = true;
		cbbUILanguage.Items.AddRange(new object[27]
		{
			"Български",
			"简体中文",
			"Čeština",
			"Dansk",
			"Nederlands",
			"English (United States)",
			"Eesti",
			"Suomi",
			"Français",
			"Deutsch",
			"Ελλάδα",
			"Magyar",
			"Italiano",
			"日本語",
			"Latviešu",
			"Lietuvių",
			"Polski",
			"Português (Portugal)",
			"Português (Brasil)",
			"Română",
			"Русский",
			"Slovenčina",
			"Slovenščina",
			"Español",
			"Svenska",
			"Türkçe",
			"Українська"
		});
		cbbUILanguage.Location = new Point(188, 15);
		cbbUILanguage.Name = "cbbUILanguage";
		cbbUILanguage.Size = new Size(200, 33);
		cbbUILanguage.TabIndex = 178;
		cbbUILanguage.TabStop = false;
		cbbUILanguage.Text = "English (United States)";
		cbbUILanguage.SelectedIndexChanged += cbbUILanguage_SelectedIndexChanged;
		base.AutoScaleDimensions = new SizeF(6f, 13f);
		base.AutoScaleMode = AutoScaleMode.Font;
		AutoSizeMode = AutoSizeMode.GrowAndShrink;
		BackColor = Color.FromArgb(27, 28, 33);
		base.ClientSize = new Size(626, 554);
		ControlBox = false;
		base.Controls.Add(pbFlag);
		base.Controls.Add(cbbUILanguage);
		base.Controls.Add(pnProUser);
		base.Controls.Add(btnExit);
		base.Controls.Add(lbProRegistration);
		base.Controls.Add(lbRegistration);
		base.Controls.Add(lbInstructions);
		base.Controls.Add(pnFreeUser);
		DoubleBuffered = true;
		ForeColor = SystemColors.Window;
		FormBorderStyle = FormBorderStyle.None;
		base.Icon = (Icon)componentResourceManager.GetObject("$this.Icon");
		MaximizeBox = false;
		MinimizeBox = false;
		base.Name = "LoginDialog";
		Opacity = 0.0;
		StartPosition = FormStartPosition.CenterScreen;
		Text = "See Resulting Window";
		FormClosed += LoginDialog_FormClosed;
		base.Load += LoginDialog_Load;
		base.Shown += LoginDialog_Shown;
		base.Paint += LoginDialog_Paint;
		base.MouseDown += LoginDialog_MouseDown;
		base.MouseMove += LoginDialog_MouseMove;
		base.MouseUp += LoginDialog_MouseUp;
		pnProUser.ResumeLayout(false);
		pnProUser.PerformLayout();
		pnFreeUser.ResumeLayout(false);
		pnFreeUser.PerformLayout();
		((ISupportInitialize)pbFlag).EndInit();
		ResumeLayout(false);
		PerformLayout();
	}
}
