/*
 * Handles the settings form's events and keeps its data grids in step with the stored data. The
 * custom-folder button switches between two layouts, saves the flag, and rebuilds the folder trees
 * when they are shown. The attack-chain grid paints column 3 itself, drawing each chain as process
 * names joined by arrows whose colours come from a series of process checks. Each Refresh* method
 * moves itself onto the UI thread with BeginInvoke. Its Perform* partner then rebinds a
 * BindingSource to a fresh table, but only while that grid's tab index is selected. The search box
 * filters whichever BindingSource and format string ApplySearchFilter last stored.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using LandeRen.API;

namespace CyberLock
{
    internal partial class Settings : Form
    {
        #region Controls Events

        /// <summary>
        /// The branch depends on the current value of LocalSettings._EnableCustomFolders, and each
        /// branch sets the opposite value. When the flag is true, the folder trees and their legend
        /// are hidden, the instruction labels are shown, and the Program Files and System32 toggles
        /// are enabled again. When it is false, the reverse happens and the trees are rebuilt.
        /// </summary>
        private void btnEnableCustomFolders_Click(object sender, EventArgs e)
        {
            if (LocalSettings._EnableCustomFolders)
            {
                lbCustomFolders.Visible = true;
                lbCustomFoldersInstructions1.Visible = true;
                lbCustomFoldersInstructions2.Visible = true;

                btnResetCustomFolders.Visible = false;

                tglAllowProgramFiles.Enabled = true;
                tglAllowSystem32.Enabled = true;

                pbVSON.Visible = false;
                pbVSOFF.Visible = false;
                lbVSON.Visible = false;
                lbVSOFF.Visible = false;
                lbAllow.Visible = false;
                lbBlock.Visible = false;

                tvVSON.Visible = false;
                tvVSOFF.Visible = false;

                // The in-memory flag and the stored item are updated together, so the flag that
                // picks the branch on the next click agrees with the saved setting.
                LocalSettings._EnableCustomFolders = false;
                VSSettings.SetBooleanItem("EnableCustomFolders", false);
                btnEnableCustomFolders.Text = CurrentData.RM.GetString("_IDisableCustomFolders");
            }
            else
            {
                lbCustomFolders.Visible = false;
                lbCustomFoldersInstructions1.Visible = false;
                lbCustomFoldersInstructions2.Visible = false;

                btnResetCustomFolders.Visible = true;

                tglAllowProgramFiles.Enabled = false;
                tglAllowSystem32.Enabled = false;

                pbVSON.Visible = true;
                pbVSOFF.Visible = true;
                lbVSON.Visible = true;
                lbVSOFF.Visible = true;
                lbAllow.Visible = true;
                lbBlock.Visible = true;

                tvVSON.Visible = true;
                tvVSOFF.Visible = true;

                LocalSettings._EnableCustomFolders = true;
                VSSettings.SetBooleanItem("EnableCustomFolders", true);
                btnEnableCustomFolders.Text = CurrentData.RM.GetString("_IEnableCustomFolders");

                // CreateTree runs only in the branch that makes the trees visible. The other
                // branch leaves the hidden trees as they are.
                CreateTree();
            }
        }

        private void btnResetCustomFolders_Click(object sender, EventArgs e)
        {
            // Only a Yes answer clears the stored custom folders. The trees are then rebuilt so
            // they show the cleared data.
            if (MessageBox.Show(CurrentData.RM.GetString("_IResetCustomFolders"), CurrentData.RM.GetString("_Warning"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
            {
                CurrentData.ClearCustomFolders();
                CreateTree();
            }
        }

        private void tvVSON_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // Only right-clicks are handled. The clicked node is selected and its normalised path
            // is kept in the tree's Tag.
            if (e.Button == MouseButtons.Right)
            {
                tvVSON.SelectedNode = e.Node;
                // The path has "VSON" removed and is lowercased. For example, a full path
                // "VSON\C:\Tools" becomes "\c:\tools".
                tvVSON.Tag = e.Node.FullPath.Replace("VSON", string.Empty).ToLower();
            }
        }

        private void tvVSOFF_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                tvVSOFF.SelectedNode = e.Node;
                // Here "VSOFF" is replaced with "VSON" rather than removed. For example,
                // "VSOFF\C:\Tools" becomes "vson\c:\tools".
                tvVSOFF.Tag = e.Node.FullPath.Replace("VSOFF", "VSON").ToLower();
            }
        }

        private void dgvCommandLines_CellDoubleClick(object sender, EventArgs e)
        {
            // The row comes from _HitTestInfo, not from the event arguments, so that field must
            // already hold the row under the pointer. Cells are passed to the dialog in the order
            // 1, 0, 2, 3.
            using (EditCommandLineDialog c = new EditCommandLineDialog(Convert.ToString(dgvCommandLines.Rows[_HitTestInfo.RowIndex].Cells[1].Value), Convert.ToString(dgvCommandLines.Rows[_HitTestInfo.RowIndex].Cells[0].Value), Convert.ToString(dgvCommandLines.Rows[_HitTestInfo.RowIndex].Cells[2].Value), Convert.ToString(dgvCommandLines.Rows[_HitTestInfo.RowIndex].Cells[3].Value)))
            {
                c.ShowDialog();
            }

            // The grid is refreshed after the dialog closes, whatever result it returned.
            RefreshCommandLines();
        }

        private void BtnAddCommandLine_Click(object sender, EventArgs e)
        {
            // A new entry opens the same dialog with the localized default command-line text as
            // the second argument and null for the others.
            using (EditCommandLineDialog c = new EditCommandLineDialog(null, CurrentData.RM.GetString("_ICommandLine"), null, null))
            {
                c.ShowDialog();
            }

            RefreshCommandLines();
        }

        #endregion

        #region Data

        private void RefreshVersionLabels()
        {
            // Both labels use localized format strings that take the version number as their
            // argument.
            lbCyberLockVersion.Text = string.Format(CurrentData.RM.GetString("_ITabLandeRenVersion"), LocalSettings._CurrentVersionNumber);
            this.btnAbout.Text = string.Format(CurrentData.RM.GetString("_ITabVersion"), LocalSettings._CurrentVersionNumber);
        }

        #endregion

        #region Attack Chains

        /// <summary>
        /// Returns the widest pixel width of the text in column ratext across all rows, measured in
        /// the grid's font. The result is 0 when there are no rows. Every row's cell must hold a
        /// value, because ToString is called on it.
        /// </summary>
        private int SIZE(DataGridView grid, int ratext)
        {
            int size = 0;
            foreach (DataGridViewRow row in grid.Rows)
            {
                Size colw = TextRenderer.MeasureText(row.Cells[ratext].Value.ToString(), grid.Font);
                if (colw.Width > size)
                {
                    size = colw.Width;
                }
            }
            return size;
        }

        private void dgvAttackChains_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            try
            {
                // Only data rows (RowIndex -1 is the header) with a value in column 3 are painted
                // by hand. Every other cell keeps the grid's default painting.
                if (e.RowIndex != -1 && e.Value != null && e.ColumnIndex == 3)
                {
                    if (!e.Handled)
                    {
                        // Marking the event handled stops the grid's default painting, so the text
                        // is not drawn a second time over the custom chain.
                        e.Handled = true;

                        e.PaintBackground(e.CellBounds, dgvAttackChains.Rows[e.RowIndex].Cells[e.ColumnIndex].Selected);
                    }

                    if ((e.PaintParts & DataGridViewPaintParts.ContentForeground) == DataGridViewPaintParts.ContentForeground)
                    {
                        var val = e.Value.ToString();

                        // The cell value is split into chain links. Each link is later broken into
                        // a parent and child process.
                        List<string> rows = CurrentData.GetParentAndChildAttackChainStrings(val);
                        int numrows = rows.Count;

                        Rectangle bounds = new Rectangle(e.CellBounds.Location, e.CellBounds.Size);

                        // Define final measured widthas
                        Size parenountWwidth = TextRenderer.MeasureText(val, e.CellStyle.Font);
                        // The column is widened only when the whole value is wider than it, and
                        // then by 77 extra pixels. For example, a 300 px value in a 250 px column
                        // sets the width to 377.
                        if (parenountWwidth.Width > dgvAttackChains.Columns[e.ColumnIndex].Width)
                        {
                            dgvAttackChains.Columns[e.ColumnIndex].Width = parenountWwidth.Width + 77;
                        }

                        // rownum counts links from 1. Once blocked is true, later links skip the
                        // primary-app check.
                        int rownum = 1;
                        var blocked = false;

                        foreach (var r in rows)
                        {
                            var processes = CurrentData.GetFirstParentAndChildProcesses(r);
                            string parent = processes.Item1;
                            string child = processes.Item2;

                            Font CurrentFont = e.CellStyle.Font;
                            Font CurrentABColor = e.CellStyle.Font;

                            if (!blocked)
                            {
                                // A double quote is appended to whichever name equals the primary
                                // parent app. A parent match ends the checks for the rest of the
                                // chain, but a child match does not.
                                var pps = CurrentData.GetPrimaryParentApp(val);
                                if (pps.Equals(parent))
                                {
                                    parent += "\"";
                                    blocked = true;
                                }
                                else if (pps.Equals(child))
                                {
                                    child += "\"";
                                }
                            }

                            // The parent is measured before drawing so the next position can be
                            // worked out.
                            var sz = TextRenderer.MeasureText(parent, e.CellStyle.Font);

                            using (Brush gridBrush = new SolidBrush(e.CellStyle.ForeColor))
                            {
                                e.Graphics.DrawString(parent, CurrentFont, gridBrush, bounds, _StringFormat);
                            }

                            // The X position moves by the parent's width plus one percent of it,
                            // using integer division. For example, a width of 250 moves X by 252.
                            bounds.X += sz.Width + sz.Width / 100;

                            // The arrow starts in the block colour. Each later check that matches
                            // replaces the brush, so the last matching rule wins. The blue rules,
                            // which come last, override the green and allow colours.
                            Brush Arrow = new SolidBrush(Colors.AttackChainBlockColor);

                            // The first link never gets the allow colour from this rule. Later
                            // links get it when the parent is not a web app (IsWebApp returns 0)
                            // and is not Explorer.
                            if (rownum > 1)
                            {
                                if (CurrentData.IsWebApp(parent) == 0 && !CurrentData.IsWindowsExplorer(parent))
                                {
                                    Arrow = new SolidBrush(Colors.AttackChainAllowColor);
                                }
                            }

                            if (CurrentData.IsProgramFilesProcess(parent) && CurrentData.IsWebApp(parent) == 0)
                            {
                                Arrow = new SolidBrush(Colors.AttackChainAllowColor);
                            }

                            if (CurrentData.IsWindowsExplorer(parent) && CurrentData.IsProgramFilesProcess(child) && CurrentData.IsWebApp(child) == 0)
                            {
                                Arrow = new SolidBrush(Colors.AttackChainAllowColor);
                            }

                            if ((parent.StartsWith(CurrentData.windrive) && CurrentData.IsProgramFilesProcess(child)) == true)
                            {
                                Arrow = new SolidBrush(Colors.AttackChainAllowColor);
                            }

                            if ((parent.StartsWith(CurrentData.windrive) && child.StartsWith(CurrentData.windrive)) == true)
                            {
                                Arrow = new SolidBrush(Colors.GreenColor);
                            }

                            // && binds tighter than ||, so either a System32 parent or a SysWOW64
                            // child qualifies when its signer name contains "Microsoft".
                            // Short-circuiting means a signature is looked up only when the path
                            // prefix matches.
                            if (parent.StartsWith("C:\\Windows\\System32") && Utilities.GetDigitalSignatureSignerName(parent).Contains("Microsoft") || child.StartsWith("C:\\Windows\\SysWOW64") && Utilities.GetDigitalSignatureSignerName(child).Contains("Microsoft"))
                            {
                                Arrow = new SolidBrush(Colors.GreenColor);
                            }

                            if (child.StartsWith("C:\\Program Files") && CurrentData.IsSafeChildProcess(child))
                            {
                                Arrow = new SolidBrush(Colors.BlueColor);
                            }

                            if ((parent.StartsWith("Node:") && child.StartsWith("C:\\Program Files")) == true)
                            {
                                Arrow = new SolidBrush(Colors.BlueColor);
                            }

                            if ((parent.StartsWith("Code:") && child.StartsWith("Node:")) == true)
                            {
                                Arrow = new SolidBrush(Colors.BlueColor);
                            }

                            // The using block disposes whichever brush was chosen last once the
                            // arrow is drawn.
                            using (Brush ArrowHead = Arrow)
                            {
                                e.Graphics.DrawString("→", new Font(e.CellStyle.Font, FontStyle.Bold), ArrowHead, bounds, _StringFormat);
                            }

                            // The next link's parent is drawn after the arrow's fixed indent.
                            bounds.X += _ChainArrowIndent.Width;

                            // A child is drawn only for the last link. Earlier links add just
                            // their parent and an arrow.
                            if (rownum == numrows)
                            {
                                using (Brush gridBrush = new SolidBrush(e.CellStyle.ForeColor))
                                {
                                    e.Graphics.DrawString(child, CurrentABColor, gridBrush, bounds, _StringFormat);
                                }
                            }

                            rownum += 1;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and not rethrown, so a failing cell may be left part-painted
                // instead of breaking the grid's paint cycle.
                DeveloperLog.LogError("Exception Thrown: " + ex.Message + "\r\n" + ex.StackTrace);
            }
        }

        private void RefreshAttackChainsGrid()
        {
            // When called off the UI thread, the method queues itself with BeginInvoke and returns
            // at once. The caller does not wait for the refresh to finish.
            if (InvokeRequired)
            {
                BeginInvoke(new Action(RefreshAttackChainsGrid));
                return;
            }

            PerformAttackChainsGridRefresh();
        }

        private void PerformAttackChainsGridRefresh()
        {
            try
            {
                // Nothing happens unless tab 4 is selected and the attack-chain refresh flag is
                // set. Otherwise the call does nothing.
                if (_SettingsTabIndex == 4)
                {
                    if (_AttackChainsRefreshEnabled)
                    {
                        var ratcol = dgvAttackChains.SortedColumn;
                        var ratsort = dgvAttackChains.SortOrder;

                        dgvAttackChains.SuspendLayout();

                        // ResetBindings(false) reports a full list change but not a schema change.
                        // The CurrencyManager refresh then repopulates the bound grid.
                        _AttackChainsBindingSource.DataSource = CurrentData.GetAttackChainsTable();
                        _AttackChainsBindingSource.ResetBindings(false);
                        _AttackChainsBindingSource.CurrencyManager.Refresh();

                        // If rows exist, layout resumes. With an empty result, a layout pass is
                        // forced instead.
                        if (dgvAttackChains.RowCount > 0)
                        {
                            dgvAttackChains.ResumeLayout();
                        }
                        else
                        {
                            dgvAttackChains.PerformLayout();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                DeveloperLog.LogError("Exception Thrown: " + ex.Message + "\r\n" + ex.StackTrace);
            }
        }

        private void btnAttackChainsClearAttackChains_Click(object sender, EventArgs e)
        {
            // An empty grid returns before any confirmation is shown. PerformClearAttackChains
            // checks the row count again itself.
            if (dgvAttackChains.Rows.Count == 0)
            {
                return;
            }

            PerformClearAttackChains();
        }

        private void PerformClearAttackChains()
        {
            try
            {
                if (dgvAttackChains.Rows.Count > 0)
                {
                    if (MessageBox.Show(CurrentData.RM.GetString("_IConfirmClearAttackChains"), CurrentData.RM.GetString("_IClearAttackChains"), MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        // After Yes, the panel is hidden and the chains, including transient ones,
                        // are cleared. Tab index 1 is then selected and shown through
                        // showSettingsTab.
                        pnAttackChains.Visible = false;

                        CurrentData.ClearAttackChains(ClearTransient: true);

                        _SettingsTabIndex = 1;

                        this.showSettingsTab();
                    }
                }
            }
            catch (Exception ex)
            {
                DeveloperLog.LogError("Exception Thrown: " + ex.Message + "\r\n" + ex.StackTrace);
            }
        }

        private void dgvAttackChains_Sorted(object sender, EventArgs e)
        {
        }

        private void ResizeAttackChainsColumns()
        {
        }

        #endregion

        #region CommandLines

        private void RefreshCommandLines()
        {
            // Uses the same UI-thread marshalling as the other Refresh methods. The work runs only
            // for tab 10 with its refresh flag set.
            if (InvokeRequired)
            {
                BeginInvoke(new Action(RefreshCommandLines));
                return;
            }

            PerformCommandLineRefresh();
        }

        private void PerformCommandLineRefresh()
        {
            try
            {
                if (_SettingsTabIndex == 10)
                {
                    if (_CommandLinesRefreshEnabled)
                    {
                        dgvCommandLines.SuspendLayout();

                        // The DataSource is cleared first so the binding source lets go of the old
                        // table before the new one is assigned.
                        _CommandLinesBindingSource.DataSource = null;
                        _CommandLinesBindingSource.DataSource = CurrentData._commandlineStorage.GetAllCommandLinesTable();
                        _CommandLinesBindingSource.ResetBindings(false);
                        _CommandLinesBindingSource.CurrencyManager.Refresh();
                        if (dgvCommandLines.RowCount > 0)
                        {
                            dgvCommandLines.ResumeLayout();
                        }
                        else
                        {
                            dgvCommandLines.PerformLayout();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                DeveloperLog.LogError("Exception Thrown: " + ex.Message + "\r\n" + ex.StackTrace);
            }
        }

        #endregion

        #region User Log

        private void RefreshUserLog()
        {
            // Marshals to the UI thread. Perform only refreshes while tab 9 is selected and the
            // user-log flag is set.
            if (InvokeRequired)
            {
                BeginInvoke(new Action(RefreshUserLog));
                return;
            }
            PerformUserLogRefresh();
        }

        private void PerformUserLogRefresh()
        {
            try
            {
                if (_SettingsTabIndex == 9)
                {
                    if (_UserLogRefreshEnabled)
                    {
                        // The user's sort column and order are captured before rebinding, so they
                        // can be reapplied to the new rows.
                        DataGridViewColumn ratcol = this.dgvUserLog.SortedColumn;
                        SortOrder ratsort = this.dgvUserLog.SortOrder;

                        this.dgvUserLog.SuspendLayout();

                        _UserLogBindingSource.DataSource = CurrentData.GetUserLogTable();
                        _UserLogBindingSource.ResetBindings(false);
                        _UserLogBindingSource.CurrencyManager.Refresh();

                        if (dgvUserLog.RowCount > 0)
                        {
                            if (ratsort != SortOrder.None)
                            {
                                // SortOrder.Ascending maps to ascending, and any other non-None
                                // order maps to descending.
                                this.dgvUserLog.Sort(ratcol, ratsort == SortOrder.Ascending ? ListSortDirection.Ascending : ListSortDirection.Descending);
                            }
                            this.dgvUserLog.ResumeLayout();
                        }
                        else
                        {
                            this.dgvUserLog.PerformLayout();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                DeveloperLog.LogError("Exception Thrown: " + ex.Message + "\r\n" + ex.StackTrace);
            }
        }

        #endregion

        #region Search

        /// <summary>
        /// Clear search text on user mouse focus.
        /// </summary>
        private void txtSearch_MouseDown(object sender, MouseEventArgs e)
        {
            // Only text that starts with the localized placeholder string is cleared, and the
            // label colour is restored. Text the user typed stays as it is.
            if (this.txtSearch.Text.StartsWith(CurrentData.RM.GetString("_ISpace")))
            {
                this.txtSearch.ForeColor = Colors.LabelColor;
                this.txtSearch.Text = string.Empty;
            }
        }

        #endregion

        #region dgvQuarantine

        private void RefreshQuarantineGrid()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action(RefreshQuarantineGrid));
                return;
            }

            PerformQuarantineGridRefresh();
        }

        private void PerformQuarantineGridRefresh()
        {
            try
            {
                // Unlike the other grids, the quarantine grid has no refresh-enabled flag. Only
                // the tab index (11) decides whether it refreshes.
                if (_SettingsTabIndex == 11)
                {
                    this.dgvQuarantine.SuspendLayout();

                    DataGridViewColumn ratcol = this.dgvQuarantine.SortedColumn;
                    SortOrder ratsort = this.dgvQuarantine.SortOrder;

                    // bound afresh with no current cell, as when the page loads (Mono's grid writes the old current cell's value into the new row)
                    this.dgvQuarantine.CurrentCell = null;
                    _QuarantineBindingSource.DataSource = CurrentData.GetQuarantineLogTable();
                    _QuarantineBindingSource.ResetBindings(false);
                    _QuarantineBindingSource.CurrencyManager.Refresh();

                    if (dgvQuarantine.RowCount > 0)
                    {
                        if (ratsort != SortOrder.None)
                        {
                            // A saved sort is reapplied only when the new table has rows, using
                            // the same order mapping as the user log.
                            this.dgvQuarantine.Sort(ratcol, ratsort == SortOrder.Ascending ? ListSortDirection.Ascending : ListSortDirection.Descending);
                        }
                        this.dgvQuarantine.ResumeLayout();
                    }
                    else
                    {
                        this.dgvQuarantine.PerformLayout();
                    }
                }
            }
            catch (Exception ex)
            {
                DeveloperLog.LogError("Exception Thrown: " + ex.Message + "\r\n" + ex.StackTrace);
            }
        }

        #endregion

        #region dgvWhitelist

        private void RefreshWhitelistData()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action(RefreshWhitelistData));
                return;
            }

            PerformWhitelistRefresh();
        }

        private void PerformWhitelistRefresh()
        {
            try
            {
                // Refreshes only while tab 8 is selected and the whitelist flag is set. The sort
                // state is saved first and restored afterwards.
                if (_SettingsTabIndex == 8)
                {
                    if (_WhitelistRefreshEnabled)
                    {
                        var ratcol = this.dgvWhitelist.SortedColumn;
                        var ratsort = this.dgvWhitelist.SortOrder;

                        this.dgvWhitelist.SuspendLayout();
                        this.dgvWhitelist.CurrentCell = null;   // Mono's grid ends the current cell's edit on the emptied list when unbound, and throws

                        // Clearing DataSource before assigning the new table makes the binding
                        // source release the previous list first.
                        _WhitelistBindingSource.DataSource = null;
                        _WhitelistBindingSource.DataSource = CurrentData._whitelistStorage.GetAllProcessesTable();

                        _WhitelistBindingSource.ResetBindings(false);
                        _WhitelistBindingSource.CurrencyManager.Refresh();
                        if (dgvWhitelist.RowCount > 0)
                        {
                            if (ratsort != SortOrder.None)
                            {
                                this.dgvWhitelist.Sort(ratcol, ratsort == SortOrder.Ascending ? ListSortDirection.Ascending : ListSortDirection.Descending);
                            }
                            this.dgvWhitelist.ResumeLayout();
                        }
                        else
                        {
                            this.dgvWhitelist.PerformLayout();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                DeveloperLog.LogError("Exception Thrown: " + ex.Message + "\r\n" + ex.StackTrace);
            }
        }

        #endregion

        #region txtSearch

        /// <summary>
        /// Search
        /// </summary>
        private void txtSearch_KeyUp(object sender, KeyEventArgs e)
        {
            // Empty text removes the filter entirely, so every row shows again.
            if (string.IsNullOrEmpty(this.txtSearch.Text))
            {
                __VulnerableAppsListBindingSource.Filter = null;
                return;
            }

            // [ ] * and % are wrapped in brackets, so "50%" becomes "50[%]". Single quotes are
            // doubled, so "it's" becomes "it''s". The escaped text then fills {0} in the stored
            // format string. ApplySearchFilter must have run first to set both the binding source
            // and the format.
            __VulnerableAppsListBindingSource.Filter = string.Format(_Recentitems, System.Text.RegularExpressions.Regex.Replace(this.txtSearch.Text, @"[\[\]\*%]", "[$0]").Replace("'", "''"));
        }

        /// <summary>
        /// Sets the binding source and filter format used by the search box.
        /// </summary>
        private void ApplySearchFilter(BindingSource table, string filter)
        {
            // The filter is removed from the previously registered source before the new one
            // replaces it, so the old grid does not keep a filter. Any exception from the removal
            // is ignored, and the new format and source are stored regardless.
            try
            {
                if (__VulnerableAppsListBindingSource != null)
                {
                    __VulnerableAppsListBindingSource.RemoveFilter();
                }
            }
            catch (Exception)
            {
            }

            _Recentitems = filter;
            __VulnerableAppsListBindingSource = table;
        }

        #endregion
    }
}
