/*
 * Backs the settings window's custom title bar and its maintenance buttons. The top bar, Maximize,
 * Backup, Restore and Close buttons share one drag sequence: MouseDown passes the event to
 * MoveControlBox, MouseMove calls MoveControlHandle, and MouseUp calls UpForms. Maximize, Backup
 * and Restore clicks and a title double-click all flip the maximize flag. The remaining handlers
 * reset the trusted list, check for updates, reset stored settings, and copy the whitelist or
 * settings file to and from the user's desktop, showing the main form's mini prompt while they
 * work.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace CyberLock {
  internal partial class Settings : Form {

    /// <summary>
    /// Inverts LocalSettings._MaximizeSettings before calling ShowFullScreen, so each call switches
    /// the state: false becomes true on the first call and goes back to false on the next.
    /// </summary>
    private void UpdateWindowRestoreControl() {
      LocalSettings._MaximizeSettings = LocalSettings._MaximizeSettings ? false : true;
      ShowFullScreen();
    }

    /// <summary>
    /// Drag start; the matching MouseMove and MouseUp handlers below continue and end the same
    /// sequence.
    /// </summary>
    void TopBar_MouseDown(object sender, MouseEventArgs e) {
      MoveControlBox(e);
    }
    void TopBar_MouseMove(object sender, MouseEventArgs e) {
      MoveControlHandle();
    }
    void TopBar_MouseUp(object sender, MouseEventArgs e) {
      UpForms();
    }
    void btnMaximize_Click(object sender, EventArgs e) {
      UpdateWindowRestoreControl();
    }
    /// <summary>
    /// The buttons reuse the top bar's drag handlers, so a drag that starts on a button behaves
    /// like one that starts on the bar.
    /// </summary>
    void btnMaximize_MouseDown(object sender, MouseEventArgs e) {
      MoveControlBox(e);
    }
    void btnMaximize_MouseMove(object sender, MouseEventArgs e) {
      MoveControlHandle();
    }
    void btnMaximize_MouseUp(object sender, MouseEventArgs e) {
      UpForms();
    }
    void btnBackup_MouseDown(object sender, MouseEventArgs e) {
      MoveControlBox(e);
    }
    void btnBackup_MouseMove(object sender, MouseEventArgs e) {
      MoveControlHandle();
    }
    void btnBackup_MouseUp(object sender, MouseEventArgs e) {
      UpForms();
    }
    void btnBackup_Click(object sender, EventArgs e) {
      UpdateWindowRestoreControl();
    }

    void btnRestore_MouseDown(object sender, MouseEventArgs e) {
      MoveControlBox(e);
    }
    void btnRestore_MouseMove(object sender, MouseEventArgs e) {
      MoveControlHandle();
    }
    void btnRestore_MouseUp(object sender, MouseEventArgs e) {
      UpForms();
    }
    void btnRestore_Click(object sender, EventArgs e) {
      UpdateWindowRestoreControl();
    }
    void btnClose_MouseDown(object sender, MouseEventArgs e) {
      MoveControlBox(e);
    }
    void btnClose_MouseMove(object sender, MouseEventArgs e) {
      MoveControlHandle();
    }
    void btnClose_MouseUp(object sender, MouseEventArgs e) {
      UpForms();
    }
    void lbTitle_DoubleClick(object sender, EventArgs e) {
      UpdateWindowRestoreControl();
    }
    void btnResetWhitelist_Click(object sender, EventArgs e) {
      // A reset is refused while a snapshot scan is running; the user gets a warning and nothing
      // is changed.
      if(CurrentData.SnapshotScanRunning) {
        MessageBox.Show(CurrentData.RM.GetString("rm185") + Environment.NewLine + Environment.NewLine + CurrentData.RM.GetString("rm186"), CurrentData.RM.GetString("rm187"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
        return;
      }
      ResetWhitelist();
    }
    /// <summary>
    /// Only the first Yes starts the reset. The second prompt only decides whether the user log is
    /// cleared, and the reset continues after either answer.
    /// </summary>
    void ResetWhitelist() {
      try {
        if(MessageBox.Show(CurrentData.RM.GetString("rm184"), CurrentData.RM.GetString("rm183"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes) {
          if(MessageBox.Show(CurrentData.RM.GetString("rm184"), CurrentData.RM.GetString("rm183"), MessageBoxButtons.YesNo) == DialogResult.Yes) {
            CurrentData.ClearUserLog();
          }
          // ResettingWhitelist stays true from here until the success path or the catch block sets
          // it back to false.
          CurrentData.ResettingWhitelist = true;
          Visible = false;
          _Main.OpenMiniPrompt(CurrentData.RM.GetString("rm181"));
          CurrentData.ResetWhiteListNow();
          CurrentData.RecentBlockedProcesses.Clear();
          // Both automatic refreshes stay off while the list is rebuilt; the finally block turns
          // them back on.
          _UserLogRefreshEnabled = false;
          _WhitelistRefreshEnabled = false;
          _Main.MiniPromptForm.lbMessage.Text = CurrentData.RM.GetString("rm181");
          CSM.Get().TakeSnapshot(LocalSettings._OfflineMode);
          // The connection check runs on every reset. Its result, together with offline mode,
          // decides whether the database update, the advanced snapshot and the later manual scan
          // run.
          CurrentData.InternetIsActive = Utilities.CheckForInternetConnection(3000);
          if(!LocalSettings._OfflineMode && CurrentData.InternetIsActive) {
            SQL.UpdateLandeRenVariablesFromSQLDatabase();
            _Main.TakeAdvancedSnapshot();
          }
          _Main.CloseMiniPrompt();
          // These steps run after the snapshots: the sync is marked as pending, and then the list
          // is reloaded so the count label shows the new item count.
          _WhitelistSyncNeeded = true;
          CurrentData.MarkWhitelistCloudSyncPending();
          CurrentData.LoadWhiteListItems();
          btnWhitelist.Text = CurrentData.RM.GetString("rm186");
          lbWhitelistCount.Text = CurrentData.WhiteListedItems.Count.ToString();
          DeveloperLog.LogInfo("Trusted-list reset completed.");
          CurrentData.ResettingWhitelist = false;

          // The scan runs only if the feature flag is on, the connection check succeeded and
          // offline mode is off.
          if(LocalSettings._EnableSiriusGPT && CurrentData.InternetIsActive && !LocalSettings._OfflineMode) {
            ScannerService.RunManualSnapshotScan();
          }
          Close();
        }
      }
      catch(Exception ex) {
        DeveloperLog.LogError("ResetWhitelist: " + ex.Message + " >> " + ex.StackTrace);
        _Main.CloseMiniPrompt();
        CurrentData.ResettingWhitelist = false;
        Visible = true;
      }
      finally {
        _UserLogRefreshEnabled = true;
        RefreshUserLog();
        _WhitelistRefreshEnabled = true;
        RefreshWhitelistData();
      }
    }
    void btnUpdate_Click(object sender, EventArgs e) {
      try {
        string text = Utilities.CheckForUpdate();
        // This exact sentinel string gets the warning message. Any other result longer than two
        // characters is shown in the prompt as update text, and anything shorter only changes the
        // button caption.
        if(text.Equals("-500.500.500.500")) {
          MessageBox.Show(CurrentData.RM.GetString("rm181") + Environment.NewLine + Environment.NewLine + CurrentData.RM.GetString("rm179"), CurrentData.RM.GetString("rm179"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
        else if(text.Length > 2) {
          if(MessageBox.Show(CurrentData.RM.GetString("rm179") + text + CurrentData.RM.GetString("rm185") + Environment.NewLine + Environment.NewLine + CurrentData.RM.GetString("rm182"), CurrentData.RM.GetString("rm179"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes) {
            _Main.BackgroundWorkerUpdateCheckHandler();
            Close();
          }
        }
        else {
          btnUpdate.Text = CurrentData.RM.GetString("rm182");
        }
      }
      catch(Exception ex) {
        DeveloperLog.LogError("Update: " + ex.Message + " >> " + ex.StackTrace);
      }
    }

    void btnClearAppData_Click(object sender, EventArgs e) {
      try {
        DialogResult result = MessageBox.Show(CurrentData.RM.GetString("rm181"), CurrentData.RM.GetString("rm181"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
        if(result == DialogResult.Yes) {
          Visible = false;
          _Main.OpenMiniPrompt(CurrentData.RM.GetString("rm177"));
          // The stored settings are reset first. The main form's current position is then written
          // back, so the window keeps its place after the reset.
          VSSettings.Reset();
          LocalSettings._FormTop = _Main.Top;
          LocalSettings._FormLeft = _Main.Left;
          VSSettings.SetIntegerItem("_AppLeft", LocalSettings._FormLeft);
          VSSettings.SetIntegerItem("_AppTop", LocalSettings._FormTop);
          _Main.CloseMiniPrompt();
          Close();
        }
      }
      catch(Exception ex) {
        DeveloperLog.LogError("Reset: " + ex.Message + " >> " + ex.StackTrace);
      }
    }

    void btnWLBackup_Click(object sender, EventArgs e) {
      string path = Paths.WhitelistPath;
      string backUpFilePath = CurrentData.userDesktop + "\\Whitelist.c2l";
      // The overwrite prompt appears only when a backup file already exists on the desktop. Any
      // answer other than Yes cancels, and the copy overwrites the file.
      if(File.Exists(backUpFilePath) && MessageBox.Show(CurrentData.RM.GetString("rm179") + Environment.NewLine + Environment.NewLine + CurrentData.RM.GetString("rm185"), CurrentData.RM.GetString("rm185"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes) {
        return;
      }
      _Main.OpenMiniPrompt(CurrentData.RM.GetString("rm180"));
      UpdateTextBoxWhitelist();
      File.Copy(path, backUpFilePath, true);
      _Main.CloseMiniPrompt();
    }
    /// <summary>
    /// Same flow as the whitelist backup, but it copies the settings file to Settings.cls.
    /// </summary>
    void btnSettingsBackup_Click(object sender, EventArgs e) {
      string path = Paths.SettingsPath;
      string backUpFilePath = CurrentData.userDesktop + "\\Settings.cls";
      if(File.Exists(backUpFilePath) && MessageBox.Show(CurrentData.RM.GetString("rm185") + Environment.NewLine + Environment.NewLine + CurrentData.RM.GetString("rm182"), CurrentData.RM.GetString("rm185"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes) {
        return;
      }
      _Main.OpenMiniPrompt(CurrentData.RM.GetString("rm176"));
      UpdateTextBoxWhitelist();
      File.Copy(path, backUpFilePath, true);
      _Main.CloseMiniPrompt();
    }
    void btnRestoreWhitelist_Click(object sender, EventArgs e) {
      using(OpenFileDialog openFileDialog = new OpenFileDialog()) {
        openFileDialog.Title = "rm175";
        openFileDialog.InitialDirectory = CurrentData.userDesktop;
        openFileDialog.Filter = "All Files (*.*)|*.*|Whitelist Backup (*.c2l)|*.c2l";
        openFileDialog.FilterIndex = 2;
        openFileDialog.RestoreDirectory = true;
        // Only Cancel aborts here; any other dialog result goes on to the restore.
        if(openFileDialog.ShowDialog() == DialogResult.Cancel) {
          return;
        }
        string selectedFile = Path.GetFullPath(openFileDialog.FileName);
        string path = Paths.WhitelistPath;
        // Nothing is restored if no whitelist file exists at the destination, or if the user
        // declines the warning.
        if(!File.Exists(path) || MessageBox.Show(CurrentData.RM.GetString("rm178"), CurrentData.RM.GetString("rm184"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes) {
          return;
        }
        Visible = false;
        // The extension check is case-sensitive, so a file named with .C2L goes to the extra
        // confirmation branch.
        if(selectedFile.EndsWith(".c2l")) {
          File.Copy(selectedFile, path, true);
          CurrentData.RestoreWhiteList();
          MessageBox.Show(CurrentData.RM.GetString("rm175"), "rm176", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        else if(MessageBox.Show(CurrentData.RM.GetString("rm177") + Environment.NewLine + Environment.NewLine + CurrentData.RM.GetString("rm184"), CurrentData.RM.GetString("rm184"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes) {
          File.Copy(selectedFile, path, true);
          CurrentData.RestoreWhiteList();
          MessageBox.Show(CurrentData.RM.GetString("rm177"), "rm178", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        // Runs even when the user declines the extra confirmation, because the window was already
        // hidden above.
        Close();
      }
    }

  }
}
