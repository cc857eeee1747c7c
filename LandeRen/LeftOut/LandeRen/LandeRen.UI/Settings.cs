/*
 * Switches the settings window between its module views: tweaks, custom folders, utility,
 * whitelist, user log, command lines and quarantine. Each Configure method records the active view
 * in CurrentCtrl, stops the one-second timer unless StartUp is set, calls ResetModuleButtons
 * before colouring its own button blue, and fills the header and counter labels from the
 * CurrentData.RM resource strings. The four grid views share one txtSearch box, which each moves
 * into its own panel above its grid before loading rows. Every view ends by bringing pnButtons and
 * then its own panel to the front.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Data.SQLite;
using System.Net.NetworkInformation;
using Newtonsoft.Json;
using Microsoft.Win32;
using log4net;
using LandeRen.API;
using System.ServiceProcess;
using Mono.Cecil.Cil;
using Features;
using System.Security.Cryptography;

namespace LandeRen
{
    internal partial class Settings : System.Windows.Forms.Form
    {

        /// <summary>
        /// Shows the tweaks panel with the whitelist reset button and puts keyboard focus on
        /// pbTPNo1.
        /// </summary>
        private void ConfigureTweaksView()
        {
            // CurrentCtrl holds the view as a byte, so the CurCtrol member is cast down before
            // storing.
            CurrentCtrl = (byte)CurCtrol.Tweaks;

            // Outside start-up the one-second timer is switched off while this view is active;
            // during start-up its state is left unchanged.
            if (StartUp == false)
                tmSettingsOneSecondTimer.Enabled = false;

            // Runs before the line below, so this view's blue highlight is applied after whatever
            // ResetModuleButtons sets on the buttons.
            ResetModuleButtons();
            btnTweaks.BackColor = Colors.BlueColor;
            lbHeader.Text = CurrentData.RM.GetString("tweaks");
            lbRed.Visible = false;
            lbThreatsBlocked.Text = CurrentData.RM.GetString("threatsblocked") + ": " + LocalSettings._ThreatsBlocked;

            btnResetWhiteList.Visible = true;

            // pnButtons comes forward first and the module panel second, so the panel ends on top
            // of the z-order where the two overlap.
            pnButtons.BringToFront();
            pnTweaks.BringToFront();
            pnTweaks.Visible = true;
            pbTPNo1.Focus();
        }

        /// <summary>
        /// Shows the custom-folders panel, whose contents depend on whether custom folders are
        /// enabled in LocalSettings.
        /// </summary>
        private void ConfigureCustomView()
        {
            CurrentCtrl = (byte)CurCtrol.Custom;

            if (StartUp == false)
                tmSettingsOneSecondTimer.Enabled = false;

            ResetModuleButtons();
            btnCustom.BackColor = Colors.BlueColor;
            lbHeader.Text = CurrentData.RM.GetString("custom");
            lbRed.Visible = false;
            lbThreatsBlocked.Text = CurrentData.RM.GetString("threatsblocked") + ": " + LocalSettings._ThreatsBlocked;

            btnEnableCustomFolders.Visible = true;

            // When enabled, the allow and block trees with their icons and labels are shown and
            // the instruction labels are hidden. The enable button is relabelled with the
            // "modifies" string.
            if (LocalSettings._EnableCustomFolders == true)
            {
                pbVSON.Visible = true;
                pbVSOFF.Visible = true;
                lbVSON.Visible = true;
                lbVSOFF.Visible = true;

                lbAllow.Visible = true;
                lbBlock.Visible = true;

                tvVSON.Visible = true;
                tvVSOFF.Visible = true;

                lbCustomFolders.Visible = false;
                lbCustomFoldersInstructions1.Visible = false;
                lbCustomFoldersInstructions2.Visible = false;
                btnResetCustomFolders.Visible = true;
                btnEnableCustomFolders.Text = CurrentData.RM.GetString("modifies");
            }
            else
            {
                // When disabled, only the explanatory labels show. The reset button and the enable
                // button's text are not touched in this branch.
                pbVSON.Visible = false;
                pbVSOFF.Visible = false;
                lbVSON.Visible = false;
                lbVSOFF.Visible = false;

                lbAllow.Visible = false;
                lbBlock.Visible = false;

                tvVSON.Visible = false;
                tvVSOFF.Visible = false;

                lbCustomFolders.Visible = true;
                lbCustomFoldersInstructions1.Visible = true;
                lbCustomFoldersInstructions2.Visible = true;
            }

            pnButtons.BringToFront();
            pnCustom.BringToFront();
            // When custom folders are on, pnCustom.Visible is not set here and LoadViewsVSON is
            // called instead. Otherwise the panel is made visible directly.
            if (LocalSettings._EnableCustomFolders)
                LoadViewsVSON();
            else
                pnCustom.Visible = true;

        }

        /// <summary>
        /// Shows the utility panel and focuses the first password box.
        /// </summary>
        private void ConfigureUtilityView()
        {
            CurrentCtrl = (byte)CurCtrol.Utility;

            if (StartUp == false)
                tmSettingsOneSecondTimer.Enabled = false;

            ResetModuleButtons();
            btnUtility.BackColor = Colors.BlueColor;
            lbHeader.Text = CurrentData.RM.GetString("utility");
            lbRed.Visible = false;
            lbThreatsBlocked.Text = CurrentData.RM.GetString("threatsblocked") + ": " + LocalSettings._ThreatsBlocked;

            // With no stored password (null or empty) the clear-password button is hidden. Nothing
            // here makes it visible again when a password exists.
            if (string.IsNullOrEmpty(LocalSettings._Password))
                btnClearPassword.Visible = false;

            btnPerUserSettings.Visible = true;

            pnButtons.BringToFront();
            pnUtility.BringToFront();
            pnUtility.Visible = true;
            txtPass1.Focus();
        }

        /// <summary>
        /// Shows the whitelist grid, fed through bsWhitelist, and turns the raw action codes into
        /// localized text.
        /// </summary>
        private void ConfigureWhitelistView()
        {
            CurrentCtrl = (byte)CurCtrol.Whitelist;

            if (StartUp == false)
                tmSettingsOneSecondTimer.Enabled = false;

            FormatDataGrids(bsWhitelist, "where");

            // txtSearch is one control shared by all grid views. Assigning Parent moves it into
            // this panel.
            txtSearch.Parent = pnWhitelist;
            // The panel takes pnBasic's size and left edge, and the grid fills the rest below the
            // search box. For example, a 600x400 panel with a 20-pixel search box gives a 600x380
            // grid at y = 20.
            pnWhitelist.Size = pnBasic.Size;
            pnWhitelist.Left = pnBasic.Left;
            dgvWhitelist.Size = new Size(pnWhitelist.Size.Width, pnWhitelist.Height - txtSearch.Height);
            txtSearch.Width = pnWhitelist.Width;
            txtSearch.Location = new Point(0, 0);
            dgvWhitelist.Location = new Point(0, txtSearch.Height);

            ResetModuleButtons();
            btnWhitelist.BackColor = Colors.BlueColor;
            lbWhitelistCount.BackColor = Colors.BlueColor;

            lbRed.Visible = false;
            lbThreatsBlocked.Text = CurrentData.RM.GetString("threatsblocked") + ": " + LocalSettings._ThreatsBlocked;
            lbHeader.Text = CurrentData.RM.GetString("whitelist");
            btnResetWhiteList.Visible = true;

            // Rows must be loaded before the sort and the rewrite loop, which only act on rows
            // already in the grid.
            LoadWhitelist();

            // Sorting by process name happens before the loop, so the loop walks the rows in the
            // order shown.
            dgvWhitelist.Sort(dgvWhitelist.Columns["processname"], ListSortDirection.Ascending);

			foreach(DataGridViewRow r in dgvWhitelist.Rows)
			{
                // A negative action becomes the "notfound" text and a positive one the "blocked"
                // text. Zero keeps its value and blanks the notify cell instead.
                if(Convert.ToInt32(r.Cells["action"].Value) < 0)
                    r.Cells["action"].Value = CurrentData.RM.GetString("notfound");
                else if (Convert.ToInt32(r.Cells["action"].Value) > 0)
                    r.Cells["action"].Value = CurrentData.RM.GetString("blocked");
                else
                    r.Cells["notify"].Value = string.Empty;

                // ".exe" is appended before searching, so IndexOf always finds a match and
                // Substring never gets -1. "C:\app\run.exe" gives "C:\app\run", and a path with no
                // ".exe" is copied whole.
                if (Convert.ToString(r.Cells["parentprocess"].Value).Contains("explorer"))
                    r.Cells["notify"].Value = Convert.ToString(r.Cells["filepath"].Value).Substring(0, (Convert.ToString(r.Cells["filepath"].Value) + ".exe").IndexOf(".exe"));
            }

            pnButtons.BringToFront();
            pnWhitelist.BringToFront();
            pnWhitelist.Visible = true;
        }

        /// <summary>
        /// Shows the user-log grid. The lbRed text is set here but the label stays hidden.
        /// </summary>
        private void ConfigureUserLogView()
        {
            CurrentCtrl = (byte)CurCtrol.UserLog;

            if (StartUp == false)
                tmSettingsOneSecondTimer.Enabled = false;

            FormatDataGrids(bsUserLog, "rule");

            txtSearch.Parent = pnUserLog;
            pnUserLog.Size = pnBasic.Size;
            pnUserLog.Left = pnBasic.Left;
            dgvUserLog.Size = new Size(pnUserLog.Size.Width, pnUserLog.Height - txtSearch.Height);
            txtSearch.Width = pnUserLog.Width;
            txtSearch.Location = new Point(0, 0);
            dgvUserLog.Location = new Point(0, txtSearch.Height);

            ResetModuleButtons();
            btnUserLog.BackColor = Colors.BlueColor;

            lbRed.Visible = false;
            lbRed.Text = CurrentData.RM.GetString("clickitemoption");
            lbThreatsBlocked.Text = CurrentData.RM.GetString("userlog") + ": " + LocalSettings._ThreatsBlocked;
            lbHeader.Text = CurrentData.RM.GetString("userlog");
            btnClearUserLog.Visible = true;

            LoadUserLog();

            // The rows are sorted by action, descending, before the loop below rewrites cells.
            dgvUserLog.Sort(dgvUserLog.Columns["action"], ListSortDirection.Descending);

            foreach (DataGridViewRow r in dgvUserLog.Rows)
            {
                // The negative test reads the policy cell while the positive test reads the action
                // cell. The result goes to logaction or notify.
                if (Convert.ToInt32(r.Cells["policy"].Value) < 0)
                    r.Cells["logaction"].Value = CurrentData.RM.GetString("userlog");
                else if (Convert.ToInt32(r.Cells["action"].Value) > 0)
                    r.Cells["notify"].Value = CurrentData.RM.GetString("notice");
                else
                    r.Cells["notify"].Value = string.Empty;

                // Same trimming as the whitelist loop: the text before the first ".exe" in
                // filepath goes into notify for explorer rows.
                if (Convert.ToString(r.Cells["processname"].Value).Contains("explorer"))
                    r.Cells["notify"].Value = Convert.ToString(r.Cells["filepath"].Value).Substring(0, (Convert.ToString(r.Cells["filepath"].Value) + ".exe").IndexOf(".exe"));
            }

            pnButtons.BringToFront();
            pnUserLog.BringToFront();
            pnUserLog.Visible = true;
        }

        /// <summary>
        /// Shows the command-line grid. No sort or cell rewriting is done in this view.
        /// </summary>
        private void ConfigureCommandLineView()
        {
            CurrentCtrl = (byte)CurCtrol.CommandLine;

            if (StartUp == false)
                tmSettingsOneSecondTimer.Enabled = false;

            FormatDataGrids(bsCommandLines, "script");

            txtSearch.Parent = pnCommandLines;
            pnCommandLines.Size = pnBasic.Size;
            pnCommandLines.Left = pnBasic.Left;
            dgvCommandLines.Size = new Size(pnCommandLines.Size.Width, pnCommandLines.Height - txtSearch.Height);
            txtSearch.Width = pnCommandLines.Width;
            txtSearch.Location = new Point(0, 0);
            dgvCommandLines.Location = new Point(0, txtSearch.Height);

            ResetModuleButtons();
            btnCommands.BackColor = Colors.BlueColor;
            lbCommandLinesCount.BackColor = Colors.BlueColor;
            lbRed.Visible = false;
            lbThreatsBlocked.Text = CurrentData.RM.GetString("commandlines") + ": " + LocalSettings._ThreatsBlocked;
            lbHeader.Text = CurrentData.RM.GetString("commandlines");
            btnClearCommandLines.Visible = true;

            LoadCommandLines();

            // The count comes from CurrentData.CommandLinesItems after LoadCommandLines has run,
            // so it reflects the rows just loaded.
            lbCommandLinesCount.Text = CurrentData.CommandLinesItems.Count.ToString();

            Check();

            pnButtons.BringToFront();
            pnCommandLines.BringToFront();
            pnCommandLines.Visible = true;
        }

        /// <summary>
        /// Shows the quarantine grid and rewrites policy codes into localized text.
        /// </summary>
        private void ConfigureQuarantineView()
        {
            CurrentCtrl = (byte)CurCtrol.Quarantine;

            if (StartUp == false)
                tmSettingsOneSecondTimer.Enabled = false;

            FormatDataGrids(bsQuarantine, "risk");

            txtSearch.Parent = pnQuarantine;
            pnQuarantine.Size = pnBasic.Size;
            pnQuarantine.Left = pnBasic.Left;
            dgvQuarantine.Size = new Size(pnQuarantine.Size.Width, pnQuarantine.Height - txtSearch.Height);
            txtSearch.Width = pnQuarantine.Width;
            txtSearch.Location = new Point(0, 0);
            dgvQuarantine.Location = new Point(0, txtSearch.Height);

            ResetModuleButtons();
            btnQuarantine.BackColor = Colors.BlueColor;
            lbHeader.Text = CurrentData.RM.GetString("quarantine");
            btnClearQuarantine.Visible = true;

            lbRed.Visible = false;
            lbThreatsBlocked.Text = CurrentData.RM.GetString("threatsblocked") + ": " + LocalSettings._ThreatsBlocked;

            LoadQuarantine();

            // The rows are sorted by file path, descending, before the loop below rewrites cells.
            dgvQuarantine.Sort(dgvQuarantine.Columns["pathtofile"], ListSortDirection.Descending);

            foreach (DataGridViewRow r in dgvQuarantine.Rows)
            {
                // A negative policy is replaced by the "notfound" text. A positive one leaves
                // policy as is and writes the "deny" text into the risk cell.
                if (Convert.ToInt32(r.Cells["policy"].Value) < 0)
                    r.Cells["policy"].Value = CurrentData.RM.GetString("notfound");
                else if (Convert.ToInt32(r.Cells["policy"].Value) > 0)
                    r.Cells["risk"].Value = CurrentData.RM.GetString("deny");
                else
                    r.Cells["notify"].Value = string.Empty;

                // For explorer rows the pathtofile cell is trimmed in place to the text before its
                // first ".exe", using the same append trick as the whitelist loop.
                if (Convert.ToString(r.Cells["processname"].Value).Contains("explorer"))
                    r.Cells["pathtofile"].Value = Convert.ToString(r.Cells["pathtofile"].Value).Substring(0, (Convert.ToString(r.Cells["pathtofile"].Value) + ".exe").IndexOf(".exe"));
            }

            pnButtons.BringToFront();
            pnQuarantine.BringToFront();
            pnQuarantine.Visible = true;
        }
    }
}
