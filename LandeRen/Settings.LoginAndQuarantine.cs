using LandeRen.API.Entities;

using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Resources;
using System.Windows.Forms;

//current class is part of the CyberLock namespace
namespace CyberLock
{
	/// <summary>
	/// Provides all commands for configuring options and settings.
	/// </summary>
	internal partial class Settings : Form
	{
		/*******************************   LOGIN METHODS    *************************************/

		/// <summary>
		/// Validates all input to login or register an account and applies all account information to the current.
		/// </summary>
		private void SubmitLogin()
		{
			AccountData cad;
			DateTime Today;

			try
			{
				//hide error message
				lbProError.Hide();

				//check for offline mode
				if (LocalSettings._OfflineMode)
				{
					lbProError.Text = CurrentData.RM.GetString("Offline_Mode");
					lbProError.Show();
					txtRegCode.Focus();
					return;
				}

				//check for internet connection
				if (!Utilities.CheckForConnectionToVoodooURL(3000))
				{
					lbProError.Text = CurrentData.RM.GetString("Err_NoConnection");

					//check if on-premise for alternative message
					if (LocalSettings._OnPremiseWMC.Length > 0) {
						lbProError.Text = CurrentData.RM.GetString("Err_CheckWebPortal");
					}

					lbProError.Show();
					txtRegCode.Focus();
					return;
				}

				//check for valid email
				if (string.IsNullOrEmpty(txtEmail.Text))
				{
					lbProError.Text = CurrentData.RM.GetString("Err_Email");
					lbProError.Show();
					txtEmail.Focus();
					return;
				}

				//check for valid product security key AND no subscription email
				if (string.IsNullOrEmpty(txtRegCode.Text) & !CurrentData.UsingProductKey(txtEmail.Text))
				{
					lbProError.Text = CurrentData.RM.GetString("Err_ProductSecKey");
					lbProError.Show();
					txtRegCode.Focus();
					return;
				}

				//current email and security key appear to be in an acceptable format

				//attempt to login to LorviTo
				LockControls();

				//check if another user has already logged in
				if (LorviTo.Instance.IsUserLoggedIn){
					//logout user
					LorviTo.Instance.Logout();
				}

				//check for subscription email
				if (CurrentData.UsingProductKey(txtEmail.Text))
				{
					//using a subscription email, so do not supply a security key
					_PreviousText = LorviTo.LoginPro(txtEmail.Text, "", CurrentData.CyberLockURL);
				}
				else
				{
					_PreviousText = LorviTo.LoginPro(txtEmail.Text, txtRegCode.Text, CurrentData.CyberLockURL);
				}

				if (!string.IsNullOrEmpty(_PreviousText))
				{
					//user login or registration failed
					lbProError.Text = CurrentData.RM.GetString("Err_Login");
					lbProError.Show();
					txtEmail.Focus();
					UnlockControls();
					return;

				}
				else
				{
					//user has logged in or is otherwise recognized by LorviTo service
					cad = LorviTo.GetAccountData(true);
				}

				//check for expired license
				Today = Utilities.GetNistTime();
				if (cad.DateExpires is object && Today > cad.DateExpires)
				{
					lbProError.Text = CurrentData.RM.GetString("Err_SubscriptExp");
					lbProError.Show();
					txtEmail.Focus();
					UnlockControls();
					return;
				}

				//check for excessive activations for subscription or product keys
				if (cad.Quantity > cad.MaxQuantity)
				{
					lbProError.Text = CurrentData.RM.GetString("Err_ExcessRegistrations");
					lbProError.Show();
					txtEmail.Focus();
					UnlockControls();
					return;
				}

				//valid login and registration
				if (!LorviTo.Instance.IsUserLoggedIn)
				{
					return;
				}

				//close login panel silently and return to SiriusGPT console

				//set opacitiy to zero to avoid visual client server off and on
				this.Opacity = 0;

				//notify user of success via main
				_Main.OpenMiniPrompt(CurrentData.RM.GetString("msgFirstRun"));

				//update local settings
				LocalSettings.LoadSettingsIntoVariables();

				//check for pro user
				LocalSettings._CyberLockPro = LorviTo.IsProUser();

				LocalSettings._Email = txtEmail.Text;
				LocalSettings._RegCode = txtRegCode.Text;
				LorviTo.GetExpirationDate();

				LocalSettings.SaveSettingsToFile();

				TimeSpan DaysToGo = LocalSettings._RegExpires.Subtract(DateTime.Now);
				lbRegisterStatus.Text = CurrentData.RM.GetString("msgRegisteredTo");
				lbRegisterInfo1.Text = CurrentData.RM.GetString("msgRegisteredTo") + " " + LocalSettings._RegExpires.ToString("d") + "msgUntil";
				if (LocalSettings._RegExpires < DateTime.Now)
				{
					lbRegisterInfo1.Visible = false;
				}

				lbRegisterInfo2.Text = CurrentData.RM.GetString("msgKeyExpires") + " " + DaysToGo.Days.ToString() + " " + CurrentData.RM.GetString("msgDays");
				if (LocalSettings._RegExpires < DateTime.Now) {
					lbRegisterInfo2.Visible = false;
				}

				lbRegisterInfo3.Text = CurrentData.RM.GetString("msgRegisteredTo");

				//reset buttons text status
				btnRenew.Text = CurrentData.RM.GetString("RenewPro") + Environment.NewLine + CurrentData.RM.GetString("msgNow");
				btnSubmit.Text = CurrentData.RM.GetString("Submit");

				//register device for file association with this computer
				LorviTo.RegisterDevice();

				//reenable all form controls
				UnlockControls();

				if (LocalSettings._ShowSiriusGPTTrayIcon)
					_Main.SiriusGPTTrayIcon.Visible = true;

				if (_Main.InvokeRequired)
				{
					_Main.BeginInvoke(new Main.SetModeDelegate(_Main.SetMode), (VSMode)LocalSettings._SavedMode);
				}
				else
				{
					_Main.SetMode((VSMode)LocalSettings._SavedMode);
				}

				this.Close();
			}
			catch (Exception ex)
			{
				DeveloperLog.LogError("Error in btnSubmit_Click method: " + ex.Message + System.Environment.NewLine + ex.StackTrace);
			}
		}
		
