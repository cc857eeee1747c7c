/*
 * Drives the SiriusGPT tab of the settings form. LoadSiriusGPTList fills dgvSiriusGPT from the
 * whitelist storage with one row per distinct hash, filtered by the search box and, when asked,
 * leaving out rows whose result is the "l2" text. Double-clicking a name, size or result cell
 * fills and shows pnFileInsight and keeps the row in _ProcessItem, which the whitelist/blacklist
 * and delete button handlers then act on. Double-clicking either checkbox column toggles it and
 * passes the combined flags to CheckAddFirewallRule and the storage. CloseFileInsight hides the
 * panel, reloads the grid and refits column 1.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;


namespace CyberLock
{
    /// <summary>
	/// Represents the settings form of CyberLock.
	/// </summary>
	/// <remarks>
	/// This form is responsible for managing the settings that can be configured
	/// within CyberLock.
	/// </remarks>
    partial class Settings : Form
    {
        #region METHODS

        /// <summary>
        /// Reads the row by column index, so it relies on the order LoadSiriusGPTList adds cells
        /// in: 0 icon, 1 name, 2 path, 3 hash, 4 publisher, 5 size text, 6 size in bytes, 7 and 8
        /// firewall flags, 9 result text.
        /// </summary>
        private void dgvSiriusGPT_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
			// Row -1 is the header row, which has no data to read.
			if (e.RowIndex == -1) { return; }

			string processName = Convert.ToString(dgvSiriusGPT[1, e.RowIndex].Value);

			string processPath = Convert.ToString(dgvSiriusGPT[2, e.RowIndex].Value);
			string processHash = Convert.ToString(dgvSiriusGPT[3, e.RowIndex].Value);
			// Column 6 holds the raw byte count; column 5 is only the formatted "MB" text.
			long processSize = Convert.ToInt64(dgvSiriusGPT[6, e.RowIndex].Value);
			string processPublisher = null;

			// Only the name, size text and result columns open the insight panel; the checkbox
			// columns are handled further down.
			if (e.ColumnIndex == 1 || e.ColumnIndex == 5 || e.ColumnIndex == 9)
			{
				processPublisher = Convert.ToString(dgvSiriusGPT[4, e.RowIndex].Value);

				string sigPublisher = CurrentData.RM.GetString("nf");
				bool digitalVerified = false;

				if (!string.IsNullOrEmpty(processPublisher))
				{
					// The publisher cell is a '|' separated record: part 1 is the shown publisher
					// and part 3 the signature flag, so "A|B|True|False" gives publisher "B" and
					// verified false. With fewer parts the defaults set above stay.
					string[] processPublisherArr = processPublisher.Split('|');
					if (processPublisherArr.Length > 1) { sigPublisher = processPublisherArr[1]; }
					if (processPublisherArr.Length > 2) { Convert.ToBoolean(processPublisherArr[2]); }
					if (processPublisherArr.Length > 3) { digitalVerified = Convert.ToBoolean(processPublisherArr[3]); }
				}

				if (sigPublisher.Equals(CurrentData.RM.GetString("np")))
				{
					lbFileInsightDigitalSignatureVerifiedResult.Text = CurrentData.RM.GetString("l4");
				}
				else { lbFileInsightDigitalSignatureVerifiedResult.Text = Convert.ToString(digitalVerified); }

				lbFileInsightFilePublisherResult.Text = sigPublisher;

				// Every result label starts red and is turned blue below only when its value
				// passes its own check.
				lbFileInsightDigitalSignatureVerifiedResult.ForeColor = Colors.RedTextColor;
				lbFileInsightFilePublisherResult.ForeColor = Colors.RedTextColor;
				lbFileInsightSiriusGPTResult.ForeColor = Colors.RedTextColor;

				lbFileInsightSiriusGPTResult.Text = Convert.ToString(dgvSiriusGPT[9, e.RowIndex].Value);

				if (!lbFileInsightFilePublisherResult.Text.Equals(CurrentData.RM.GetString("nf")))
				{
					lbFileInsightFilePublisherResult.ForeColor = Colors.BlueColor;
				}

				if (digitalVerified) { lbFileInsightDigitalSignatureVerifiedResult.ForeColor = Colors.BlueColor; }

				if (lbFileInsightSiriusGPTResult.Text.Equals(CurrentData.RM.GetString("l1")))
				{
					lbFileInsightSiriusGPTResult.ForeColor = Colors.BlueColor;
				}

				bool blocked = false;

				if (Convert.ToString(dgvSiriusGPT[9, e.RowIndex].Value).Equals(CurrentData.RM.GetString("nw")))
				{
					blocked = true;
				}

				// A row whose result is the "nf" text gets neither the whitelist/blacklist nor the
				// delete button.
				if (Convert.ToString(dgvSiriusGPT[9, e.RowIndex].Value).Equals(CurrentData.RM.GetString("nf")))
				{
					btnFileInsightWhitelistBlacklist.Visible = false;
					btnFileInsightDeleteItem.Visible = false;
				}
				else
				{
					btnFileInsightWhitelistBlacklist.Visible = true;
					btnFileInsightDeleteItem.Visible = true;
				}

				lbFileInsightFileName.Text = CurrentData.RM.GetString("lf") + ": " + processName;
				lbFileInsightFilePathLink.Text = processPath;
				lbFileInsightFileHashLink.Text = processHash;

				lbFileInsightFileSize.Text = CurrentData.RM.GetString("l3") + ": " + Convert.ToString(dgvSiriusGPT[5, e.RowIndex].Value);

				// Each value label is placed just right of its caption label, overlapping it by 4
				// pixels, so long captions push the value along.
				lbFileInsightFilePathLink.Left = lbFileInsightFilePath.Left + lbFileInsightFilePath.Width - 4;
				lbFileInsightFileHashLink.Left = lbFileInsightFileHash.Left + lbFileInsightFileHash.Width - 4;
				lbFileInsightFilePublisherResult.Left = lbFileInsightFilePublisher.Left + lbFileInsightFilePublisher.Width - 4;
				lbFileInsightDigitalSignatureVerifiedResult.Left = lbFileInsightDigitalSignatureVerified.Left + lbFileInsightDigitalSignatureVerified.Width - 4;

				// A blocked row's item is dropped from both the in-memory whitelist list and the
				// storage as soon as the panel opens. In both branches _ProcessItem is kept for
				// the button handlers that follow.
				if (blocked)
				{
					btnFileInsightWhitelistBlacklist.Text = CurrentData.RM.GetString("l2");

					_ProcessItem = new ProcessItem(DateTime.Now, CurrentData._CurrentUser, CurrentData.RM.GetString("l2"), 0, 0, processName, processPath, processHash, processPublisher, null, processSize, 0, null, null, 0, -1, -1, -1, 0, 0, 0, null, -1, -1, -1, -1);

					CurrentData.RemoveFromWhiteListItems(_ProcessItem);

					CurrentData._whitelistStorage.RemoveProcess(_ProcessItem);
				}
				else
				{
					btnFileInsightWhitelistBlacklist.Text = CurrentData.RM.GetString("l1");

					_ProcessItem = new ProcessItem(DateTime.Now, CurrentData._CurrentUser, CurrentData.RM.GetString("l1"), 0, 0, processName, processPath, processHash, processPublisher, null, processSize, 0, null, null, 0, 1, -1, -1, 1, 0, 0, null, -1, -1, -1, -1);
				}

				pbIcon.BackgroundImage = Utilities.GetAppIcon(processPath, 32);

				lbFileInsightFileHashCopiedToClipboard.Visible = false;
				pnFileInsight.Visible = true;
				pnFileInsight.BringToFront();
				pnFileInsight.Focus();
			}

			// The two checkbox columns carry a bit each: column 7 gives 1 and column 8 gives 2,
			// and action is their sum after the toggle, so 0 means neither, 3 means both. For
			// example, column 7 off and column 8 on, double-click column 7: column 7 turns on and
			// action becomes 3.
			if (e.ColumnIndex == 7 || e.ColumnIndex == 8)
			{
				int action = 0;

				if (e.ColumnIndex == 7)
				{
					if ((bool)dgvSiriusGPT[7, e.RowIndex].Value)
					{
						dgvSiriusGPT[7, e.RowIndex].Value = false;
						if ((bool)dgvSiriusGPT[8, e.RowIndex].Value) { action = 2; }
						else { action = 0; }
					}
					else
					{
						dgvSiriusGPT[7, e.RowIndex].Value = true;
						if ((bool)dgvSiriusGPT[8, e.RowIndex].Value) { action = 3; }
						else { action = 1; }
					}

				}
				else if (e.ColumnIndex == 8)
				{
					if ((bool)dgvSiriusGPT[8, e.RowIndex].Value)
					{
						dgvSiriusGPT[8, e.RowIndex].Value = false;
						if ((bool)dgvSiriusGPT[7, e.RowIndex].Value) { action = 1; }
						else { action = 0; }
					}
					else
					{
						dgvSiriusGPT[8, e.RowIndex].Value = true;
						if ((bool)dgvSiriusGPT[7, e.RowIndex].Value) { action = 3; }
						else { action = 2; }
					}
				}
				// The same action value is written to storage, where LoadSiriusGPTList reads it
				// back as FirewallStatus to tick the two columns.
				CSM.Get().CheckAddFirewallRule("n8", processPath, action);

				CurrentData._whitelistStorage.UpdateSiriusGPTFirewallStatus(new ProcessItem(DateTime.Now, CurrentData._CurrentUser, null, 0, 0, processName, processPath, processHash, null, null, processSize, 0, null, null, 0, 1, -1, -1, -1, 0, action, null, -1, -1, -1, -1));
			}
		}

		/// <summary>
		/// Entering a cell by selection resets the underline that hovering adds.
		/// </summary>
		private void dgvSiriusGPT_CellEnter(object sender, DataGridViewCellEventArgs e)
        {
			if (!e.RowIndex.Equals(-1))
            {
				dgvSiriusGPT.Rows[e.RowIndex].Cells[e.ColumnIndex].Style.Font = new Font(dgvSiriusGPT.DefaultCellStyle.Font, FontStyle.Regular);
            }
		}

		private void dgvSiriusGPT_CellMouseEnter(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (!e.RowIndex.Equals(-1))
            {
                dgvSiriusGPT.Rows[e.RowIndex].Cells[e.ColumnIndex].Style.Font = new Font(dgvSiriusGPT.DefaultCellStyle.Font, FontStyle.Underline);
            }
		}

		private void Settings_MouseEnter(object sender, MouseEventArgs e)
		{
            try
            { dgvSiriusGPT.Select(); }
            catch (Exception ex) { DeveloperLog.LogError("[" + Name + " Error] - " + ex.Message + " - " + ex.StackTrace); }
		}

		/// <summary>
		/// Colors only the column named "m8" by its text; an empty or null value keeps the default
		/// color.
		/// </summary>
		private void dgvSiriusGPT_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
		{
			if (e.RowIndex < 0 || e.ColumnIndex < 0) { return; }

			if (dgvSiriusGPT.Columns[e.ColumnIndex].Name == "m8")
			{
				string processPublisher = null;

				if (e.Value == null) { processPublisher = null; } else { processPublisher = e.Value.ToString(); }

				if (processPublisher == null) { processPublisher = string.Empty; }

				if (processPublisher.Equals(CurrentData.RM.GetString("nf"))) { e.CellStyle.ForeColor = Colors.BlueColor; }
				else if (processPublisher.Equals(CurrentData.RM.GetString("mb"))) { e.CellStyle.ForeColor = Colors.AnalyzingColor; }
				else { if (!string.IsNullOrEmpty(processPublisher)) { e.CellStyle.ForeColor = Colors.RedTextColor; } }
			}
		}

		private void dgvSiriusGPT_ColumnHeaderMouseClick(object sender, EventArgs e)
        {
            dgvSiriusGPT.ClearSelection();
        }

		private void dgvSiriusGPT_SortCompare(object sender, DataGridViewSortCompareEventArgs e)
        {
			// Column 5 holds text such as "10.00 MB", which as text would sort "10.00 MB" before
			// "9.00 MB".
			if (e.Column.Index == 5)
            {
				// the size column sorts by the bytes in column 6; the grid turns the result round when it sorts descending
				e.SortResult = Convert.ToInt64(dgvSiriusGPT.Rows[e.RowIndex1].Cells[6].Value).CompareTo(Convert.ToInt64(dgvSiriusGPT.Rows[e.RowIndex2].Cells[6].Value));
				// Without Handled the grid would ignore SortResult and compare the text itself.
				e.Handled = true;
            }
        }

		/// <summary>
		/// _Items holds the hashes already added in this pass, so a hash that appears twice in
		/// storage gets a row only the first time; it is cleared at the end so the next load starts
		/// empty.
		/// </summary>
		private void LoadSiriusGPTList(bool hideBlocked)
        {
            try
            {
				dgvSiriusGPT.Rows.Clear();

				// The storage result is copied to a list first, and each item has its own try so
				// one bad item is logged and skipped without ending the load.
				foreach (ProcessItem _WListItem in CurrentData._whitelistStorage.GetAllProcess(false).ToList())
				{
					try
					{
						if (CurrentData.IsSiriusFileTypeExtensionOnly(_WListItem.ProcessPath) && Utilities.IsLocalFileAndExists(_WListItem.ProcessPath))
						{
							if (_WListItem.UserFalsePositive < 1 || !_Items.Contains(_WListItem.ProcessHash))
							{
								// Result text: a positive SiriusLLMResult or UserFalsePositive of
								// 1 gives "l1", a negative result "l2", and a result of 0 gives
								// "nf" only when the internet is down, otherwise it stays "l1".
								string sLLM = CurrentData.RM.GetString("l1");

								bool add = false;
								if (_WListItem.SiriusLLMResult > 0 || _WListItem.UserFalsePositive == 1) { sLLM = CurrentData.RM.GetString("l1"); }
								else if (_WListItem.SiriusLLMResult < 0) { sLLM = CurrentData.RM.GetString("l2"); }
								else
								{
									if (!CurrentData.InternetIsActive) { sLLM = CurrentData.RM.GetString("nf"); }
								}

								// With hideBlocked, rows whose result is the "l2" text are left
								// out; in both cases a repeated hash is.
								if (hideBlocked)
								{
									if (!sLLM.Equals(CurrentData.RM.GetString("l2")) && !_Items.Contains(_WListItem.ProcessHash)) { add = true; }
                                }
								else
								{
									if (!_Items.Contains(_WListItem.ProcessHash)) { add = true; }
								}
								
								if (add) { _Items.Add(_WListItem.ProcessHash); }

								bool fw = false;
								bool _fw = false;

								// FirewallStatus 1 ticks column 7, 2 ticks column 8, 3 ticks both,
								// matching the action values the double-click handler stores.
								if (_WListItem.FirewallStatus == 1 || _WListItem.FirewallStatus == 3) { fw = true; }
								if (_WListItem.FirewallStatus == 2 || _WListItem.FirewallStatus == 3) { _fw = true; }

								// The search is a case-insensitive substring match on the name and
								// is skipped when the box is empty or shows the "lh" text.
								if (txtSiriusGPTSearch.Text.Length > 0 && !txtSiriusGPTSearch.Text.Equals(CurrentData.RM.GetString("lh")))
								{
									if (_WListItem.ProcessName.ToLower().Contains(txtSiriusGPTSearch.Text.ToLower()) && add)
                                    {
                                        // Size in MB is bytes / 1048576 to two places, so 5242880
                                        // bytes shows "5.00 MB".
                                        dgvSiriusGPT.Rows.Add(Utilities.GetAppIcon(_WListItem.ProcessPath, 16), _WListItem.ProcessName, _WListItem.ProcessPath, _WListItem.ProcessHash, _WListItem.ProcessPublisher, Math.Round((_WListItem.FileSize / 1048576.0), 2).ToString("0.00") + " MB", _WListItem.FileSize, fw, _fw, sLLM);
                                    }
                                }
								else
                                {
									if (add) { dgvSiriusGPT.Rows.Add(Utilities.GetAppIcon(_WListItem.ProcessPath, 16), _WListItem.ProcessName, _WListItem.ProcessPath, _WListItem.ProcessHash, _WListItem.ProcessPublisher, Math.Round((_WListItem.FileSize / 1048576.0), 2).ToString("0.00") + " MB", _WListItem.FileSize, fw, _fw, sLLM); }
                                }
							}
						}
					}
					catch (Exception ex)
					{
						DeveloperLog.LogError("[" + Name + " Error] - " + ex.Message + " - " + ex.StackTrace);
					}
				}

				_Items.Clear();

				// The grid is sorted by name and then by result, so the result column decides the
				// final order.
				dgvSiriusGPT.Sort(dgvSiriusGPT.Columns[1], ListSortDirection.Ascending);
				dgvSiriusGPT.Sort(dgvSiriusGPT.Columns[9], ListSortDirection.Ascending);

				dgvSiriusGPT.ClearSelection();
			}
            catch (Exception ex)
            {
                DeveloperLog.LogError("[" + Name + " Error] - " + ex.Message + " - " + ex.StackTrace);
            }
		}

		private void btnFileInsightClose_Click(object sender, EventArgs e)
        {
			pnFileInsight.SendToBack();
            pnFileInsight.Visible = false;
			lbFileInsightFileHashCopiedToClipboard.Visible = false;
		}

		private void txtSiriusGPTSearch_MouseEnter(object sender, MouseEventArgs e)
        {
			if (txtSiriusGPTSearch.Text.StartsWith(CurrentData.RM.GetString("lh")))
            {
				txtSiriusGPTSearch.ForeColor = Colors.LabelColor;
				txtSiriusGPTSearch.Text = string.Empty;
            }
		}

		/// <summary>
		/// Every key release rebuilds the whole list, always with blocked rows shown, whatever
		/// _HideBlockedSiriusItems holds.
		/// </summary>
		private void txtSiriusGPTSearch_KeyUp(object sender, KeyEventArgs e)
		{
			LoadSiriusGPTList(false);
		}

		/// <summary>
		/// Column 1 takes the width left after columns 0, 5, 7, 8 and 9, both borders and the
		/// vertical scroll bar when it shows. For example, width 800, those columns 332 and border
		/// 1 give 466, or 449 with a 17-pixel scroll bar.
		/// </summary>
		private void ResizeSiriusGPTColumns()
        {
            if (dgvSiriusGPT.Controls.OfType<VScrollBar>().First().Visible)
            {
				dgvSiriusGPT.Columns[1].Width = dgvSiriusGPT.Width - dgvSiriusGPT.Columns[0].Width - dgvSiriusGPT.Columns[5].Width - dgvSiriusGPT.Columns[7].Width - dgvSiriusGPT.Columns[8].Width - dgvSiriusGPT.Columns[9].Width - SystemInformation.VerticalScrollBarWidth - SystemInformation.BorderSize.Width * 2;
            }
			else
            {
                dgvSiriusGPT.Columns[1].Width = dgvSiriusGPT.Width - dgvSiriusGPT.Columns[0].Width - dgvSiriusGPT.Columns[5].Width - dgvSiriusGPT.Columns[7].Width - dgvSiriusGPT.Columns[8].Width - dgvSiriusGPT.Columns[9].Width - SystemInformation.BorderSize.Width * 2;
			}
		}
		
		private void lbFileInsightWhitelistBlacklist_Click(object sender, EventArgs e)
        {
            try
            {
                // A button already showing the "l2" text just closes the panel; one showing "nw"
                // does nothing, so the work below runs once per opening of the panel.
                if (btnFileInsightWhitelistBlacklist.Text.Equals(CurrentData.RM.GetString("l2")))
                {
					CloseFileInsight();
				}
                else if (!btnFileInsightWhitelistBlacklist.Text.Equals(CurrentData.RM.GetString("nw")))
				{
					btnFileInsightWhitelistBlacklist.Text = CurrentData.RM.GetString("nw");

					if (LocalSettings._CreateFirewallRules)
                    {
                        if (lbFileInsightSiriusGPTResult.Text.Equals("l2"))
                        {
							CSM.Get().CheckAddFirewallRule("n8", _ProcessItem.ProcessPath, LocalSettings._FirewallStatus);

							CurrentData._whitelistStorage.UpdateSiriusGPTFirewallStatus(new ProcessItem(DateTime.Now, CurrentData._CurrentUser, null, 0, 0, _ProcessItem.ProcessName, _ProcessItem.ProcessPath, _ProcessItem.ProcessHash, null, null, _ProcessItem.FileSize, 0, null, null, 0, 1, -1, -1, -1, 0, LocalSettings._FirewallStatus, null, -1, -1, -1, -1));
						}
                        else if (lbFileInsightSiriusGPTResult.Text.Equals(CurrentData.RM.GetString("l2")))
                        {
							CSM.Get().CheckRemoveFirewallRule("n9", _ProcessItem.ProcessPath);

							CurrentData._whitelistStorage.UpdateSiriusGPTFirewallStatus(new ProcessItem(DateTime.Now, CurrentData._CurrentUser, null, 0, 0, _ProcessItem.ProcessName, _ProcessItem.ProcessPath, _ProcessItem.ProcessHash, null, null, _ProcessItem.FileSize, 0, null, null, 0, 1, -1, -1, -1, 0, 0, null, -1, -1, -1, -1));
						}
					}

					// _ProcessItem is the item the double-click handler built for this row.
					CurrentData._whitelistStorage.UpdateUserFalsePositive(_ProcessItem);

					CloseFileInsight();
				}
            }
            catch (Exception ex)
			{
				DeveloperLog.LogError("[" + Name + " Error] - " + ex.Message + " - " + ex.StackTrace);
			}
		}

		/// <summary>
		/// Removes the item from the in-memory list and from storage; CloseFileInsight then reloads
		/// so the row disappears.
		/// </summary>
		private void btnFileInsightDeleteItem_Click(object sender, EventArgs e)
        {
            try
            {
				CurrentData.RemoveFromWhiteListItems(_ProcessItem);

				CurrentData._whitelistStorage.RemoveProcess(_ProcessItem);

				CloseFileInsight();
			}
            catch (Exception ex)
            {
				DeveloperLog.LogError("[" + Name + " Error] - " + ex.Message + " - " + ex.StackTrace);
			}
		}

		/// <summary>
		/// Reloading can change how many rows there are and so whether the scroll bar shows, which
		/// is why the columns are refitted after it.
		/// </summary>
		private void CloseFileInsight()
		{
			pnFileInsight.SendToBack();
			pnFileInsight.Visible = false;
			lbFileInsightFileHashCopiedToClipboard.Visible = false;

			LoadSiriusGPTList(_HideBlockedSiriusItems);

			ResizeSiriusGPTColumns();
		}

		/// <summary>
		/// Path text that contains the "n8" text is not underlined on hover.
		/// </summary>
		private void lbFileInsightPath_MouseEnter(object sender, EventArgs e)
		{
			if (!lbFileInsightFilePathLink.Text.Contains(CurrentData.RM.GetString("n8"))) { lbFileInsightFilePathLink.Font = new Font(lbFileInsightFilePathLink.Font, FontStyle.Underline); }
		}

		private void lbFileInsightPath_MouseLeave(object sender, EventArgs e)
		{
			lbFileInsightFilePathLink.Font = new Font(lbFileInsightFilePathLink.Font, FontStyle.Regular);
		}

		private void lbFileInsightPath_Click(object sender, EventArgs e)
		{
            try
            {
				// The "mh" text is removed from the label before the path is opened. When the call
				// returns more than 0 and the label does not yet contain the "ne" text, " | " and
				// the "l1" text are appended; any exception leaves the label as it was.
				if (Utilities.OpenPathInWindowsExplorer(lbFileInsightFilePathLink.Text.Replace(CurrentData.RM.GetString("mh"), null), true) > 0)
                {
					if (!lbFileInsightFilePathLink.Text.Contains(CurrentData.RM.GetString("ne")))
					{
						lbFileInsightFilePathLink.Text = lbFileInsightFilePathLink.Text + " | " + CurrentData.RM.GetString("l1");
					}
				}
			}
			catch (Exception) { }
		}
		#endregion
    }
}