		/// <summary>
		/// Disables all login and navigation controls.
		/// </summary>
		private void LockControls()
		{
			txtEmail.Enabled = false;
			txtRegCode.Enabled = false;
			btnResetWhiteList.Enabled = false;
			btnUpdate.Enabled = false;
			btnRenew.Enabled = false;
			btnSubmit.Enabled = false;
			btnResetRegistration.Enabled = false;
			btnClose.Enabled = false;
			Cursor = Cursors.WaitCursor;
		}
		/// <summary>
		/// Enables all login and navigation controls.
		/// </summary>
		private void UnlockControls()
		{
			txtEmail.Enabled = true;
			if (!CurrentData.UsingProductKey(LocalSettings._Email))
			{
				txtRegCode.Enabled = true;
			}
			btnResetWhiteList.Enabled = true;
			btnUpdate.Enabled = true;
			btnRenew.Enabled = true;
			btnSubmit.Enabled = true;
			btnResetRegistration.Enabled = true;
			btnClose.Enabled = true;
			Cursor = Cursors.Default;
		}
		/// <summary>
		/// Asks for confirmation, resets all registration settings and exits the application.
		/// </summary>
		private void btnReset_Click(System.Object c, System.EventArgs e)
		{
			try
			{
				if (MessageBox.Show(CurrentData.RM.GetString("msgResetConfirm") + Environment.NewLine + Environment.NewLine + CurrentData.RM.GetString("Question") + Environment.NewLine + Environment.NewLine + CurrentData.RM.GetString("DeleteAllSettings"), CurrentData.RM.GetString("AreYouSure"), MessageBoxButtons.YesNo) == DialogResult.Yes)
				{
					Visible = false;
					ResetSettings();
					Application.Exit();
				}
			}
			catch (Exception ex)
			{
				DeveloperLog.LogError("Exception in btnReset_Click method: " + ex.Message + Environment.NewLine + ex.StackTrace);
			}
		}
		/// <summary>
		/// Removes all configured registration information from settings and logs out of LorviTo.
		/// </summary>
		private void ResetSettings()
		{
			try
			{
				//check if another user has already logged in
				if (LorviTo.Instance.IsUserLoggedIn){
					//logout user
					LorviTo.Instance.Logout();
				}

				LocalSettings._Email = null;
				VSSettings.SetStringItem("Email", LocalSettings._Email);
				LocalSettings._RegCode = null;
				VSSettings.SetStringItem("ActivationKey", LocalSettings._RegCode);
				LocalSettings._RegExpires = DateTime.MinValue;
				VSSettings.SetDateTimeItem("ExpiryDate", LocalSettings._RegExpires);
				LocalSettings._CyberLockPro = false;
				VSSettings.SetBooleanItem("FullyActivated", false);
				LocalSettings._FirstRun = false;
				VSSettings.SetBooleanItem("FirstRun", LocalSettings._FirstRun);
				if (File.Exists(Environment.CurrentDirectory + @"\settings.xml"))
				{
					File.Delete(Environment.CurrentDirectory + @"\settings.xml");
				}
			}
			catch (Exception ex)
			{
				DeveloperLog.LogError("Exception in ResetSettings method: " + ex.Message + Environment.NewLine + ex.StackTrace);
			}
		}

		/*******************************   QUARANTINE METHODS    *************************************/

		/// <summary>
		/// Displays Quarantine context menu.
		/// </summary>
		private void dgvQuarantine_MouseDown(System.Object c, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left | e.Button == MouseButtons.Right)
			{
				dgvQuarantine.ClearSelection();
				_HitTestInfo = dgvQuarantine.HitTest(e.X, e.Y);
				if (_HitTestInfo.Type != DataGridViewHitTestType.Cell)
				{
					return;
				}
				dgvQuarantine.Rows[_HitTestInfo.RowIndex].Selected = true;
				if (e.Button == MouseButtons.Right)
				{
					mnuQuarantine.Show(dgvQuarantine, new Point(e.X, e.Y));
				}
			}
		}

		private void dgvQuarantine_SelectionChanged(System.Object c, MouseEventArgs e)
		{
			try
			{
				dgvQuarantine.Select();
			}
			catch (Exception ex)
			{
				DeveloperLog.LogError("Error in dgvQuarantine_SelectionChanged method: " + ex.Message + " @ " + ex.StackTrace);
			}
		}
		
		private void dgvQuarantine_CellFormatting(System.Object c, DataGridViewCellFormattingEventArgs e)
		{
			if (e.RowIndex < 0 | e.ColumnIndex < 0)
				return;

			if (dgvQuarantine.Columns[e.ColumnIndex].Name == "Verdict")
			{
				string Verdict = (e.Value == null) ? string.Empty : e.Value.ToString() ?? string.Empty;
				if (Verdict.Contains(CurrentData.RM.GetString("Malicious")) || Verdict.Equals(CurrentData.RM.GetString("BlacklistedFile")))
					e.CellStyle.ForeColor = Colors.RedTextColor;
			}
			else if (dgvQuarantine.Columns[e.ColumnIndex].Name == "Notes")
			{
				string Notes = (e.Value == null) ? string.Empty : e.Value.ToString() ?? string.Empty;
				if (Notes.Equals(CurrentData.RM.GetString("Blacklisted")))
					e.CellStyle.ForeColor = Colors.BlueColor;
				else if (!string.IsNullOrEmpty(Notes))
					e.CellStyle.ForeColor = Colors.RedTextColor;
			}
		}

		private void NoActionToolStripMenuItem_Click(object sender, EventArgs e)
		{

		}

		private void RestoreToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				string Name = Convert.ToString(dgvQuarantine.Rows[_HitTestInfo.RowIndex].Cells["ID"].Value);
				string temp = Convert.ToString(dgvQuarantine.Rows[_HitTestInfo.RowIndex].Cells["Summary"].Value);
				string filepath = Convert.ToString(dgvQuarantine.Rows[_HitTestInfo.RowIndex].Cells["hashRow"].Value);
				string QuarantinePath = (CurrentData.QuarantinePath + Name + ".quarantine");
				if (MessageBox.Show(CurrentData.RM.GetString("QuarantinedFile") + Environment.NewLine + Environment.NewLine + temp, CurrentData.RM.GetString("RestoreFile"), MessageBoxButtons.YesNo) == DialogResult.Yes)
				{
					if (File.Exists(QuarantinePath))
					{
						CSM.Get().RestoreQuarantineFile(QuarantinePath, temp);
					}

					CurrentData.RemoveFromQuarantineLog(new ProcessItem(DateTime.Now, CurrentData._CurrentUser, "Full", 0, 0u, Name, temp, filepath, null, null, 0L, 0u, null, null, 0, 0, 0, 0.0, 0, 0, 0, null, 0, 0, 0, 0));

					RefreshQuarantineGrid();

					dgvQuarantine.Sort(dgvQuarantine.Columns["QuarantineDateIsolated"], ListSortDirection.Descending);

					MessageBox.Show(CurrentData.RM.GetString("msgFileRestored") + Environment.NewLine + Environment.NewLine + temp, CurrentData.RM.GetString("RestoreFile"), MessageBoxButtons.OK);
				}
			}
			catch (Exception ex)
			{
				DeveloperLog.LogError("Exception in RestoreToolStripMenuItem_Click method: " + ex.Message + " @ " + ex.StackTrace);
			}
		}
	}
}
